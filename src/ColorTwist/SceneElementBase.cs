/*
 * Base for scene objects that caches lookups of the Transform and colliders. Each property fetches
 * its component on first access, stores it in a private field and returns the stored value on
 * later reads.
 */
using LorvaTor;
using UnityEngine;

namespace ColorTwist
{
    //!Caches scene components
    public class SceneElementBase : LifeCycleAttacher
    {
        private Transform _transform;
        private Collider _cachedCollider;
        private BoxCollider _cachedBoxCollider;
        
        public BoxCollider CachedBoxCollider {
            get {
                return _cachedBoxCollider ?? (_cachedBoxCollider = GetComponent<BoxCollider>());
            }
        }
        
        public Collider CachedCollider {
            get {
                return _cachedCollider ?? (_cachedCollider = GetComponent<Collider>());
            }
        }
        
        public Transform CachedTransform {
            get {
                return _transform ?? (_transform = transform);
            }
        }
    }
}
