// Not Unity's: the host API of this stand-in engine, for the start and the tests (scene builders, frame stepping, simulated input, settings).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal static bool s_QuitRequested;

		/// <summary>Registers the builder SceneManager.LoadScene runs for that scene.</summary>
		public static void RegisterScene(int buildIndex, string name, Action build) => SceneManager.s_Scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);

		/// <summary>For tests: destroys every object, DontDestroyOnLoad ones too, and clears time, input and the quit flag; builders stay.</summary>
		public static void Reset()
		{
			EngineLoop.DestroyRoots(true);
			EngineLoop.Clear();
			SceneManager.Reset();
			Time.Reset();
			Input.Reset();
			s_QuitRequested = false;
		}

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step() => EngineLoop.Step();

		/// <summary>Steps frames until that much unscaled time has passed or quit was requested.</summary>
		public static void Run(float seconds)
		{
			double end = Time.s_UnscaledTime + seconds - Time.k_FrameTime / 2;
			while (Time.s_UnscaledTime < end && !s_QuitRequested)
				Step();
		}

		/// <summary>Sends OnApplicationPause(paused) to every active script, as when the app goes to the background or comes back.</summary>
		public static void Pause(bool paused) => EngineLoop.SendToAll(EngineLoop.Msg.OnApplicationPause, paused);

		/// <summary>The key is down for the next frame, then up.</summary>
		public static void PressKey(KeyCode key) => Input.s_Pressed.Add(key);

		/// <summary>Mouse button 0 is down for the next frame at (x, y), then up.</summary>
		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.s_Pressed.Add(KeyCode.Mouse0);
		}

		/// <summary>Pointer down, pointer up and click (onClick when interactable) on the first active, enabled Button of that object name; false if none.</summary>
		public static bool Click(string objectName)
		{
			foreach (Component c in EngineLoop.ActiveComponents())
			{
				if (!(c is Button button) || !button.isActiveAndEnabled || button.name != objectName)
					continue;
				PointerEventData data = new PointerEventData();
				button.OnPointerDown(data);
				button.OnPointerUp(data);
				button.OnPointerClick(data);
				return true;
			}
			return false;
		}

		/// <summary>The text of every active, enabled UI Text, in hierarchy order.</summary>
		public static List<string> ActiveTexts()
		{
			List<string> texts = new List<string>();
			foreach (Component c in EngineLoop.ActiveComponents())
				if (c is Text text && text.isActiveAndEnabled)
					texts.Add(text.text);
			return texts;
		}

		public static string PersistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ColorTwist");

		public static bool IsEditor { get; set; }

		public static bool QuitRequested => s_QuitRequested;
	}
}
