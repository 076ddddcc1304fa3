/*
 * Base for components that need a one-time Init, with enable and disable hooks that run after the
 * LifeCycleAttacher base handlers.
 */
namespace LorvaTor
{
    using UnityEngine;

    //---------------------------------------------------------
    public abstract class LateBehaviour : LifeCycleAttacher
    {
        private bool m_IsInit = false;


        protected abstract void Init();

        protected abstract void Late_OnEnable();

        protected abstract void Late_OnDisable();

        public override void OnEnable()
        {
            base.OnEnable();

            // Init runs on the first OnEnable only; later re-enables go straight to Late_OnEnable.
            if (!m_IsInit)
            {
                m_IsInit = true;
                Init();
            }

            Late_OnEnable();
        }
        public override void OnDisable()
        {
            base.OnDisable();

            Late_OnDisable();
        }
    }
}
