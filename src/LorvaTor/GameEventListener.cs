using UnityEngine;
using UnityEngine.Events;

namespace LorvaTor
{
    // This class if for allowing objects to listen to game events. Doesn't need to inherit from monobehaviour as this class should be attached to a game
    // object, do however need to inherit monobehaviour for the unity event system to work.
    // This should be attached to the object(s) that need to react to the trigger of an event.
    public class GameEventListener : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned, since Awake, OnEnable and OnDisable all dereference it.
        /// </summary>
        public GameEvent Event; // Reference to the game event this listener will associate with.
        public UnityEvent Response; // Response to trigger when the event is raised.

        private void Awake()
        {
            Event.ReferenceCheck(gameObject.name, "GameEvent");
        }

        /// <summary>
        /// Registration follows the enabled state. A disabled listener gets no responses, and a
        /// destroyed one is removed because OnDisable runs first.
        /// </summary>
        private void OnEnable() { Event.RegisterListener(this); }

        private void OnDisable() { Event.UnRegisterListener(this); }

        // This function is called by its game event when it triggered.
        public void OnEventRaise() { Response.Invoke(); }
    }
}
