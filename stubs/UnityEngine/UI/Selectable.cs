// Stand-in for Unity's UnityEngine.UI.Selectable, Button and Slider, and UnityEngine.CanvasGroup (not Unity's code): interactable state, pointer calls and click events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		/// <summary>False when this or an enabled CanvasGroup on it or a parent is not interactable.</summary>
		public virtual bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.interactable)
						return false;
			return interactable;
		}

		public virtual void OnPointerDown(PointerEventData eventData) { }

		public virtual void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		private float m_Value;

		public float minValue;
		public float maxValue = 1f;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
