/*
 * Abstract base that forwards the Unity mouse-down and mouse-up messages for this object to
 * InputManager, passing along its own gameObject.
 */
using UnityEngine;

namespace LorvaTor
{
    public abstract class InputBehaviour : LifeCycleAttacher
    {
        protected override int GetExecutionOrder() { return -2999; }

        public void OnMouseDown()
        {
            InputManager.OnMouse_Down(gameObject);
        }

        public void OnMouseUp()
        {
            InputManager.OnMouse_Up(gameObject);
        }
    }
}
