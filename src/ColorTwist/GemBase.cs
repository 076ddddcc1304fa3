/*
 * Base for gems; subclasses define what ball contact does.
 */
using LorvaTor;
using UnityEngine;

namespace ColorTwist
{
    public abstract class GemBase : LifeCycleAttacher
    {
        public abstract void OnBallContact(PlayerBall ball);
    }
}
