// Stand-in for Unity's UnityEngine.Camera (not Unity's code): the main camera by tag, a vertical field of view and a plain perspective projection onto the 1080 x 1920 screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>Pixels from the bottom-left corner; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + p.x / p.z * focal, Screen.height * 0.5f + p.y / p.z * focal, p.z);
		}
	}
}
