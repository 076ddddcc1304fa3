using System;
using System.IO;
using System.Reflection;
using ColorTwist;
using LorvaTor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh world, as a fresh app launch: no objects, time 0, a new empty save
/// folder, and the statics that outlive scene loads (as Unity's do) cleared.
/// </summary>
public static class TestWorld
{
	/// <summary>What the game printed since the last Fresh (its Debug lines, URLs opened, ...).</summary>
	public static StringWriter Log { get; private set; }

	public static void Fresh()
	{
		Log = new StringWriter();
		Console.SetOut(Log);
		Host.Reset();
		Host.IsEditor = false;
		Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "ColorTwistTests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.PersistentDataPath);
		SetStatic(typeof(StorageManagerBase), "s_file", null);
		SetStatic(typeof(LifeCycleManager), "s_IsAppLaunched", false);
		SetStatic(typeof(ScoreManager), "s_SessionAttempts", 0);
		_GameManager.s_IsFirstRun = null;
		_GameManager.s_FirstAttemptFailedCounter = null;
		_GameManager.s_IsStartGameImmediately = false;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>A fresh world with scene 0 built by the start's own builder and its first frame run.</summary>
	public static void MainScene()
	{
		Fresh();
		global::MainScene.Register();
		SceneManager.LoadScene(0);
		Host.Step();
	}

	public static void SetStatic(Type i_Type, string i_Name, object i_Value)
	{
		i_Type.GetField(i_Name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, i_Value);
	}

	/// <summary>A field of the object's class or of a base class, private ones too.</summary>
	public static FieldInfo Field(object i_Object, string i_Name)
	{
		for (Type type = i_Object.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(i_Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (field != null)
			{
				return field;
			}
		}
		throw new MissingFieldException(i_Object.GetType().Name, i_Name);
	}

	public static T Get<T>(object i_Object, string i_Name) => (T)Field(i_Object, i_Name).GetValue(i_Object);

	public static void Set(object i_Object, string i_Name, object i_Value) => Field(i_Object, i_Name).SetValue(i_Object, i_Value);

	public static StorageData Storage => Managers.Instance.Global.Storage.StorageData;
}
