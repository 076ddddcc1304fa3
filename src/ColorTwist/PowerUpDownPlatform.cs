/*
 * Platform subtype whose ball-contact handling only defers to the base Platform.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace ColorTwist
{
    //!Power Up/Down platform
	public class PowerUpDownPlatform : Platform
	{
		public override void OnBallContact(PlayerBall ball)
        {
			base.OnBallContact(ball);
		}
	}
}
