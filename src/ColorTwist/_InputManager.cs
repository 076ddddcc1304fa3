using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// A tap while input is on and no rotation runs locks rotation and rotates the next cube. The
	/// end of Platform.Rotate, or a tap that rotates nothing, unlocks it.
	/// </summary>
	public class _InputManager : MonoBehaviour {
		private static _InputManager m_Instance;
		[HideInInspector]
		public bool IsInputEnabled;
		[HideInInspector]
		public bool IsRotationLocked;

		public static _InputManager Instance {
			get {
				if (m_Instance == null)
					m_Instance = FindObjectOfType<_InputManager>();
				return m_Instance;
			}
		}

		protected void Update() {
			if (IsInputEnabled && !IsRotationLocked && Input.GetMouseButtonDown(0)) {
				IsRotationLocked = true;
				_GameManager.Instance.RotateNearestPlatform();
			}
		}
	}
}
