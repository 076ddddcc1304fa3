// Stand-in for Unity's UnityEngine.Component and Behaviour (not Unity's code): a part of a GameObject, forwarding lookups to it.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;

		public Transform transform => m_GameObject.m_Transform;

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();

		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour && m_GameObject != null && !m_Destroyed)
					EngineLoop.Refresh(m_GameObject);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
	}
}
