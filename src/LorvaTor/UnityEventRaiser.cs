/*
 * Invokes an inspector-configured UnityEvent each time this component is enabled.
 */
namespace LorvaTor
{
    using UnityEngine;
    using UnityEngine.Events;

    public class UnityEventRaiser : MonoBehaviour
    {
        public UnityEvent OnEnableEvent;


        public void OnEnable()
        {
            OnEnableEvent.Invoke();
        }
    }
}
