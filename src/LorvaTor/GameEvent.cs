using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace LorvaTor
{
    /// <summary>
    /// Shared asset. Any number of listeners in any scene can register with the same instance, and
    /// raising it reaches every one that is currently enabled.
    /// </summary>
    [CreateAssetMenu] // Must inherit Scriptable Object, you need to create an instance of this class to use as a game event.
    public class GameEvent : ScriptableObject
    {
        private List<GameEventListener> m_Listeners = new List<GameEventListener>(); // Required to interact with all the listeners.
        /// <summary>
        /// Runs after all listeners. Subscribe with += so other subscribers are kept.
        /// </summary>
        public UnityAction Callback; // Script defined callback of this event. Useful for scripts that are both a listener and caller.

        // Raise the event, tell everything listening to raise its response.
        public virtual void Raise()
        {
            // Tell all listeners to raise their event, loop backwards to safely adjust the list.
            for (int i = m_Listeners.Count - 1; i >= 0; i--)
            {
                // Walking from the end means a listener that unregisters itself during its
                // response does not shift the ones still waiting to be called.
                m_Listeners[i].OnEventRaise();
            }

            // Call mono based callbacks.
            if (Callback != null)
                Callback();
        }

        // Register listener for response.
        public void RegisterListener(GameEventListener i_Listener) { m_Listeners.Add(i_Listener); }

        // Unregister listener for response.
        public void UnRegisterListener(GameEventListener i_Listener) { m_Listeners.Remove(i_Listener); }
    }
}
