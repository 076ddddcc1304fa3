// Stand-in for Unity's UnityEngine.Events (not Unity's code): UnityAction delegates and UnityEvents that call their runtime listeners in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	/// <summary>Listener list shared by the event forms; Invoke calls the listeners present when it starts.</summary>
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

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Calls) call(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
	{
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in Calls) call(arg0, arg1); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
	{
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (UnityAction<T0, T1, T2> call in Calls) call(arg0, arg1, arg2); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2, T3> : UnityEventBase<UnityAction<T0, T1, T2, T3>>
	{
		public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (UnityAction<T0, T1, T2, T3> call in Calls) call(arg0, arg1, arg2, arg3); }
	}
}
