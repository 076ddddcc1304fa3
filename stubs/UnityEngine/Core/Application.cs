// Stand-in for Unity's UnityEngine.Application and Screen (not Unity's code): a 1080 x 1920 portrait screen; OpenURL prints, Quit ends the host loop.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1080;

		public static int height => 1920;
	}

	public static class Application
	{
		public static bool isEditor => Host.IsEditor;

		public static bool isPlaying => true;

		public static int targetFrameRate { get; set; } = -1;

		public static string dataPath => AppContext.BaseDirectory;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Host.PersistentDataPath);
				return Host.PersistentDataPath;
			}
		}

		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		public static void Quit()
		{
			Host.s_QuitRequested = true;
			EngineLoop.SendToAll(EngineLoop.Msg.OnApplicationQuit, null);
		}
	}
}
