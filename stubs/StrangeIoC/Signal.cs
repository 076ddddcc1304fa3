// Stand-in for StrangeIoC's strange.extensions.signal.impl signals (not StrangeIoC's code): each listener is added once; Dispatch calls them in order.
using System;

namespace strange.extensions.signal.impl
{
	/// <summary>
	/// Unlike StrangeIoC's signals, which derive from a shared base and also offer AddOnce
	/// listeners, these classes stand alone and hold only lasting listeners.
	/// </summary>
	public class Signal
	{
		private Action m_Listeners;

		public void AddListener(Action i_Callback) { m_Listeners = (Action)Listeners.AddUnique(m_Listeners, i_Callback); }
		public void RemoveListener(Action i_Callback) { m_Listeners -= i_Callback; }
		public void Dispatch() { m_Listeners?.Invoke(); }
	}

	public class Signal<T>
	{
		private Action<T> m_Listeners;

		public void AddListener(Action<T> i_Callback) { m_Listeners = (Action<T>)Listeners.AddUnique(m_Listeners, i_Callback); }
		public void RemoveListener(Action<T> i_Callback) { m_Listeners -= i_Callback; }
		public void Dispatch(T i_Arg) { m_Listeners?.Invoke(i_Arg); }
	}

	public class Signal<T1, T2, T3>
	{
		private Action<T1, T2, T3> m_Listeners;

		public void AddListener(Action<T1, T2, T3> i_Callback) { m_Listeners = (Action<T1, T2, T3>)Listeners.AddUnique(m_Listeners, i_Callback); }
		public void RemoveListener(Action<T1, T2, T3> i_Callback) { m_Listeners -= i_Callback; }
		public void Dispatch(T1 i_Arg1, T2 i_Arg2, T3 i_Arg3) { m_Listeners?.Invoke(i_Arg1, i_Arg2, i_Arg3); }
	}

	internal static class Listeners
	{
		public static Delegate AddUnique(Delegate i_List, Delegate i_Callback)
		{
			return i_List != null && Array.IndexOf(i_List.GetInvocationList(), i_Callback) >= 0 ? i_List : Delegate.Combine(i_List, i_Callback);
		}
	}
}
