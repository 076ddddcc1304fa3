/*
 * Base component for collectable power-ups. It hooks into the ICoreLoopEvents lifecycle with empty
 * virtual methods for subclasses to override. On the awake hook it subscribes OnGameOverRevive to
 * the revive signal, so subclasses can react by overriding it. It also offers particle helpers for
 * playing, toggling emission, tinting and spawning a timed explosion.
 */
using LorvaTor;
using UnityEngine;

namespace ColorTwist
{
    //!Power up game object that player can collect
    public class PowerUp : LifeCycleAttacher, ICoreLoopEvents
    {
        public ParticleSystem ParticleVisualEffect;

        public float PowerUpDuration = 4;
        public ParticleSystem ObjectExplode;
        public virtual void OnCoreLoop_Awake()
        {
            SignalProvider.OnGameOverRevive.AddListener(OnGameOverRevive);
        }

        public virtual void OnCoreLoop_Start()
        {
            
        }

        public virtual void OnCoreLoop_End()
        {
            
        }

        public virtual void OnCoreLoop_Update()
        {
            
        }

        public virtual void OnCoreLoop_FixedUpdate()
        {
            
        }

        #region Particle
        public void ActiveParticleEffect(bool active)
        {
            if (ParticleVisualEffect != null)
            {
                if(active)
                {
                    ParticleVisualEffect.Play();
                }
                else
                {
                    ParticleVisualEffect.Stop();
                }
                
            }
        }

        public void EanbleDisableParticle(bool value)
        {
            var emission = ParticleVisualEffect.emission;
            // Disabling emission only stops new particles; those already emitted live out their
            // lifetime.
            emission.enabled = value;
        }

        public void ChangeParticleColorTo(Color color)
        {
            // startColor applies to particles emitted after the change.
            ParticleVisualEffect.startColor = color;
        }
        

        public void InitParticleExplode()
        {
            var explosion = Instantiate(ObjectExplode, transform.position, Quaternion.identity);
            // The spawned explosion destroys itself 2 seconds later.
            Destroy(explosion.gameObject, 2);
        }

        #endregion

        protected virtual void OnGameOverRevive()
        {
            
        }
    }
}
