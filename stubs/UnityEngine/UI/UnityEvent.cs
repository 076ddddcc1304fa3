// Stand-in for Unity's UnityEngine.Events (not Unity's code): UnityAction delegates and UnityEvents that call their runtime listeners in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Listener list of the event; Invoke calls the listeners present when it starts.</summary>
	[Serializable]
	public abstract class UnityEventBase<TAction> where TAction : Delegate
	{
		private readonly List<TAction> m_Calls = new List<TAction>();

		public void AddListener(TAction call) { m_Calls.Add(call); }
		public void RemoveListener(TAction call) { m_Calls.Remove(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		protected TAction[] Calls => m_Calls.ToArray();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke() { foreach (UnityAction call in Calls) call(); }
	}
}
