// Stand-in for Unity's UnityEngine.Animator and RuntimeAnimatorController (not Unity's code): parameters kept by name hash; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly Dictionary<int, object> m_Parameters = new Dictionary<int, object>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public static int StringToHash(string name) => name.GetHashCode();

		public void SetBool(string name, bool value) { m_Parameters[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_Parameters[id] = value; }
		public float GetFloat(int id) => m_Parameters.TryGetValue(id, out object v) ? (float)v : 0f;
	}

	public class RuntimeAnimatorController : Object
	{
	}
}
