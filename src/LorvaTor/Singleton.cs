using UnityEngine;

namespace LorvaTor
{
	/// <summary>
	/// The scene's one instance of T, looked up on first use and again once it was destroyed, so a
	/// reloaded scene gets its new instance; null when the scene holds none.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T s_Instance;

		public static T Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = FindObjectOfType<T>();
				}
				return s_Instance;
			}
		}
	}
}
