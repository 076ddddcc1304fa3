using UnityEngine;

namespace ColorTwist
{
    //!Platform class that is used for regular platforms spawned by player
    public class PLayerPlatform : Platform
    {
        /// <summary>
        /// Regular platform that also gives the ball a new random colour different from its current
        /// one.
        /// </summary>
        public override void OnBallContact(PlayerBall ball)
        {
            base.OnBallContact(ball);
            ball.RandomizeColor();
        }
    }
}
