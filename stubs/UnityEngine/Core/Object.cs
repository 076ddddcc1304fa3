// Stand-in for Unity's UnityEngine.Object (not Unity's code): names, the destroyed-object-is-null rule, Instantiate, Destroy and FindObjectOfType.
using System;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name;
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.m_Name : m_Name; }
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_Destroyed;
			bool bNull = b is null || b.m_Destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !(o is null) && !o.m_Destroyed;

		public override bool Equals(object o) => o is Object other ? this == other : o is null && m_Destroyed;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Cloner.Clone(original, position, rotation);

		/// <summary>Destroys after the current phase of the frame, or after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj)
				EngineLoop.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				EngineLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null && go.m_Transform.m_Parent == null)
				go.m_DontDestroy = true;
			else
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		/// <summary>
		/// Only components are searched here, so typeof(GameObject) gives null, while Unity's
		/// FindObjectOfType also returns active GameObjects.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in EngineLoop.ActiveComponents())
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}
	}
}
