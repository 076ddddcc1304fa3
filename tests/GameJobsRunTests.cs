/*
 * Plays scene 0's run through Host at one screen point, stepping 1/60 s per loop pass. StartRun
 * launches and starts the run. Play taps until each next cube matches the ball or the wanted
 * power-up side, Wait never taps, and Miss taps only to turn a matching colour cube away. The
 * properties below re-read _GameManager, the GUI and TestWorld on each use, so they follow scene
 * reloads and the ball's progress. The asserts then read storage, the HUD, the ball and the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ColorTwist;
using LorvaTor;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's run jobs (G1-G8) on scene 0 as the start builds it, played through the host as a player
/// would, then the rules they rest on.
/// </summary>
public class GameJobsRunTests
{
	#region Helpers
	private static _GameManager Game => _GameManager.Instance;
	private static PlayerBall Ball => _GameManager.Instance.Player;
	private static TutorialController Tutorial => _GameManagerGUI.Instance.TutorialController;
	private static HUDUpdater_GameOver Hud => UnityEngine.Object.FindObjectOfType<HUDUpdater_GameOver>();
	/// <summary>
	/// Asked again on every read, so it always names the cube that lies ahead now.
	/// </summary>
	private static Platform NextCube => Game.GetNextRotatablePlatform();
	private static string Log => TestWorld.Log.ToString();

	/// <summary>Scene 0 launched, both tutorials already seen unless asked, and the run started by TapToStart.</summary>
	private static void StartRun(bool i_TutorialsSeen = true)
	{
		TestWorld.MainScene();
		// True marks both tutorials as seen so the run never stops for them; false lets them open
		// at their cubes.
		TestWorld.Storage.IsColorCubeTutorialActivated = i_TutorialsSeen;
		TestWorld.Storage.IsPowerUpCubeTutorialActivated = i_TutorialsSeen;
		Host.Run(0.5f);
		// The half second before lets the welcome screen come up so TapToStart is active.
		Assert.True(Host.Click("TapToStart"));
		Host.Run(0.1f);
	}

	private static void Tap()
	{
		// Every tap in these tests lands on the same screen point; the step lets the input turn
		// the cube.
		Host.Tap(540f, 960f);
		Host.Step();
	}

	/// <summary>
	/// Plays as a player does until the condition holds: taps while the next colour cube does not show the
	/// ball's colour, or the next power-up cube does not show the wanted side (90, double gems, by default).
	/// </summary>
	private static bool Play(Func<bool> i_Until, float i_Seconds = 30f, int i_PowerUpSide = 90)
	{
		// Each pass advances 1/60 s, so the default 30 s budget is about 1800 frames. The
		// condition is checked before each step and once more at the end.
		for (float time = 0f; time < i_Seconds; time += 1f / 60f)
		{
			if (i_Until())
			{
				return true;
			}
			Platform next = NextCube;
			// A tap is sent only when rotation is unlocked and a cube lies ahead, and then only to
			// advance a shown tutorial, to turn a colour cube that differs from the ball, or to
			// turn a power-up cube not yet on the wanted side. Each tap turns one step, so later
			// frames keep tapping until the cube matches.
			if (!_InputManager.Instance.IsRotationLocked && next != null && (Tutorial.IsShown ||
				(next.IsColored && next.CurrentColor != Ball.Color) || (next.IsPowerUpCube && next.CurrentSide.Rotation != i_PowerUpSide)))
			{
				Host.Tap(540f, 960f);
			}
			Host.Step();
		}
		return i_Until();
	}

	/// <summary>Runs without tapping until the condition holds.</summary>
	private static bool Wait(Func<bool> i_Until, float i_Seconds = 30f)
	{
		// Never taps, so a colour cube left on another colour kills the ball.
		for (float time = 0f; time < i_Seconds && !i_Until(); time += 1f / 60f)
		{
			Host.Step();
		}
		return i_Until();
	}

	/// <summary>Plays as a player who turns every colour cube away from the ball's colour, until the condition holds.</summary>
	private static bool Miss(Func<bool> i_Until)
	{
		for (float time = 0f; time < 30f && !i_Until(); time += 1f / 60f)
		{
			Platform next = NextCube;
			// Taps only when the next colour cube already matches the ball, so the ball reaches it
			// on another colour. Power-up cubes are left alone.
			if (!_InputManager.Instance.IsRotationLocked && next != null && next.IsColored && next.CurrentColor == Ball.Color)
			{
				Host.Tap(540f, 960f);
			}
			Host.Step();
		}
		return i_Until();
	}

	/// <summary>Plays on to the next colour cube and returns it, untouched.</summary>
	private static Platform PlayToNextColourCube()
	{
		// Returns as soon as a colour cube is next, before Play has tapped it.
		Assert.True(Play(() => NextCube != null && NextCube.IsColored));
		return NextCube;
	}

	/// <summary>
	/// The cube counts as passed once the ball's path index reaches the cube's index.
	/// </summary>
	private static bool Passed(Platform i_Cube) => Ball.PathPosition >= i_Cube.PathIdx;

	/// <summary>Waits for the continue screen after a death, closes it, and waits for the game-over screen.</summary>
	private static void CloseIntoGameOver()
	{
		Assert.True(Wait(() => Host.ActiveTexts().Contains("CONTINUE?")));
		// Close turns down the revive, and the game-over screen must follow within a second.
		Assert.True(Host.Click("Close"));
		Assert.True(Wait(() => Host.ActiveTexts().Contains("GAME OVER"), 1f));
	}
	#endregion

	#region Jobs
	[Fact]
	public void G1_Launch_opens_welcome_and_starts_services()
	{
		TestWorld.MainScene();
		// Nine seconds give the launch services time to start and to log.
		Host.Run(9f);

		Assert.True(LifeCycleManager.Instance.IsInit);
		Assert.Equal(1, TestWorld.Storage.GameLaunch);
		Assert.Contains("Game:Launch:GameLaunch-Project: 1", Log);
		Assert.True(Managers.Instance.Global.Sound.MusicSource.isPlaying);
		Assert.Contains("TapToStart", Host.ActiveTexts());
		Assert.Contains("OnRemote_Settings", Log);
		Assert.True(Managers.Instance.Global.Ads.IsBannerVisible);
		// Before TapToStart the ball stays disabled.
		Assert.False(Ball.enabled);

		// A scene reload is no new launch.
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		// The reload is given a second before the launch counter is checked.
		Host.Run(1f);
		Assert.Equal(1, TestWorld.Storage.GameLaunch);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G2_Run_spawns_the_track_and_the_ball_follows_it()
	{
		StartRun();
		Assert.True(Ball.enabled && Ball.Visual.activeSelf && Ball.Animator.enabled);
		// A ball set to rotate its visual rolls it as it runs.
		Ball.IsRotateVisual = true;
		Assert.True(Game.levelManager.enabled && _InputManager.Instance.IsInputEnabled);
		Assert.DoesNotContain("TapToStart", Host.ActiveTexts());
		// The start position is kept so the camera can be shown to follow the ball.
		Vector3 cameraStart = Camera.main.transform.position;
		HashSet<string> kinds = new HashSet<string>();

		// The condition collects each platform type under PlatformsParent on every frame. It is
		// true only once the ball is inactive, so the Assert.False means the ball lives through
		// all 20 s.
		Assert.False(Play(() =>
		{
			foreach (Transform platform in TestWorld.Get<Transform>(Game, "PlatformsParent"))
			{
				kinds.Add(platform.GetComponent<Platform>().GetType().Name);
			}
			return !Ball.gameObject.activeSelf;
		}, 20f));

		// Play's matching taps lose no life.
		Assert.Equal(2, Game.PlayerLives);
		Assert.True(Ball.PathPosition > 30);
		// Sorted by name, the four platform types seen must be exactly these.
		Assert.Equal(new[] { "ColoredPlatform", "Platform", "PowerUpDownPlatform", "RainbowPlatform" }, kinds.OrderBy(k => k));
		// By now the first turn point is gone from TurnPointParent.
		Assert.DoesNotContain(Game.TurnPointParent.Cast<Transform>(), point => point.name == "TurnPoint_1");
		// Platforms already passed sit under PlatformsTrashParent.
		Assert.True(TestWorld.Get<Transform>(Game, "PlatformsTrashParent").childCount > 0);
		Assert.True(Vector3.Distance(Camera.main.transform.position, cameraStart) > 10f);
		// With IsRotateVisual set, the visual has turned away from its start rotation.
		Assert.NotEqual(Quaternion.identity, Ball.Visual.transform.localRotation);
		// The ball keeps contact with the track: PlayerBall warns when it passes two platforms or more untouched.
		Assert.DoesNotContain("Ball missed", Log);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G3_Rotate_cube_scores_and_changes_colour()
	{
		StartRun();
		Platform cube = PlayToNextColourCube();
		BaseColor shown = cube.CurrentColor;
		// One tap must already change the cube's colour.
		Tap();
		Assert.NotEqual(shown, cube.CurrentColor);
		Assert.True(Play(() => Passed(cube)));
		// The floating number above a scored cube shows its 5 points.
		Assert.Equal("5", cube.FloatingNumber.GetComponent<TextMesh>().text);
		// The next colour cube is read before the scored cube is destroyed.
		Platform next = cube.GetNextColoredPlatform();
		Host.Run(1f);

		Assert.Equal(5, TestWorld.Storage.Score);
		Assert.Equal("5", Hud.TextScore.text);
		// Unity's overloaded == makes a destroyed cube compare equal to null.
		Assert.True(cube == null);
		// The ball takes the colour the next cube would show one step on. WrapAngle360 keeps the
		// angle in range: with Rotation 270 and a RotationStep of 90, 360 wraps to 0.
		Assert.Equal(next.DetectColorByRotation(NGUIMath.WrapAngle360(next.Rotation + next.RotationStep)), Ball.Color);

		// The next cube left as it is shows another colour: the ball dies there.
		Assert.True(Wait(() => !Ball.gameObject.activeSelf));
		// Dying there costs one life, leaving 1.
		Assert.Equal(1, Game.PlayerLives);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G4_Gems_add_diamonds_times_the_score_factor_and_HUD_shows_them()
	{
		StartRun();
		Assert.True(Play(() => TestWorld.Storage.Diamonds > 0));
		int first = TestWorld.Storage.Diamonds;
		Host.Run(0.5f);

		// The first pickup adds 1 or 3 diamonds.
		Assert.Contains(first, new[] { 1, 3 });
		// The HUD shows the gain with a plus sign and the new total.
		Assert.Equal("+" + first, Hud.TextDiamondsReducer.text);
		Assert.Equal(first.ToString(), Hud.TextDiamonds.text);

		// Gems taken while the double gem power-up is on count twice.
		Assert.True(Play(() => ScoreManager.Instance.MultiplicationScoreFactor == 2));
		// Within 4 s of the double-gem factor turning on, another gem must be taken.
		Assert.True(Play(() => TestWorld.Storage.Diamonds > first, 4f));
		int gained = TestWorld.Storage.Diamonds - first;
		Host.Run(0.5f);

		// The doubled gains of 1 and 3 give 2 or 6.
		Assert.Contains(gained, new[] { 2, 6 });
		Assert.Equal("+" + gained, Hud.TextDiamondsReducer.text);
		Assert.Equal((first + gained).ToString(), Hud.TextDiamonds.text);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G5_Power_up_side_speeds_the_ball_for_its_duration()
	{
		StartRun();
		float speed = Ball.Speed;
		Assert.True(Play(() => NextCube != null && NextCube.IsPowerUpCube));
		Platform cube = NextCube;
		// Side 180 is the wanted side here; passing the cube on it doubles the ball's speed.
		Assert.True(Play(() => Passed(cube), 30f, 180));

		// The last argument compares to 3 decimal places.
		Assert.Equal(2f * speed, Ball.Speed, 3);
		Play(() => false, 3.5f);
		Assert.Equal(2f * speed, Ball.Speed, 3);
		// Still doubled after 3.5 s and back to the base within the next second, so the boost
		// lasts between 3.5 and 4.5 s.
		Assert.True(Play(() => Ball.Speed == speed, 1f));
		Assert.Equal(2, Game.PlayerLives);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G6_Tutorial_pauses_the_run_until_tapped_through_and_is_saved_as_seen()
	{
		StartRun(false);
		// One view closes it for good, so the job is reached in one run.
		Game.AutoCloseTutorialAfterViews = 1;
		// With both tutorials unseen, the first tutorial opens on its own; the power-up cube is
		// checked next.
		Assert.True(Wait(() => Tutorial.IsShown));
		Platform cube = NextCube;
		Vector3 stop = Ball.transform.position;
		Host.Run(2f);

		Assert.True(cube.IsPowerUpCube);
		Assert.Contains(Tutorial.Title.text, Host.ActiveTexts());
		Assert.Contains("for 4 seconds", Tutorial.Text.text);
		// Two seconds with the tutorial shown must leave the ball where it stopped.
		Assert.Equal(stop, Ball.transform.position);
		// Each of the first three taps turns to a new page, and the fourth closes the tutorial.
		for (int tap = 0; tap < 3; tap++)
		{
			string title = Tutorial.Title.text;
			Tap();
			Host.Run(1f);
			Assert.NotEqual(title, Tutorial.Title.text);
		}
		Assert.True(Tutorial.IsShown);
		Tap();
		Host.Run(2f);

		Assert.False(Tutorial.IsShown);
		Assert.NotEqual(stop, Ball.transform.position);
		Assert.True(TestWorld.Storage.IsPowerUpCubeTutorialActivated);
		// The colour cube tutorial is still unseen, so the whole tutorial is not finished.
		Assert.False(TestWorld.Storage.IsTutorialFinished);
		Host.Pause(true);
		// Pausing writes the save, and the flag must be read back from the file.
		Assert.True(new ES3File("SavedGame.es3").Load("GameData", new StorageData()).IsPowerUpCubeTutorialActivated);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G7_Revive_with_reward_video_continues_the_run()
	{
		StartRun();
		// A track spawned on with this seed has a colour cube right after a turn where the ball dies still
		// touching the platform before the turn, and reappears touching it again.
		UnityEngine.Random.InitState(31);
		// Play's taps leave the ball's colour alone, so this runs on until the wanted cube is
		// next.
		Assert.True(Play(() => NextCube != null && NextCube.IsColored && NextCube.PrevPlatform.IsTurnPlatform));
		Platform cube = NextCube;
		// Maps the cube's colour value to the next one, wrapping: 2 gives 3 and 4 gives 1. The
		// ball then arrives on another colour.
		Ball.Color = (BaseColor)((int)cube.CurrentColor % 4 + 1);
		Assert.True(Wait(() => Host.ActiveTexts().Contains("CONTINUE?"), 10f));
		Screen_Continue2 screen = UnityEngine.Object.FindObjectOfType<Screen_Continue2>();
		// The bar width when the screen opens is kept so its shrinking can be measured.
		float bar = screen.ProgressBar.rectTransform.sizeDelta.x;
		Host.Run(1f);

		Assert.False(Ball.gameObject.activeSelf);
		// The dead ball's path index stays on the cube it died at.
		Assert.Equal(cube.PathIdx, Ball.PathPosition);
		Assert.Equal(1, Game.PlayerLives);
		Assert.True(screen.ProgressBar.rectTransform.sizeDelta.x < bar);
		Assert.True(Host.Click("ContinueWithVideo"));
		Host.Run(0.5f);

		Assert.DoesNotContain("CONTINUE?", Host.ActiveTexts());
		Assert.True(Ball.gameObject.activeSelf && Ball.enabled);
		// The video revive counts as one continue.
		Assert.Equal(1, Managers.Instance.Global.Game.CurrContinuesAmount);
		// The run goes on past the cube it died at.
		Assert.True(Play(() => Ball.PathPosition > cube.PathIdx + 2, 5f));
		Assert.Equal(1, Game.PlayerLives);
		Assert.DoesNotContain("GAME OVER", Host.ActiveTexts());

		// With another life, the next death opens the screen again with its bar full.
		Game.PlayerLives = 2;
		// The ball dies at this cube with one life still left, which opens the continue screen
		// again.
		Platform second = PlayToNextColourCube();
		Ball.Color = (BaseColor)((int)second.CurrentColor % 4 + 1);
		Assert.True(Wait(() => Host.ActiveTexts().Contains("CONTINUE?"), 10f));
		// The reopened screen must start its bar at the full width recorded before.
		Assert.Equal(bar, screen.ProgressBar.rectTransform.sizeDelta.x);
		Host.Run(1f);
		Assert.True(Host.Click("ContinueWithVideo"));
		Host.Run(0.5f);
		Assert.True(Ball.gameObject.activeSelf && Ball.enabled);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void G8_Last_death_shows_game_over_with_score_and_high_score()
	{
		StartRun();
		Platform cube = PlayToNextColourCube();
		// Passing one cube scores 5.
		Assert.True(Play(() => Passed(cube)));
		CloseIntoGameOver();
		// Past the continue bar's run: its end adds no second game over.
		Host.Run(6f);

		// One game over gives one attempt.
		Assert.Equal(1, TestWorld.Storage.Attempts);
		// Exactly one game-over line is logged.
		Assert.Single(Log.Split('\n'), line => line.Contains("Game:GameOver"));
		Assert.Equal(5f, TestWorld.Storage.HighScore);
		Screen_GameOver screen = UnityEngine.Object.FindObjectOfType<Screen_GameOver>();
		Assert.Equal("5", screen.ScoreText.text);
		Assert.Equal("5", screen.HighScoreText.text);
		// The progression fail event carries the run's score of 5.
		Assert.Contains("progression event Fail 5", Log);
		Assert.DoesNotContain("Exception:", Log);
	}
	#endregion

	#region Rules
	[Fact]
	public void Tutorial_rules_lock_rotation_close_on_the_ball_colour_and_end_after_the_views()
	{
		StartRun(false);
		Platform powerUpCube = NextCube;
		int side = powerUpCube.CurrentSide.Rotation;
		// A cube whose tutorial has not opened yet does not turn.
		Tap();
		Host.Run(0.5f);
		Assert.Equal(side, powerUpCube.CurrentSide.Rotation);

		// Only the colour cube tutorial can open now; two views are needed before it closes for
		// good.
		TestWorld.Storage.IsPowerUpCubeTutorialActivated = true;
		Game.AutoCloseTutorialAfterViews = 2;
		// Gives the ball the first active colour cube's colour.
		Platform cube = TestWorld.Get<Queue<Platform>>(Game, "ActivePlatforms").First(platform => platform.IsColored);
		Ball.Color = cube.CurrentColor;
		for (int view = 1; view <= 2; view++)
		{
			// Just after a contact, the ball is put on the platform before the cube, which already shows its colour.
			int path = Ball.PathPosition;
			Assert.True(Wait(() => Ball.PathPosition != path));
			// Signals a rollover of the platform before the cube, which opens the colour cube
			// tutorial there.
			SignalProvider.OnPlatformRollover.Dispatch(cube.PrevPlatform);
			Host.Run(2f);
			Assert.Same(cube, NextCube);
			Assert.Equal("COLOR CUBE", Tutorial.Title.text);
			Assert.True(Tutorial.IsShown);
			// The ball stands still while the tutorial shows.
			Assert.Equal(0f, Ball.Speed);
			for (int tap = 0; tap < 3; tap++)
			{
				Tap();
				Host.Run(0.7f);
				Assert.True(Tutorial.IsShown);
			}
			Tap();
			Host.Run(2f);
			Assert.False(Tutorial.IsShown);
			Assert.True(Ball.Speed > 0f);
			// Both flags turn true only after the second view, as set by
			// AutoCloseTutorialAfterViews.
			Assert.Equal(view == 2, TestWorld.Storage.IsColorCubeTutorialActivated);
			Assert.Equal(view == 2, TestWorld.Storage.IsTutorialFinished);
		}
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void Next_rotatable_cube_is_the_first_unlocked_one_after_the_last_contacted_platform()
	{
		StartRun();
		// The rotatable cubes in queue order; the first two are compared with NextCube.
		List<Platform> cubes = TestWorld.Get<Queue<Platform>>(Game, "ActivePlatforms").Where(platform => platform.IsRotatable).ToList();

		Assert.Same(cubes[0], NextCube);
		// A locked cube is skipped, so the next one takes its place.
		cubes[0].IsRotatableLocked = true;
		Assert.Same(cubes[1], NextCube);
		cubes[0].IsRotatableLocked = false;
		Assert.True(Wait(() => Passed(cubes[0])));
		Assert.Same(cubes[1], NextCube);
		int passedSide = cubes[0].Rotation, nextSide = cubes[1].Rotation;
		// After cube 0 is passed, a tap must turn cube 1 and leave the passed cube as it is.
		Tap();
		Host.Run(0.3f);
		Assert.Equal(passedSide, cubes[0].Rotation);
		Assert.NotEqual(nextSide, cubes[1].Rotation);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Another_colour_on_a_cube_kills_the_ball_unless_protected(bool i_Protected)
	{
		StartRun();
		Platform cube = PlayToNextColourCube();
		Ball.Color = (BaseColor)((int)cube.CurrentColor % 4 + 1);
		Ball.IsPowerUpProtection = i_Protected;
		Assert.True(Wait(() => Passed(cube)));
		Host.Run(1f);

		// A cube passed on another colour scores nothing, with or without protection.
		Assert.Equal(0, TestWorld.Storage.Score);
		// Unlike a scored cube, this cube is not destroyed.
		Assert.True(cube != null);
		Assert.Equal(i_Protected, Ball.gameObject.activeSelf);
		Assert.Equal(i_Protected ? 2 : 1, Game.PlayerLives);
		// The static first-attempt failure counter grows only on an unprotected death.
		Assert.Equal(i_Protected ? 0 : 1, _GameManager.s_FirstAttemptFailedCounter);
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void Continue_bar_running_out_ends_the_game()
	{
		StartRun();
		// No taps, so the ball dies and the continue screen opens.
		Assert.True(Wait(() => Host.ActiveTexts().Contains("CONTINUE?")));
		Host.Run(4.5f);
		// After 4.5 s the screen is still up, and within 1.5 s more it must give way to game over.
		Assert.Contains("CONTINUE?", Host.ActiveTexts());
		Assert.True(Wait(() => Host.ActiveTexts().Contains("GAME OVER"), 1.5f));

		Assert.DoesNotContain("CONTINUE?", Host.ActiveTexts());
		Assert.False(Ball.gameObject.activeSelf);
		Assert.Equal(1, TestWorld.Storage.Attempts);
	}

	[Fact]
	public void Continue_chosen_while_the_screen_opens_is_not_ended_by_its_bar()
	{
		StartRun();
		Assert.True(Wait(() => Host.ActiveTexts().Contains("CONTINUE?")));
		// Continue is clicked at once as the screen opens; the next 6 s outlast the bar's run, and
		// no game over may follow.
		Assert.True(Host.Click("ContinueWithVideo"));
		Play(() => false, 6f);

		Assert.DoesNotContain("GAME OVER", Host.ActiveTexts());
		Assert.Equal(0, TestWorld.Storage.Attempts);
	}

	[Fact]
	public void Failing_the_first_cube_three_times_shows_the_tutorials_again()
	{
		StartRun();
		// Two runs, each losing both lives through Miss: one death, a video revive, a second
		// death. Each run is restarted from game over.
		for (int run = 0; run < 2; run++)
		{
			// Both lives are lost before any cube is passed.
			Assert.True(Miss(() => Host.ActiveTexts().Contains("CONTINUE?")));
			Assert.True(Host.Click("ContinueWithVideo"));
			Assert.True(Miss(() => Host.ActiveTexts().Contains("GAME OVER")));
			Assert.True(TestWorld.Storage.IsColorCubeTutorialActivated);
			Assert.True(Host.Click("Restart"));
			Host.Run(0.5f);
			Assert.True(Host.Click("TapToStart"));
		}

		// After these runs both tutorial flags are cleared, and the failure counter is back to 0.
		Assert.False(TestWorld.Storage.IsColorCubeTutorialActivated);
		Assert.False(TestWorld.Storage.IsPowerUpCubeTutorialActivated);
		Assert.Equal(0, _GameManager.s_FirstAttemptFailedCounter);
	}

	[Theory]
	[InlineData(90)]
	[InlineData(270)]
	public void Power_up_ends_after_its_duration(int i_Side)
	{
		StartRun();
		// Side 90 is active while the score factor is 2; side 270 is active while the ball is
		// protected.
		Func<bool> active = () => i_Side == 90 ? ScoreManager.Instance.MultiplicationScoreFactor == 2 : Ball.IsPowerUpProtection;
		Assert.True(Play(() => NextCube != null && NextCube.IsPowerUpCube));
		Platform cube = NextCube;
		Assert.True(Play(() => Passed(cube), 30f, i_Side));

		// Later power-up cubes are turned to the other side, so they do not restart this one.
		int other = 360 - i_Side;
		// other is 360 - i_Side: 90 gives 270 and 270 gives 90, the other power-up.
		Assert.True(active());
		// The power-up is still active 0.2 s before its duration ends, and it must end within the
		// next 0.4 s.
		Play(() => false, Ball.PowerUps[0].powerUp.GetComponent<PowerUp>().PowerUpDuration - 0.2f, other);
		Assert.True(active());
		Assert.True(Play(() => !active(), 0.4f, other));
		Assert.Equal(2, Game.PlayerLives);
	}

	[Fact]
	public void Power_up_speed_is_ended_by_no_other_timer_nor_under_the_tutorial()
	{
		StartRun();
		float speed = Ball.Speed;
		// The second boost starts 1 s after the first.
		Ball.PowerUps[0].powerUp.GetComponent<PowerUp_SpeedBoost>().SpeedChange();
		Host.Run(1f);
		Ball.PowerUps[1].powerUp.GetComponent<PowerUp_SpeedBoost>().SpeedChange();
		Host.Run(3.5f);
		// When the first boost's time is up, the speed is half the base, so the second change is
		// not undone by the first's timer.
		Assert.Equal(0.5f * speed, Ball.Speed, 3);

		StartRun(false);
		// Under an open tutorial, even a boosted ball must stay where it stopped for 4 s.
		Ball.PowerUps[0].powerUp.GetComponent<PowerUp_SpeedBoost>().SpeedChange();
		Assert.True(Wait(() => Tutorial.IsShown, 4f));
		Vector3 stop = Ball.transform.position;
		Host.Run(4f);
		Assert.Equal(stop, Ball.transform.position);
	}

	[Theory]
	[InlineData(180)]
	[InlineData(90)]
	public void Power_up_ends_on_revive(int i_Side)
	{
		StartRun();
		float speed = Ball.Speed;
		// Side 90 is active while the score factor is 2; side 180 is active while the speed
		// differs from the base.
		Func<bool> active = () => i_Side == 90 ? ScoreManager.Instance.MultiplicationScoreFactor == 2 : Ball.Speed != speed;
		Assert.True(Play(() => NextCube != null && NextCube.IsPowerUpCube));
		Platform cube = NextCube;
		Assert.True(Play(() => Passed(cube), 30f, i_Side));
		PlayToNextColourCube();
		// Wait's untapped run must bring the ball to its death.
		Assert.True(Wait(() => !Ball.gameObject.activeSelf));

		// Still active just after death, and ended by the time the continue screen shows.
		Assert.True(active());
		Assert.True(Wait(() => Host.ActiveTexts().Contains("CONTINUE?"), 1f));
		Assert.False(active());
		Assert.DoesNotContain("Exception:", Log);
	}

	[Fact]
	public void Score_restarts_each_run_while_high_score_and_attempts_carry_on()
	{
		StartRun();
		Platform cube = PlayToNextColourCube();
		Assert.True(Play(() => Passed(cube)));
		CloseIntoGameOver();
		// The first run's 5 points become the high score.
		Assert.Equal(5f, TestWorld.Storage.HighScore);

		Assert.True(Host.Click("Restart"));
		Host.Run(0.5f);
		Assert.Equal(0, TestWorld.Storage.Score);
		// After Restart the score is 0, and the welcome screen shows the kept best score.
		Assert.Contains("BEST SCORE 5", Host.ActiveTexts());
		Assert.True(Host.Click("TapToStart"));
		// The second run is closed into game over without passing a cube.
		CloseIntoGameOver();
		Host.Run(0.5f);

		Screen_GameOver screen = UnityEngine.Object.FindObjectOfType<Screen_GameOver>();
		Assert.Equal("0", screen.ScoreText.text);
		Assert.Equal("5", screen.HighScoreText.text);
		Assert.Equal(5f, TestWorld.Storage.HighScore);
		// Attempts, in storage and in the session, count both runs.
		Assert.Equal(2, TestWorld.Storage.Attempts);
		Assert.Equal(2, ScoreManager.Instance.SessionAttempts);
	}
	#endregion
}
