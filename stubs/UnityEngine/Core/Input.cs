// Stand-in for Unity's UnityEngine.Input and KeyCode (not Unity's code): keys and mouse buttons as the host presses them, one frame down, then up; OnMouseDown/OnMouseUp go to the collider under the pointer.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

		private static GameObject s_MouseTarget;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

		public static bool GetKey(KeyCode key) => s_Down.Contains(key);

		public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

		/// <summary>Keys pressed since the last frame are down for this frame; last frame's are up.</summary>
		internal static void Advance()
		{
			s_Up = s_Down;
			s_Down = new HashSet<KeyCode>(s_Pressed);
			s_Pressed.Clear();
		}

		/// <summary>
		/// OnMouseDown to the object of the nearest collider on the main camera's ray through the
		/// pointer, and OnMouseUp to that same object when the button goes up.
		/// </summary>
		internal static void SendMouseEvents()
		{
			if (GetMouseButtonDown(0))
			{
				s_MouseTarget = null;
				Camera cam = Camera.main;
				if (cam == null)
					return;
				float focal = Screen.height * 0.5f / (float)System.Math.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
				Vector3 dir = new Vector3(mousePosition.x - Screen.width * 0.5f, mousePosition.y - Screen.height * 0.5f, focal);
				RaycastHit nearest = default;
				foreach (RaycastHit hit in Physics.SphereCastAll(new Ray(cam.transform.position, cam.transform.rotation * dir), 0f, float.PositiveInfinity))
					if (nearest.collider == null || hit.distance < nearest.distance)
						nearest = hit;
				if (nearest.collider == null)
					return;
				s_MouseTarget = nearest.collider.gameObject;
				EngineLoop.SendToObject(s_MouseTarget, EngineLoop.Msg.OnMouseDown, null);
			}
			if (GetMouseButtonUp(0) && s_MouseTarget)
				EngineLoop.SendToObject(s_MouseTarget, EngineLoop.Msg.OnMouseUp, null);
		}

		internal static void Reset()
		{
			s_Pressed.Clear();
			s_Down.Clear();
			s_Up.Clear();
			mousePosition = Vector3.zero;
			s_MouseTarget = null;
		}
	}
}
