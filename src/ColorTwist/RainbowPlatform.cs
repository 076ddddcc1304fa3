using UnityEngine;

namespace ColorTwist
{
    //!Rainbow platform that randomizes ball color on contact
	public class RainbowPlatform : Platform
	{
		/// <summary>
		/// Gives the ball a random colour different from its current one.
		/// </summary>
		public override void OnBallContact(PlayerBall ball)
		{
			base.OnBallContact(ball);
			ball.RandomizeColor();
		}
	}
}
