/*
 * Drives scene 0's menus the way a player would and checks what they change: the texts on screen,
 * the flags in TestWorld.Storage, the music and SFX sources, the links logged as "OpenURL: "
 * lines, and the save file. Each test starts from TestWorld.MainScene(). It then acts through Host
 * clicks, key presses and timed runs, and reads the results through the helpers below. Relaunch
 * and Saved read what reaches the disk and what the next launch loads from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ColorTwist;
using LorvaTor;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameJobsMenuTests
{
	private const string k_Quit = "Do you want to quit?";

	/// <summary>
	/// Re-read on every use, so it always shows the texts active after the latest click or run.
	/// </summary>
	private static List<string> Texts => Host.ActiveTexts();

	/// <summary>The text shown right after a label: a toggle's ON or OFF after its button's name.</summary>
	private static string After(string i_Label) => Texts[Texts.IndexOf(i_Label) + 1];

	/// <summary>
	/// The assert fails with the button's name when Host.Click returns false. The default half
	/// second lets screens open; toggles are clicked with 0 because their text and flag change at
	/// once.
	/// </summary>
	private static void Click(string i_Button, float i_Wait = 0.5f)
	{
		Assert.True(Host.Click(i_Button), i_Button);
		Host.Run(i_Wait);
	}

	/// <summary>
	/// Keeps the log's order, so urls[0] belongs to the first click. Substring(9) cuts off the 9
	/// characters of "OpenURL: ".
	/// </summary>
	private static List<string> Urls() => TestWorld.Log.ToString().Split('\n').Where(line => line.StartsWith("OpenURL: ")).Select(line => line.Substring(9).Trim()).ToList();

	/// <summary>
	/// The same market link form the Rate check builds from GooglePlayId, so store URLs compare as
	/// plain strings.
	/// </summary>
	private static string Store(PelteNixInfo i_App) => "market://details?id=" + i_App.AndroidStoreId;

	private static AboutEditor About => GlobalConfig<GameSettings>.Instance.About;

	private static GameManager Game => Managers.Instance.Global.Game;

	/// <summary>An app restart on the same device: statics cleared, the save folder kept, scene 0 launched.</summary>
	private static void Relaunch()
	{
		// The path is read before TestWorld.Fresh and written back after it, so the relaunched
		// game opens the same save folder. Host.Step runs scene 0's first frame so its managers
		// exist before the asserts.
		string path = Host.PersistentDataPath;
		TestWorld.Fresh();
		Host.PersistentDataPath = path;
		SceneManager.LoadScene(0);
		Host.Step();
	}

	/// <summary>What the save file on disk holds, read as the next launch reads it; null before any save.</summary>
	private static StorageData Saved() => new ES3File("SavedGame.es3").Load<StorageData>("GameData", null);

	#region Jobs
	[Fact]
	public void G9_Restart_reloads_the_main_scene()
	{
		TestWorld.MainScene();
		Managers first = Managers.Instance;
		// A script of the reloaded scene that reads the game manager before the manager's Start gets the new one.
		_GameManager seen = null;
		// Registering scene 0 again makes every later load of it run this builder, which builds
		// the scene and then captures the game manager.
		Host.RegisterScene(0, "Main", () => { MainScene.Build(); seen = _GameManager.Instance; });
		Click("OpenMoreApps");
		Click("Restart");
		// A reload must build a new Managers rather than keep the old one.
		Assert.NotSame(first, Managers.Instance);
		Assert.Same(UnityEngine.Object.FindObjectOfType<_GameManager>(), seen);
		Assert.DoesNotContain("MORE APPS", Texts);

		Click("TapToStart");
		// The game-over screen is opened straight through the menu manager, so Restart is tested
		// from that screen without playing to a death.
		Managers.Instance.Global.Menu.OpenMenuScreen("Screen_GameOver");
		Host.Run(0.5f);
		Click("Restart");
		Assert.Contains("TapToStart", Texts);
		Assert.DoesNotContain("GAME OVER", Texts);
		// Both restarts, from More Apps and from game over, must leave no exception in the log.
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}

	[Fact]
	public void G10_Settings_toggles_flip_the_saved_flags_and_sound_obeys_them()
	{
		TestWorld.MainScene();
		SoundManager sound = Managers.Instance.Global.Sound;
		Click("OpenSettings");
		// On fresh storage all three toggles start ON; After reads the word shown right after each
		// label.
		Assert.Equal(new[] { "ON", "ON", "ON" }, new[] { After("Music"), After("SFX"), After("Vibration") });

		Click("Music", 0f);
		Click("SFX", 0f);
		Click("Vibration", 0f);
		Assert.Equal(new[] { "OFF", "OFF", "OFF" }, new[] { After("Music"), After("SFX"), After("Vibration") });
		// The toggles are stored as two mute flags and one vibration-on flag, so OFF means true,
		// true and false.
		Assert.True(TestWorld.Storage.IsMusicMuted && TestWorld.Storage.IsSFXMuted && !TestWorld.Storage.IsVibrationOn);
		Assert.False(sound.MusicSource.isPlaying);
		// With SFX muted, asking for a tap sound must not start the SFX source.
		sound.PlaySFX(sound.UITapFile);
		Assert.False(sound.SFXSource.isPlaying);

		// Turning Music back on must restart the music source, not only change the text.
		Click("Music", 0f);
		Assert.Equal("ON", After("Music"));
		Assert.True(sound.MusicSource.isPlaying);
	}

	[Fact]
	public void G11_More_apps_sound_toggle_rate_and_cross_promotion()
	{
		TestWorld.MainScene();
		Click("OpenMoreApps");
		Assert.Equal("ON", After("Sound"));
		// The single Sound toggle of More Apps mutes both music and SFX.
		Click("Sound", 0f);
		Assert.Equal("OFF", After("Sound"));
		Assert.True(TestWorld.Storage.IsMusicMuted && TestWorld.Storage.IsSFXMuted);

		// Three clicks log three links in order: the game's own store page, then the two
		// cross-promotion apps.
		Click("Rate", 0f);
		Click("Store1", 0f);
		Click("Store2", 0f);
		List<string> urls = Urls();
		Assert.Equal("market://details?id=" + About.GooglePlayId, urls[0]);
		// Store1 may show any app of the list. Store2 must show the next one, wrapping at the end:
		// with three apps and Store1 at index 2, (2 + 1) % 3 = 0.
		int first = About.PelteNixList.FindIndex(app => Store(app) == urls[1]);
		Assert.True(first >= 0, urls[1]);
		Assert.Equal(Store(About.PelteNixList[(first + 1) % About.PelteNixList.Count]), urls[2]);
	}

	[Fact]
	public void G12_About_website_and_three_store_buttons()
	{
		TestWorld.MainScene();
		Click("OpenAbout");
		Click("Website", 0f);
		Click("Store1", 0f);
		Click("Store2", 0f);
		Click("Store3", 0f);
		List<string> urls = Urls();
		Assert.Equal(About.WebsiteLink, urls[0]);
		// Comparing sorted sequences needs one link per app in the list, in any button order, and
		// the same count on both sides.
		Assert.Equal(About.PelteNixList.Select(Store).OrderBy(url => url), urls.Skip(1).OrderBy(url => url));
	}

	[Fact]
	public void G13_Quit_dialog_No_resumes_the_run_and_Yes_quits()
	{
		TestWorld.MainScene();
		Click("TapToStart");
		// Escape during a run opens the quit dialog.
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.Contains(k_Quit, Texts);
		// Among the texts ending in " Button", only Yes and No may show, in that order.
		Assert.Equal(new[] { "Yes Button", "No Button" }, Texts.Where(text => text.EndsWith(" Button")));
		Assert.Equal(eGameState.QuitMenuOpened, Game.GameState);
		Transform ball = _GameManager.Instance.Player.transform;
		Vector3 held = ball.position;
		// Five seconds with the dialog open must not move the ball, so the run is frozen.
		Host.Run(5f);
		Assert.Equal(held, ball.position);
		Click("No Button");
		Assert.DoesNotContain(k_Quit, Texts);
		Assert.Equal(eGameState.Playing, Game.GameState);
		// After No, the ball moves again and no quit is requested.
		Assert.NotEqual(held, ball.position);
		Assert.False(Host.QuitRequested);

		// A fresh scene shows the same dialog from the welcome screen's CloseGame button, where
		// Yes requests the quit.
		TestWorld.MainScene();
		Click("CloseGame");
		Assert.Contains(k_Quit, Texts);
		Click("Yes Button");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void G14_Gift_claim_resets_the_countdown()
	{
		TestWorld.MainScene();
		Gift gift = UnityEngine.Object.FindObjectOfType<Gift>();
		Assert.Contains("CLAIM!", Texts);
		Assert.True(gift.Glow.enabled);

		// The claim goes through only with the tutorial finished (see the theory below).
		TestWorld.Storage.IsTutorialFinished = true;
		Click("ClaimGift", 0f);
		Host.Step();
		// A new 60-minute countdown reads 59:5x one frame after the claim, with the bar almost
		// empty and the glow off.
		Assert.Matches("^59:5[0-9]$", gift.Text.text);
		Assert.True(gift.Progress.fillAmount < 0.01f);
		Assert.False(gift.Glow.enabled);
	}

	[Fact]
	public void G15_Characters_saved_model_on_the_ball_and_unlocked_list_kept()
	{
		TestWorld.MainScene();
		StorageManager storage = Managers.Instance.Global.Storage;
		storage.UnLockCharacter("Robot");
		storage.UnLockCharacter("Robot");
		Assert.True(storage.IsCharacterUnLocked("Robot"));
		Assert.False(storage.IsCharacterUnLocked("Ninja"));
		TestWorld.Storage.SelectedCharacter = "Nobody";

		Relaunch();
		storage = Managers.Instance.Global.Storage;
		Assert.Equal(new[] { "Robot" }, storage.StorageData.UnlockedCharactersList);
		Assert.Equal(2, storage.StorageData.UnlockedCharactersCounter);
		Assert.Equal("Adventurer Male 01", storage.StorageData.SelectedCharacter);
		Transform model = Assert.Single(_GameManager.Instance.Player.ModelContainer.transform.Cast<Transform>());
		Assert.Equal("Adventurer Male 01(Clone)", model.name);
		Assert.Same(model.Find("mesh_Base").GetComponent<MeshExploder>(), _GameManager.Instance.Player.MeshExploder);
	}

	[Fact]
	public void G16_Save_and_load_at_the_next_launch()
	{
		TestWorld.MainScene();
		TestWorld.Storage.Diamonds = 42;
		TestWorld.Storage.IsMusicMuted = true;
		Application.Quit();

		Relaunch();
		Assert.Equal(42, TestWorld.Storage.Diamonds);
		Assert.Equal(2, TestWorld.Storage.GameLaunch);
		Assert.Contains("42", Texts);
		Assert.False(Managers.Instance.Global.Sound.MusicSource.isPlaying);
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}
	#endregion

	#region Rules
	[Fact]
	public void Gift_counts_down_then_becomes_ready()
	{
		TestWorld.MainScene();
		Gift gift = UnityEngine.Object.FindObjectOfType<Gift>();
		TestWorld.Storage.IsTutorialFinished = true;
		Click("ClaimGift", 0f);
		// 45 of the 60 minutes pass.
		TestWorld.Storage.GiftTime = DateTime.Now.AddMinutes(15);
		// The step lets Gift redraw with the moved time before the second claim.
		Host.Step();
		Click("ClaimGift", 0f);
		// 15 minutes left reads 14:5x; the fill is 45 / 60 = 0.75, with a small range for the
		// seconds that pass.
		Assert.Matches("^14:5[0-9]$", gift.Text.text);
		Assert.InRange(gift.Progress.fillAmount, 0.74f, 0.76f);
		Assert.False(gift.Glow.enabled);
		Assert.Contains("GIFT NOT READY", TestWorld.Log.ToString());

		// When the gift time is now, the next frame shows CLAIM!, a full bar and the glow.
		TestWorld.Storage.GiftTime = DateTime.Now;
		Host.Step();
		Assert.Equal("CLAIM!", gift.Text.text);
		Assert.Equal(1f, gift.Progress.fillAmount);
		Assert.True(gift.Glow.enabled);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void Gift_claim_needs_the_finished_tutorial_and_notifies_only_when_allowed(bool i_TutorialFinished, bool i_NotificationAllowed)
	{
		TestWorld.MainScene();
		Gift gift = UnityEngine.Object.FindObjectOfType<Gift>();
		TestWorld.Storage.IsTutorialFinished = i_TutorialFinished;
		TestWorld.Storage.IsNotificationAllowed = i_NotificationAllowed;
		Click("ClaimGift", 0f);
		Host.Step();
		// The text leaves CLAIM! only when the claim went through, which needs the finished
		// tutorial.
		Assert.Equal(i_TutorialFinished, gift.Text.text != "CLAIM!");
		Assert.Equal(!i_TutorialFinished, TestWorld.Log.ToString().Contains("GIFT NOT READY"));
		// Neither case schedules a notification: the first claim is refused, and the second runs
		// with notifications not allowed.
		Assert.DoesNotContain("Notification scheduled", TestWorld.Log.ToString());
	}

	[Fact]
	public void Storage_is_saved_on_pause_on_quit_and_at_core_loop_end_but_not_on_resume()
	{
		TestWorld.MainScene();
		TestWorld.Storage.Diamonds = 1;
		// Resuming (false) writes nothing, so no save exists yet; pausing (true) writes the
		// current data.
		Host.Pause(false);
		Assert.Null(Saved());
		Host.Pause(true);
		Assert.Equal(1, Saved().Diamonds);

		TestWorld.Storage.Diamonds = 2;
		// Reloading the main scene ends the core loop, which saves the value set just before.
		Managers.Instance.Global.Scene.ReloadMainScene();
		Host.Step();
		Assert.Equal(2, Saved().Diamonds);

		TestWorld.Storage.Diamonds = 3;
		Application.Quit();
		Assert.Equal(3, Saved().Diamonds);
	}

	[Fact]
	public void Storage_first_launch_starts_from_defaults_and_every_change_reaches_the_listeners()
	{
		TestWorld.MainScene();
		StorageData data = TestWorld.Storage;
		// First-launch defaults: launch 1, no diamonds, notifications and vibration on, music
		// playing.
		Assert.Equal((1, 0, true, true, false), (data.GameLaunch, data.Diamonds, data.IsNotificationAllowed, data.IsVibrationOn, data.IsMusicMuted));
		Click("OpenSettings");
		// Storage is changed directly rather than through the buttons, so the Settings texts and
		// the music source must follow change events from the data itself.
		data.IsMusicMuted = true;
		data.IsVibrationOn = false;
		Assert.Equal(new[] { "OFF", "ON", "OFF" }, new[] { After("Music"), After("SFX"), After("Vibration") });
		Assert.False(Managers.Instance.Global.Sound.MusicSource.isPlaying);
	}
	#endregion
}
