// Stand-in for Unity's UnityEngine.GameObject (not Unity's code): components, activity, tag and layer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal Transform m_Transform;

		/// <summary>
		/// Any string is kept here; Unity's tag setter throws when the tag is not defined in the
		/// Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer;

		public GameObject(string name) : this(name, true, typeof(Transform)) { }

		public GameObject(string name, params Type[] components) : this(name, true, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform))
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
		}

		internal GameObject(string name, bool active, Type transformType)
		{
			this.name = name;
			m_ActiveSelf = active;
			m_Transform = (Transform)Activator.CreateInstance(transformType, true);
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineLoop.s_Roots.Add(this);
		}

		public Transform transform => m_Transform;

		public GameObject gameObject => this;

		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			m_ActiveSelf = value;
			EngineLoop.Refresh(this);
		}

		/// <summary>
		/// An unknown tag just gives null here; Unity's FindWithTag throws for a tag not defined in
		/// the Tag Manager.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject root in EngineLoop.s_Roots)
			{
				GameObject found = FindWithTag(root, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GameObject FindWithTag(GameObject go, string tag)
		{
			if (!go.m_ActiveSelf)
				return null;
			if (go.tag == tag)
				return go;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				GameObject found = FindWithTag(child.gameObject, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
				return m_Transform is RectTransform ? null : m_Transform.BecomeRect();
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(req.m_Type) == null)
					AddComponent(req.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineLoop.Refresh(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineLoop.Register(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t)
					return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.m_Transform.m_Children)
				CollectInChildren(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default;
		}
	}
}
