// Stand-in for Unity's UnityEngine.SceneManagement (not Unity's code): a load, taking effect at the next frame, destroys the scene's objects (not DontDestroyOnLoad ones) and runs the builder registered through Host.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<int, KeyValuePair<string, Action>> s_Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		private static int s_Pending = -1;

		public static void LoadScene(int sceneBuildIndex)
		{
			if (!s_Scenes.ContainsKey(sceneBuildIndex))
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been registered");
			else
				s_Pending = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in s_Scenes)
				if (s.Value.Key == sceneName)
				{
					s_Pending = s.Key;
					return;
				}
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered");
		}

		internal static void LoadPending()
		{
			if (s_Pending < 0)
				return;
			int index = s_Pending;
			s_Pending = -1;
			EngineLoop.DestroyRoots(false);
			s_Scenes[index].Value();
		}

		internal static void Reset()
		{
			s_Pending = -1;
		}
	}
}
