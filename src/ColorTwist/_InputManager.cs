using LorvaTor;
using UnityEngine;

namespace ColorTwist {
	/// <summary>
	/// A tap while input is on and no rotation runs locks rotation and rotates the next cube. The
	/// end of Platform.Rotate, or a tap that rotates nothing, unlocks it.
	/// </summary>
	public class _InputManager : Singleton<_InputManager> {
		[HideInInspector]
		public bool IsInputEnabled;
		[HideInInspector]
		public bool IsRotationLocked;

		protected void Update() {
			if (IsInputEnabled && !IsRotationLocked && Input.GetMouseButtonDown(0)) {
				IsRotationLocked = true;
				_GameManager.Instance.RotateNearestPlatform();
			}
		}
	}
}
