using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds scene 0 as the scene file would and runs it on typed commands, one a line, until
/// quit or the end of input.
/// </summary>
public static class Program
{
	public static int Main()
	{
		MainScene.Register();
		SceneManager.LoadScene(0);
		// The first frame loads the scene, so the first command finds it.
		Host.Step();

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// The argument is the rest of the line: button names may hold spaces ("Yes Button").
			string[] parts = line.Trim().Split(' ', 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (parts[0])
			{
				case "":
					break;
				case "wait":
					Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "tap":
					Host.Tap(xy.Length == 2 ? float.Parse(xy[0], CultureInfo.InvariantCulture) : 540, xy.Length == 2 ? float.Parse(xy[1], CultureInfo.InvariantCulture) : 960);
					break;
				case "click":
					if (!Host.Click(arg))
					{
						Console.WriteLine("No active button named " + arg);
					}
					break;
				case "key":
					Host.PressKey(Enum.Parse<KeyCode>(arg));
					break;
				case "show":
					Host.ActiveTexts().ForEach(Console.WriteLine);
					break;
				default:
					Console.WriteLine("Commands: wait SECONDS, tap [X Y], click NAME, key KEYCODE, show, quit");
					break;
			}
		}
		// Quitting, as the player closing the app does, lets the scripts save (OnApplicationQuit).
		if (!Host.QuitRequested)
		{
			Application.Quit();
		}
		return 0;
	}
}
