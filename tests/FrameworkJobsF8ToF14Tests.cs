/*
 * xUnit checks for framework jobs F8 to F14: SerializerModel file saving, per-character Text
 * Juicer modifiers, level scoring and selection, the game-loop state machine, GameSettings editor
 * actions on the Android manifest, the Mediator's level restart, and the camera's follow and
 * platform hiding. Each test rebuilds its world through TestWorld.Fresh or TestWorld.MainScene,
 * directly or through StartedGame or LevelWorld, then drives frames with Host.Step or Host.Run.
 * Results are read from TestWorld.Storage, component fields and private members fetched with
 * TestWorld.Get. The Recorder turns the game-loop and level callbacks it receives into strings, so
 * event order is compared as one whole list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrunoMikoski.TextJuicer.Effects;
using ColorTwist;
using Facebook.Unity.Settings;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Framework jobs F8 to F14 and the rules they rest on.</summary>
public class FrameworkJobsF8ToF14Tests
{
	/// <summary>An attacher like the scene's own, writing down the game-loop and level events it gets.</summary>
	private class Recorder : LifeCycleAttacher, IGameLoopEvents, ILevelEvents
	{
		/// <summary>
		/// Each callback appends one string, so the list keeps the order the events arrived in, and
		/// the tests compare it whole.
		/// </summary>
		public readonly List<string> Events = new List<string>();

		public void OnGame_ModeSelection(eGameMode i_GameMode) => Events.Add("Mode " + i_GameMode);
		public void OnGame_Start() => Events.Add("Start");
		/// <summary>
		/// Reads the continue count at the moment the reset reaches listeners, which lets F11 tell
		/// whether the count is cleared before or after them ("Reset 1").
		/// </summary>
		public void OnGame_Reset() => Events.Add("Reset " + Managers.Instance.Global.Game.CurrContinuesAmount);
		public void OnGame_Pause() => Events.Add("Pause");
		public void OnGame_UnPause() => Events.Add("UnPause");
		public void OnGame_Continue() => Events.Add("Continue");
		public void OnGame_OnGamePreOver() => Events.Add("PreOver");
		public void OnGame_OnGameOver() => Events.Add("Over");
		public void OnLevel_Start(LevelData i_LevelData) => Events.Add("LevelStart " + i_LevelData.Name);
		public void OnLevel_Complete(LevelData i_LevelData) => Events.Add("LevelComplete " + i_LevelData.Name);
		public void OnLevel_Fail(LevelData i_LevelData) => Events.Add("LevelFail " + i_LevelData.Name);
	}

	/// <summary>
	/// Events sent before this call are not in its list, which is why StartedGame adds it before
	/// OnGame_Start.
	/// </summary>
	private static Recorder NewRecorder() => new GameObject("Recorder").AddComponent<Recorder>();

	/// <summary>The scene's game manager with the run started and a recorder listening.</summary>
	private static GameManager StartedGame(out Recorder o_Recorder)
	{
		TestWorld.MainScene();
		o_Recorder = NewRecorder();
		GameManager game = Managers.Instance.Global.Game;
		// Sent after the recorder exists, so "Start" is the first event F11 and the quit-menu test
		// expect.
		game.OnGame_Start();
		return game;
	}

	/// <summary>A fresh world holding the framework's life cycle, storage and a level manager with two levels.</summary>
	private static LevelManager LevelWorld()
	{
		TestWorld.Fresh();
		// Only these four managers are built, not the main scene; the two Level objects become
		// levels 0 and 1.
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<LifeCycleManager>();
		managers.AddComponent<Managers>();
		managers.AddComponent<StorageManager>();
		LevelManager levels = managers.AddComponent<LevelManager>();
		levels.Levels = new List<Level> { new GameObject("Level1").AddComponent<Level>(), new GameObject("Level2").AddComponent<Level>() };
		// One frame so the new components get their start-up run before the test touches them.
		Host.Step();
		return levels;
	}

	#region F8 SerializerModel
	[Fact]
	public void F8_SerializerModel_saves_and_loads_an_object()
	{
		TestWorld.Fresh();
		string file = Path.Combine(Application.persistentDataPath, "model.bin");

		// A longer list saved first and a shorter one over it: the load must give exactly
		// ["short"], so the file has to be replaced whole.
		SerializerModel.Save(file, new List<string> { "a long first save", "that is overwritten" });
		SerializerModel.Save(file, new List<string> { "short" });

		Assert.Equal(new List<string> { "short" }, SerializerModel.Load<List<string>>(file));
	}

	[Fact]
	public void SerializerModel_load_gives_null_for_a_missing_unreadable_or_other_type_file()
	{
		TestWorld.Fresh();
		string folder = Application.persistentDataPath;
		// Load must give null rather than throw in three cases: no file, text that is not a
		// serialized object, and a List<int> read back as a List<string>.
		File.WriteAllText(Path.Combine(folder, "junk.bin"), "not a serialized object");
		SerializerModel.Save(Path.Combine(folder, "other.bin"), new List<int> { 1 });

		Assert.Null(SerializerModel.Load<List<string>>(Path.Combine(folder, "missing.bin")));
		Assert.Null(SerializerModel.Load<List<string>>(Path.Combine(folder, "junk.bin")));
		Assert.Null(SerializerModel.Load<List<string>>(Path.Combine(folder, "other.bin")));
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}
	#endregion

	#region F9 Text Juicer
	[Fact]
	public void F9_Text_Juicer_animates_each_character_by_its_progress()
	{
		TestWorld.Fresh();
		GameObject label = new GameObject("Label");
		XModifier x = label.AddComponent<XModifier>();
		ColorModifier colour = label.AddComponent<ColorModifier>();
		// Both keys have zero tangents, so Evaluate traces 3s² - 2s³ rather than a straight line:
		// Evaluate(0.25) = 0.1875 - 0.03125 = 0.15625, Evaluate(0.5) = 0.5.
		AnimationCurve ramp = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		TestWorld.Set(x, "curve", ramp);
		TestWorld.Set(colour, "curve", ramp);
		// Two colours for three characters: the final check expects red, blue, red, so colours
		// repeat by character index.
		TestWorld.Set(colour, "colors", new[] { Color.red, Color.blue });
		Text text = label.GetComponent<Text>();
		text.text = "abc";
		// Right edge of character i is at i + 1 before the X modifier scales it.
		float Width(int i) => text.vertices[i * 4 + 1].position.x - text.vertices[i * 4].position.x;

		// Four frames: characters start in turn, so character 0 has grown furthest, character 1
		// less, and character 2 not at all.
		for (int i = 0; i < 4; i++)
		{
			Host.Step();
		}
		Assert.True(Width(0) > Width(1) && Width(1) > 0f, $"{Width(0)} {Width(1)}");
		Assert.Equal(0f, Width(2));
		// Vertex 8 is the first corner of character 2, which has not started, so it still has the
		// Text's white.
		Assert.Equal(Color.white, text.vertices[8].color);

		// Half a second later every character is done: each width is back to the full unit quad
		// and the colours are final.
		Host.Run(0.5f);
		Assert.Equal(new[] { 1f, 1f, 1f }, new[] { Width(0), Width(1), Width(2) });
		Assert.Equal(new[] { Color.red, Color.blue, Color.red }, new[] { text.vertices[0].color, text.vertices[4].color, text.vertices[8].color });
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}
	#endregion

	#region F10 Levels
	[Fact]
	public void F10_Levels_keep_score_select_levels_and_send_level_events()
	{
		LevelManager levels = LevelWorld();
		Recorder recorder = NewRecorder();

		// Expected (7, 7): setting Score stores the current score and raises the high score along
		// with it.
		levels.Score = 7;
		// SelectLevel picks by index, SetLevel by object, so the selection moves to index 1 and
		// then back to index 0.
		levels.SelectLevel(1);
		Level selected = levels.GetLevel();
		levels.SetLevel(levels.Levels[0]);
		// LevelData built from a number or a name; the recorded names "1", "one" and "2" show that
		// a numeric LevelData takes its number as its Name.
		levels.OnLevel_Start(new LevelData(1));
		levels.OnLevel_Complete(new LevelData("one"));
		levels.OnLevel_Fail(new LevelData(2));

		Assert.Equal((7f, 7f), (TestWorld.Storage.CurrentScore, TestWorld.Storage.HighScore));
		Assert.Same(levels.Levels[1], selected);
		Assert.Same(levels.Levels[0], levels.GetLevel());
		Assert.Equal(new[] { "LevelStart 1", "LevelComplete one", "LevelFail 2" }, recorder.Events);
	}

	[Fact]
	public void LevelManagerBase_score_raises_the_high_score_and_never_lowers_it()
	{
		LevelManager levels = LevelWorld();
		// High score 10 first: Score 4 leaves it, (4, 10); Score 12 raises it, (12, 12);
		// OnGame_Reset zeroes only the current score, (0, 12).
		levels.HighScore = 10;

		levels.Score = 4;
		Assert.Equal((4f, 10f), (TestWorld.Storage.CurrentScore, TestWorld.Storage.HighScore));
		levels.Score = 12;
		Assert.Equal((12f, 12f), (TestWorld.Storage.CurrentScore, TestWorld.Storage.HighScore));
		levels.OnGame_Reset();
		Assert.Equal((0f, 12f), (TestWorld.Storage.CurrentScore, TestWorld.Storage.HighScore));
	}

	[Fact]
	public void LevelManagerBase_SetLevel_with_an_unknown_level_gives_minus_one_and_GetLevel_throws()
	{
		LevelManager levels = LevelWorld();

		// This Level is not in Levels, so SetLevel stores -1 and GetLevel then throws
		// ArgumentOutOfRangeException, the error a List gives for index -1.
		levels.SetLevel(new GameObject("Elsewhere").AddComponent<Level>());

		Assert.Equal(-1, levels.SelectedLevel);
		Assert.Throws<ArgumentOutOfRangeException>(() => levels.GetLevel());
	}
	#endregion

	#region F11 Game-loop state
	[Fact]
	public void F11_Game_loop_state_follows_the_game_events()
	{
		GameManager game = StartedGame(out Recorder recorder);
		// Starts with the state after OnGame_Start, Playing, and gains one entry per call, so
		// eight calls give nine states.
		List<eGameState> states = new List<eGameState> { game.GameState };
		void Then(Action i_Call)
		{
			i_Call();
			states.Add(game.GameState);
		}

		Then(() => game.OnGame_ModeSelection(eGameMode.Normal));
		Then(game.OnGame_Pause);
		Then(game.OnGame_UnPause);
		Then(game.OnGame_OnGamePreOver);
		Then(game.OnGame_Continue);
		// The quit menu reaches listeners as Pause and UnPause (see the expected events) while the
		// state goes to QuitMenuOpened and back to Playing.
		Then(game.OnQuitMenuOpen);
		Then(game.OnQuitMenuClose);
		Then(game.OnGame_Reset);

		Assert.Equal(eGameMode.Normal, game.GameMode);
		Assert.Equal(new[] { eGameState.Playing, eGameState.Playing, eGameState.Paused, eGameState.Playing, eGameState.GamePreOver,
			eGameState.Playing, eGameState.QuitMenuOpened, eGameState.Playing, eGameState.Idle }, states);
		// The listeners still see the continue count during the reset; it is cleared after them.
		Assert.Equal(new[] { "Start", "Mode Normal", "Pause", "UnPause", "PreOver", "Continue", "Pause", "UnPause", "Reset 1" }, recorder.Events);
		Assert.Equal(0, game.CurrContinuesAmount);
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}

	[Fact]
	public void GameManagerBase_start_restarts_session_attempts_and_game_over_counts_them()
	{
		TestWorld.MainScene();
		GameManager game = Managers.Instance.Global.Game;
		// Before start: session 3, total 5. Start zeroes only the session count, (0, 5); game over
		// adds one to both, (1, 6).
		TestWorld.Storage.SessionAttempts = 3;
		TestWorld.Storage.TotalSessionAttempts = 5;

		game.OnGame_Start();
		Assert.Equal((0, 5, eGameState.Playing), (TestWorld.Storage.SessionAttempts, TestWorld.Storage.TotalSessionAttempts, game.GameState));
		game.OnGame_OnGameOver();
		Assert.Equal((1, 6, eGameState.GameOver), (TestWorld.Storage.SessionAttempts, TestWorld.Storage.TotalSessionAttempts, game.GameState));
	}

	[Fact]
	public void GameManagerBase_continue_is_counted_only_from_GamePreOver()
	{
		GameManager game = StartedGame(out _);

		// A continue while Playing is not counted; only the two that follow a PreOver are, giving
		// 2.
		game.OnGame_Continue();
		Assert.Equal((0, eGameState.Playing), (game.CurrContinuesAmount, game.GameState));
		game.OnGame_OnGamePreOver();
		game.OnGame_Continue();
		game.OnGame_OnGamePreOver();
		game.OnGame_Continue();
		Assert.Equal((2, eGameState.Playing), (game.CurrContinuesAmount, game.GameState));
	}

	[Fact]
	public void GameManagerBase_quit_menu_pauses_only_a_running_game_and_resumes_only_its_own_pause()
	{
		GameManager game = StartedGame(out Recorder recorder);

		// The menu over a user pause neither pauses again nor unpauses on close: the state stays
		// Paused and no second Pause or UnPause is recorded.
		game.OnGame_Pause();
		game.OnQuitMenuOpen();
		game.OnQuitMenuClose();
		Assert.Equal(eGameState.Paused, game.GameState);

		// After the reset the game is Idle, and the menu leaves it Idle with no events, so the
		// list ends at "Reset 0".
		game.OnGame_Reset();
		game.OnQuitMenuOpen();
		game.OnQuitMenuClose();
		Assert.Equal(eGameState.Idle, game.GameState);

		Assert.Equal(new[] { "Start", "Pause", "Reset 0" }, recorder.Events);
	}
	#endregion

	#region F12 GameSettings editor actions
	[Fact]
	public void F12_GameSettings_editor_actions_update_manifest_links_and_ids()
	{
		TestWorld.Fresh();
		string manifest = Path.Combine(Application.dataPath, "Plugins", "Android", "AndroidManifest.xml");
		// The manifest text and Facebook slot 0 are saved first and put back in finally, because
		// the test writes both.
		string original = File.ReadAllText(manifest);
		(string label, string id) facebook = (FacebookSettings.AppLabels[0], FacebookSettings.AppIds[0]);
		GameSettings settings = ScriptableObject.CreateInstance<GameSettings>();
		GoogleAnalyticsV4 analytics = new GameObject("Analytics").AddComponent<GoogleAnalyticsV4>();
		try
		{
			settings.General.BundleIdentifier = "com.tests.game";
			settings.General.UpdatePackageInManifest();
			// Fetched before the test key is written, so it holds the manifest's own value,
			// checked as "YOUR_APPLOVIN_SDK_KEY".
			settings.AdsMediation.FetchAppLovinSDKKeyFromManifest();
			string fetched = settings.AdsMediation.AppLovinSDKKey;
			settings.AdsMediation.AppLovinSDKKey = "TEST_KEY";
			settings.AdsMediation.SetAppLovinSDKKeyOnManifest();
			settings.General.GameName = "Test Game";
			settings.General.FacebookAppId = "12345";
			// The inspector calls it when the id field changes.
			typeof(GeneralEditor).GetMethod("SetFacebookAppId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(settings.General, null);
			// Expected to reach the log as "OpenURL: " followed by the URL.
			new SDKVersion { URL = "https://sdk.example/notes" }.Open();
			settings.About.GooglePlayId = "com.tests.store";
			settings.About.OpenAppStoreURL();
			// The assertions require these ids on the GoogleAnalyticsV4 component made above as
			// well as on the settings.
			settings.Analytics.AndroidTrackerId = "UA-ANDROID";
			settings.Analytics.iOSTrackerId = "UA-IOS";

			string written = File.ReadAllText(manifest);
			Assert.Contains("package=\"com.tests.game\"", written);
			Assert.Contains("android:name=\"applovin.sdk.key\" android:value=\"TEST_KEY\"", written);
			Assert.Equal("YOUR_APPLOVIN_SDK_KEY", fetched);
			// The method called by reflection must write the game name and id into Facebook slot 0
			// and set IsFacebookAppIdSave.
			Assert.Equal(("Test Game", "12345", true), (FacebookSettings.AppLabels[0], FacebookSettings.AppIds[0], settings.General.IsFacebookAppIdSave));
			Assert.Contains("OpenURL: https://sdk.example/notes", TestWorld.Log.ToString());
			Assert.Contains("OpenURL: market://details?id=com.tests.store", TestWorld.Log.ToString());
			Assert.Equal(("UA-ANDROID", "UA-IOS"), (analytics.androidTrackingCode, analytics.IOSTrackingCode));
			Assert.Equal(("UA-ANDROID", "UA-IOS"), (settings.Analytics.AndroidTrackerId, settings.Analytics.iOSTrackerId));
		}
		finally
		{
			// Runs even when an assertion fails, so later tests see the original manifest and
			// Facebook settings.
			File.WriteAllText(manifest, original);
			FacebookSettings.AppLabels[0] = facebook.label;
			FacebookSettings.AppIds[0] = facebook.id;
		}
	}
	#endregion

	#region F13 Mediator
	[Fact]
	public void F13_Mediator_restarts_the_level()
	{
		TestWorld.MainScene();
		// Runs the same checks through the Mediator singleton and then through a new
		// MediatorProject; the second pass starts from the scene the first restart loaded.
		foreach (Action restart in new Action[] { () => Mediator.Instance.RestartLevel(), () => new MediatorProject().RestartLevel() })
		{
			_GameManager before = _GameManager.Instance;
			// The settings screen is opened first, so the restart must also clear it: no
			// "SETTINGS" text may remain active.
			Managers.Instance.Global.Menu.OpenMenuScreen("Screen_Settings");
			Host.Step();

			restart();
			Host.Step();

			// == rather than Assert.Null: the reference itself is still held, so this passes only
			// through an equality that treats the old, destroyed manager as null.
			Assert.True(before == null, "the old scene is gone");
			Assert.NotNull(_GameManager.Instance);
			Assert.Contains("TapToStart", Host.ActiveTexts());
			Assert.DoesNotContain("SETTINGS", Host.ActiveTexts());
			Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
		}
	}
	#endregion

	#region F14 Camera
	[Fact]
	public void F14_Camera_follows_the_ball_with_an_eased_look_ahead()
	{
		TestWorld.MainScene();
		TestWorld.Storage.IsColorCubeTutorialActivated = true;
		TestWorld.Storage.IsPowerUpCubeTutorialActivated = true;
		Host.Click("TapToStart");
		FollowTarget follow = Camera.main.GetComponent<FollowTarget>();
		PlayerBall ball = _GameManager.Instance.Player;
		// How far the camera is ahead of its resting place above the ball, along the run (+z at the start).
		float Lead() => (follow.transform.position - ball.transform.position - follow.Offset).z;
		// The first turn point; the loop below steps until the ball is within
		// CloseToTurnPointToDeactivateCameraOffset of it, for at most 300 frames.
		Transform turnPoint = _GameManager.Instance.TurnPointParent.GetChild(0);

		Host.Run(3f);
		Assert.True(ball.transform.position.z > 6f, "the ball runs");
		// After 3 s the camera must lead its resting place by at least 0.5 along z, but by no more
		// than OffsetAmount.
		Assert.InRange(Lead(), 0.5f, follow.OffsetAmount);

		for (int i = 0; i < 300 && Vector3.Distance(ball.transform.position, turnPoint.position) > ball.CloseToTurnPointToDeactivateCameraOffset; i++)
		{
			Host.Step();
		}
		// Lead when the ball reaches the turn, 0.1 s later and after a further 0.9 s: the lead may
		// drop by at most 0.25 in the first 0.1 s, and by the end it must be below 0.
		float nearTurn = Lead();
		Host.Run(0.1f);
		float eased = Lead();
		Host.Run(0.9f);
		Assert.InRange(eased, nearTurn - 0.25f, nearTurn);
		Assert.True(Lead() < 0f, $"no look-ahead left after the ease: {Lead()}");
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}

	[Fact]
	public void CameraController_hides_the_platforms_between_camera_and_ball_also_while_the_ball_is_held()
	{
		TestWorld.MainScene();
		TestWorld.Storage.IsColorCubeTutorialActivated = true;
		TestWorld.Storage.IsPowerUpCubeTutorialActivated = true;
		Host.Click("TapToStart");
		Host.Run(1f);
		// ToArray copies the queue oldest first, so track[0] is the oldest platform and the last
		// element the newest.
		Platform[] track = TestWorld.Get<Queue<Platform>>(_GameManager.Instance, "ActivePlatforms").ToArray();
		Platform far = track[track.Length - 1];
		Transform camera = Camera.main.transform;
		// A platform counts as shown while its TargetTransform object is active.
		bool Shown(Platform i_Platform) => TestWorld.Get<Transform>(i_Platform, "TargetTransform").gameObject.activeSelf;
		Vector3 farPlace = far.transform.position;
		PlayerBall ball = _GameManager.Instance.Player;
		float speed = ball.Speed;
		// The ball held a moment, as a tutorial holds it, then let go.
		ball.Speed = 0f;
		// 0.2 s at speed 0, so the hiding check has to keep working while the ball stands still.
		Host.Run(0.2f);
		ball.Speed = speed;

		// The newest platform, far ahead on the path, is put on the line of sight; its path neighbours go with it.
		far.transform.position = Vector3.Lerp(_GameManager.Instance.Player.transform.position, camera.position, 0.3f);
		// Half a second for the hiding to take effect before recording which platforms are shown.
		Host.Run(0.5f);
		bool[] whileBlocking = Array.ConvertAll(track, Shown);
		// Back on its path; after another half second it must be shown again.
		far.transform.position = farPlace;
		Host.Run(0.5f);

		// Both the moved platform and the one four places before it are hidden, while the oldest,
		// track[0], stays shown.
		Assert.False(whileBlocking[track.Length - 1]);
		Assert.False(whileBlocking[track.Length - 5]);
		Assert.True(whileBlocking[0]);
		Assert.True(Shown(far));
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}
	#endregion
}
