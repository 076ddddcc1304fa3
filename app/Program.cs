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
				case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
					Host.Run(seconds);
					break;
				case "tap" when xy.Length == 0:
					Host.Tap(540, 960);
					break;
				case "tap" when xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
					Host.Tap(x, y);
					break;
				case "click":
					if (!Host.Click(arg))
					{
						Console.WriteLine("No active button named " + arg);
					}
					break;
				case "key" when Enum.TryParse(arg, out KeyCode key):
					Host.PressKey(key);
					break;
				case "show":
					Host.ActiveTexts().ForEach(Console.WriteLine);
					break;
				default:
					// An unknown command, or a known one with a mistyped argument.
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
