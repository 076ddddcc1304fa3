// Stand-in for Unity's UnityEngine.MonoBehaviour and ScriptableObject (not Unity's code): scripts whose messages the loop sends, with coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Live;
		internal bool m_Started;
		internal bool m_StartQueued;
		internal System.Reflection.MethodInfo[] m_Messages;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);

		public void Invoke(string methodName, float time) => EngineLoop.s_Invokes.Add(new EngineLoop.Invocation { m_Target = this, m_Method = methodName, m_At = Time.s_Time + time });
	}

	public class ScriptableObject : Object
	{
		internal System.Reflection.MethodInfo[] m_Messages;

		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			so.Wake();
			return so;
		}

		internal void Wake()
		{
			EngineLoop.Send(this, EngineLoop.Msg.Awake);
			EngineLoop.Send(this, EngineLoop.Msg.OnEnable);
		}
	}
}
