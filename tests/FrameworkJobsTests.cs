/*
 * Drives framework components through short scripted scenes with xUnit and checks what they record
 * or show. Each test builds a fresh world via TestWorld, adds components through Add so their
 * fields are set before they wake, then advances time with Host.Step or Host.Run and compares
 * results. Most life-cycle checks go through Probe, which appends "name:event" strings to one
 * static list, so World and Gestures clear it before the events under test. The Jobs region covers
 * the framework's jobs F1 to F7 and its extra components, and the Rules region pins down ordering,
 * input timing and variable reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ColorTwist;
using LorvaTor;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs F1-F7 of the framework and the rules they rest on, on objects set up as a scene would.</summary>
public class FrameworkJobsTests
{
	#region Scene pieces
	/// <summary>An attacher that notes the life-cycle events it gets as "name:event".</summary>
	public class Probe : LifeCycleAttacher, IInitializationEvents, ICoreLoopEvents, IMouseInputEvents, IKeyboardInputEvents, IGameLoopEvents
	{
		/// <summary>
		/// Static and shared by every probe and every test, so it keeps entries across tests until
		/// World or a test clears it.
		/// </summary>
		public static readonly List<string> Got = new List<string>();
		/// <summary>
		/// Default order for every probe; the ordering test expects a probe left at -250 to get
		/// Init before probes set to -5 or 10.
		/// </summary>
		public int Order = -250;
		protected override int GetExecutionOrder() => Order;
		/// <summary>
		/// Prefixing the GameObject name lets one list show which probe got which event.
		/// </summary>
		private void Note(string i_Event) => Got.Add(name + ":" + i_Event);
		public void OnInit_AppLaunch() => Note("AppLaunch");
		public void OnInit_Init() => Note("Init");
		public void OnCoreLoop_Awake() => Note("Awake");
		public void OnCoreLoop_Start() { }
		public void OnCoreLoop_End() { }
		public void OnCoreLoop_Update() { }
		public void OnCoreLoop_FixedUpdate() { }
		/// <summary>
		/// Down, Up and Click record the object's name so tests can check the gesture hit the
		/// expected object.
		/// </summary>
		public void OnMouse_Down(GameObject i_Object) => Note("Down " + i_Object.name);
		public void OnMouse_Hold(GameObject i_Object) => Note("Hold");
		public void OnMouse_Up(GameObject i_Object) => Note("Up " + i_Object.name);
		public void OnMouse_Click(GameObject i_Object) => Note("Click " + i_Object.name);
		public void OnMouse_DoubleClick(GameObject i_Object) => Note("DoubleClick");
		public void OnMouse_Press(GameObject i_Object) => Note("Press");
		/// <summary>
		/// Only the x part of the delta is recorded, so drag tests compare horizontal movement
		/// alone, such as "Drag 100" or "Drag 0.7".
		/// </summary>
		public void OnMouse_Drag(GameObject i_Object, Vector2 i_Delta) => Note("Drag " + i_Delta.x);
		public void OnKeyboard_KeyDown(KeyCode i_Key) => Note("KeyDown " + i_Key);
		public void OnKeyboard_KeyHold(KeyCode i_Key) => Note("KeyHold " + i_Key);
		public void OnKeyboard_KeyUp(KeyCode i_Key) => Note("KeyUp " + i_Key);
		public void OnGame_ModeSelection(eGameMode i_Mode) { }
		public void OnGame_Start() { }
		public void OnGame_Reset() { }
		public void OnGame_Pause() => Note("Pause");
		public void OnGame_UnPause() { }
		public void OnGame_Continue() { }
		public void OnGame_OnGamePreOver() { }
		public void OnGame_OnGameOver() { }
	}

	/// <summary>A game's clickable object: its collider takes the taps.</summary>
	public class Tappable : InputBehaviour { }

	/// <summary>A fresh world with the managers object (LifeCycleManager, Managers and the given managers).</summary>
	private static GameObject World(params Type[] i_Managers)
	{
		// Probe.Got is static, so it is cleared here as well as the world being reset.
		TestWorld.Fresh();
		Probe.Got.Clear();
		// LifeCycleManager and Managers are always added first, then any managers the test names,
		// all on one object called "Managers".
		return new GameObject("Managers", new[] { typeof(LifeCycleManager), typeof(Managers) }.Concat(i_Managers).ToArray());
	}

	/// <summary>A component on a new object, set up before it wakes.</summary>
	private static T Add<T>(string i_Name, Action<T> i_Setup = null, Transform i_Parent = null) where T : Component
	{
		GameObject go = new GameObject(i_Name);
		// The object is inactive while the component is added, so Unity defers Awake and OnEnable
		// until SetActive(true) below, after i_Setup has filled in its fields.
		go.SetActive(false);
		// SetParent with null leaves the object at the root; false keeps its local values rather
		// than world values.
		go.transform.SetParent(i_Parent, false);
		T component = go.AddComponent<T>();
		i_Setup?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>
	/// Creates a ScriptableObject asset and then runs i_Setup. Unlike Add, setup runs after
	/// creation, so any enable-time logic has already run; values set here stay in place.
	/// </summary>
	private static T Asset<T>(Action<T> i_Setup = null) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		i_Setup?.Invoke(asset);
		return asset;
	}

	/// <summary>InputManager and a probe "p" after the first frame, with nothing noted yet.</summary>
	private static InputManager Gestures(Action<InputManager> i_Setup = null)
	{
		// The world and InputManager come first so the probe added next joins a running manager.
		InputManager input = World(typeof(InputManager)).GetComponent<InputManager>();
		i_Setup?.Invoke(input);
		Add<Probe>("p");
		// One frame lets the life-cycle start-up events reach the probe; clearing afterwards
		// leaves only the gesture events the test sends.
		Host.Step();
		Probe.Got.Clear();
		return input;
	}

	/// <summary>
	/// Counts exact matches, so "p:Click cube" does not count "p:DoubleClick".
	/// </summary>
	private static int Count(string i_Event) => Probe.Got.Count(e => e == i_Event);
	#endregion

	#region Jobs
	[Fact]
	public void F1_Input_gestures_reach_the_listeners()
	{
		InputManager input = Gestures();
		// Tagged "MainCamera" so the tap below has a camera to cast from; the cube at z 10 has a
		// BoxCollider so a ray through the tapped point can hit it.
		Add<Camera>("Main Camera").tag = "MainCamera";
		Tappable cube = Add<Tappable>("cube", i_Setup: t => t.gameObject.AddComponent<BoxCollider>());
		cube.transform.position = new Vector3(0f, 0f, 10f);

		Host.Tap(540f, 960f);
		// Half a second passes the double-click window, so Click is expected after Up rather than
		// during the tap.
		Host.Run(0.5f);
		// Keyboard events are called straight on the manager rather than simulated, and each one
		// is expected to reach the probe with its key.
		input.OnKeyboard_KeyDown(KeyCode.Space);
		input.OnKeyboard_KeyHold(KeyCode.Space);
		input.OnKeyboard_KeyUp(KeyCode.Space);

		Assert.Equal(new[] { "p:Down cube", "p:Hold", "p:Up cube", "p:Click cube", "p:KeyDown Space", "p:KeyHold Space", "p:KeyUp Space" }, Probe.Got);
	}

	[Fact]
	public void F2_Variables_hold_values_notify_and_back_references()
	{
		TestWorld.Fresh();
		FloatVariable speed = Asset<FloatVariable>();
		List<float> seen = new List<float>();
		// Each SetValue or AddValue that changes speed should append the new value here, so seen
		// ends as 2 then 2.5.
		speed.OnValueChanged += seen.Add;
		IntVariable lives = Asset<IntVariable>(v => v.SetValue(2));
		BoolVariable muted = Asset<BoolVariable>();
		StringVariable rank = Asset<StringVariable>();
		// A constant reference reads its own value, 4; the shared one below has UseConstant false
		// and reads speed instead, so it follows speed to 2.5.
		FloatReference constant = new FloatReference(4f);
		FloatReference shared = new FloatReference { UseConstant = false, Variable = speed };

		speed.SetValue(2f);
		speed.AddValue(0.5f);
		// lives starts at 2 and gets its own value added through the IntVariable overload, so the
		// expected total is 2 + 2 = 4.
		int total = lives.AddValue(lives);
		muted.SetValue(true);
		rank.SetValue("gold");

		Assert.Equal(new[] { 2f, 2.5f }, seen);
		Assert.Equal(4, total);
		Assert.True(muted.Value);
		Assert.Equal("gold", rank.Value);
		Assert.Equal(4f, (float)constant);
		Assert.Equal(2.5f, (float)shared);
	}

	[Fact]
	public void F3_Game_event_reaches_enabled_listeners_and_its_callback()
	{
		TestWorld.Fresh();
		GameEvent died = Asset<GameEvent>();
		List<string> heard = new List<string>();
		// Each listener is wired to died before it wakes and records its own name when its
		// response fires.
		GameEventListener Listener(string i_Name) => Add<GameEventListener>(i_Name, l =>
		{
			l.Event = died;
			l.Response = new UnityEvent();
			l.Response.AddListener(() => heard.Add(i_Name));
		});
		Listener("a");
		// Listener b is disabled right after being added, so raising the event should record only
		// "a".
		Listener("b").enabled = false;
		died.Callback += () => heard.Add("callback");
		// The raiser's OnEnable event fires once while Add enables it, which is why "enabled"
		// comes first in the expected list.
		UnityEventRaiser raiser = Add<UnityEventRaiser>("raiser", r =>
		{
			r.OnEnableEvent = new UnityEvent();
			r.OnEnableEvent.AddListener(() => heard.Add("enabled"));
		});

		died.Raise();
		raiser.enabled = false;
		// Disabling and enabling again should fire the enable event a second time, giving the last
		// "enabled".
		raiser.enabled = true;

		Assert.Equal(new[] { "enabled", "a", "callback", "enabled" }, heard);
	}

	[Fact]
	public void F4_Text_and_UI_setters_follow_their_variables()
	{
		TestWorld.Fresh();
		IntVariable score = Asset<IntVariable>(v => v.SetValue(3));
		StringVariable rank = Asset<StringVariable>(v => v.SetValue("bronze"));
		FloatVariable hp = Asset<FloatVariable>(v => v.SetValue(25f));
		GameObject ui = new GameObject("UI");
		Text Label(string i_Name) => Add<Text>(i_Name, i_Parent: ui.transform);
		TextReplacerInt scoreText = Add<TextReplacerInt>("ScoreText", t => { t.Text = Label("Score"); t.Variable = score; });
		TextReplacerString rankText = Add<TextReplacerString>("RankText", t => { t.Text = Label("Rank"); t.Variable = rank; t.AlwaysUpdate = true; });
		Image bar = Add<Image>("Bar");
		// Fill range is 0 to 100 with hp at 25, so the expected fillAmount is (25 - 0) / (100 - 0)
		// = 0.25.
		Add<ImageFillSetter>("Fill", f => { f.Image = bar; f.Min = new FloatReference(0f); f.Max = new FloatReference(100f); f.Variable = new FloatReference { UseConstant = false, Variable = hp }; });
		Slider slider = Add<Slider>("Slider", s => s.maxValue = 100f);
		Add<SliderSetter>("SliderSetter", s => { s.Slider = slider; s.Variable = hp; });
		Animator animator = Add<Animator>("Animator");
		Add<AnimatorParameterSetter>("AnimatorSetter", a =>
		{
			a.Animator = animator;
			a.Variable = hp;
			a.ParameterName = "Health";
			// Writes the hash of "Health" into the setter's parameterHash field through
			// TestWorld.Set; the last animator assertion reads the float under that same hash.
			TestWorld.Set(a, "parameterHash", Animator.StringToHash("Health"));
		});

		// The score text should show "3" as soon as the replacer wakes, before any frame runs.
		Assert.Equal("3", scoreText.Text.text);
		score.SetValue(7);
		rank.SetValue("gold");
		Host.Step();

		Assert.Equal(new[] { "7", "gold" }, Host.ActiveTexts());
		Assert.Equal(0.25f, bar.fillAmount);
		Assert.Equal(25f, slider.value);
		Assert.Equal(25f, animator.GetFloat(Animator.StringToHash("Health")));
		// With both replacers disabled, changing score to 8 should leave the text at "7".
		rankText.enabled = scoreText.enabled = false;
		score.SetValue(8);
		Assert.Equal("7", scoreText.Text.text);

		// One whose variable is not assigned yet leaves its text alone.
		Add<TextReplacerInt>("Unassigned", t => t.Text = Label("Unassigned"));
		// A replacer with a Text but no variable should not log an exception on waking.
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}

	[Fact]
	public void Audio_setters_map_their_variables_through_curve_and_decibels_and_the_trigger_plays_only_below_its_threshold()
	{
		TestWorld.Fresh();
		AudioMixer mixer = new AudioMixer();
		FloatVariable distance = Asset<FloatVariable>(v => v.SetValue(150f));
		FloatVariable volume = Asset<FloatVariable>(v => v.SetValue(0.1f));
		// Min 100 and Max 200 with distance 150 give the midpoint 0.5; the curve goes from 0 at 0
		// to 10 at 1, so the expected pitch is 5.
		Add<AudioParameterSetter>("Siren", s =>
		{
			s.Mixer = mixer;
			s.Variable = distance;
			s.ParameterName = "Pitch";
			s.Min = new FloatReference(100f);
			s.Max = new FloatReference(200f);
			s.Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 10f));
		});
		// Volume 0.1 is expected as -20 dB on "Music", which equals 20 × log10(0.1).
		Add<AudioVolumeSetter>("Volume", s => { s.Mixer = mixer; s.Variable = volume; s.ParameterName = "Music"; });
		AudioSource alarm = Add<AudioSource>("Alarm", a => a.clip = AudioClip.Create("alarm", 44100, 1, 44100, false));
		// The alarm should start while volume 0.1 is below the 0.5 threshold; raising volume to
		// exactly 0.5 below is expected to stop it.
		Add<VariableAudioTrigger>("LowHealth", t => { t.AudioSource = alarm; t.Variable = volume; t.LowThreshold = new FloatReference(0.5f); });

		Host.Step();
		mixer.GetFloat("Pitch", out float pitch);
		mixer.GetFloat("Music", out float music);
		bool playingWhenLow = alarm.isPlaying;
		// Volume 0 is expected as -80 dB rather than a log of zero, and distance 500 lies past
		// Max, where the pitch is expected to stay at the curve's end value of 10.
		volume.SetValue(0f);
		distance.SetValue(500f);
		Host.Step();
		mixer.GetFloat("Music", out float silent);
		mixer.GetFloat("Pitch", out float held);
		volume.SetValue(0.5f);
		Host.Step();

		Assert.Equal(5f, pitch, 3);
		Assert.Equal(-20f, music, 3);
		Assert.Equal(-80f, silent);
		Assert.Equal(10f, held, 3);
		Assert.True(playingWhenLow);
		Assert.False(alarm.isPlaying);
	}

	[Fact]
	public void Health_loses_a_dealer_hit_once_mover_moves_at_its_rate_and_localized_string_follows_the_language()
	{
		TestWorld.Fresh();
		FloatVariable hp = Asset<FloatVariable>(v => v.SetValue(3f));
		FloatVariable rate = Asset<FloatVariable>(v => v.SetValue(6f));
		// ResetHP with StartingHP 10 replaces hp's initial 3, so one hit of 4 leaves the expected
		// 6.
		Add<SimpleUnitHealth>("Unit", u =>
		{
			u.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			u.HP = hp;
			u.ResetHP = true;
			u.StartingHP = new FloatReference(10f);
		});
		// The spike starts 3 units right of the unit, moving left at 10 units a second, so within
		// half a second it reaches the trigger collider; 6 means it dealt damage once.
		Add<Rigidbody>("Spike", r =>
		{
			r.gameObject.AddComponent<BoxCollider>();
			r.gameObject.AddComponent<DamageDealer>().DamageAmount = new FloatReference(4f);
			r.transform.position = new Vector3(3f, 0f, 0f);
			r.velocity = new Vector3(-10f, 0f, 0f);
		});
		// The mover reads its speed from rate, 6; one step with D held is expected to move it 0.1
		// along x.
		KeyboardMover mover = Add<KeyboardMover>("Mover", m => m.MoveRate = rate);
		CurrentLanguage language = Asset<CurrentLanguage>();
		LocalizedString hello = Asset<LocalizedString>(s => { s.English = "Hello"; s.German = "Hallo"; s.CurrentLanguage = language; });

		Host.Run(0.5f);
		Host.PressKey(KeyCode.D);
		Host.Step();
		// The English value is read before the language changes; reading Value again after setting
		// German should give "Hallo".
		string english = hello.Value;
		language.Current = Language.German;

		Assert.Equal(6f, hp.Value);
		Assert.Equal(0.1f, mover.transform.position.x, 4);
		Assert.Equal("Hello", english);
		Assert.Equal("Hallo", hello.Value);
	}

	[Fact]
	public void F5_Screens_open_close_and_message_box_queues()
	{
		// Uses the main scene's screens and message box rather than objects built here.
		TestWorld.MainScene();
		MenuManager menu = Managers.Instance.Global.Menu;
		MessageBox box = menu.MenuScreensRefs.MessageBox;
		Screen_Settings settings = UnityEngine.Object.FindObjectOfType<Screen_Settings>();
		List<string> calls = new List<string>();

		menu.OpenMenuScreen("Screen_Settings");
		Host.Run(0.3f);
		// Read after the open animation has had 0.3 s; the settings screen is expected to be
		// interactable by then.
		bool openInteractable = settings.CanvasGroup.interactable;
		Assert.Contains("SETTINGS", Host.ActiveTexts());
		Host.Click("Close");
		Host.Run(0.3f);
		Assert.DoesNotContain("SETTINGS", Host.ActiveTexts());

		// Only No closes the box, so clicking Yes should run its callback and leave "First?"
		// showing. Size 0.5, position (10, 20) and the disabled modal background apply to this box
		// only.
		box.Open("First?", MessageBox.Builder()
			.SetActiveButtons(eMessageBoxButtons.Yes | eMessageBoxButtons.No)
			.SetClosingButtons(eMessageBoxButtons.No)
			.SetYesButtonCallBack(() => calls.Add("yes"))
			.SetNoButtonCallBack(() => calls.Add("no"))
			.SetOnCloseEndCallback(() => calls.Add("closed"))
			.SetSize(0.5f).SetLocalPosition(10f, 20f).SetBgModalActive(false));
		// Opened while the first box is still up, so "Second" is expected to wait and show only
		// after "First?" closes.
		box.Open("Second");
		Host.Run(0.3f);
		List<string> first = Host.ActiveTexts();
		Vector3 size = box.Screen.localScale;
		Vector3 position = box.Screen.localPosition;
		bool modal = box.Background.enabled;
		Host.Click("Yes Button");
		Host.Run(0.3f);
		Assert.Contains("First?", Host.ActiveTexts());
		Host.Click("No Button");
		// 0.6 s covers the first box closing, which fires "closed", and the queued box opening.
		Host.Run(0.6f);

		Assert.True(openInteractable);
		Assert.Equal(new[] { "First?", "Yes Button", "No Button" }, first.Skip(first.IndexOf("First?")));
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), size);
		Assert.Equal(new Vector3(10f, 20f, 0f), position);
		Assert.False(modal);
		Assert.Equal(new[] { "yes", "no", "closed" }, calls);
		Assert.Equal(new[] { "Second", "Ok Button" }, Host.ActiveTexts().SkipWhile(t => t != "Second"));
		// The second box used default options, so the modal background is expected back on.
		Assert.True(box.Background.enabled);
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}

	[Fact]
	public void FlyByTween_starts_off_screen_on_its_side_rests_at_its_place_and_flies_out()
	{
		TestWorld.Fresh();
		GameObject panel = new GameObject("Panel");
		// Inactive while the tween is added and the position set, so its rest place is (100, 50)
		// when it wakes.
		panel.SetActive(false);
		panel.transform.localPosition = new Vector3(100f, 50f, 0f);
		FlyByTween fly = panel.AddComponent<FlyByTween>();

		panel.SetActive(true);
		float start = panel.transform.localPosition.x;
		Host.Run(0.6f);
		float rested = panel.transform.localPosition.x;
		fly.FlyOut();
		Host.Run(1.6f);
		float outside = panel.transform.localPosition.x;
		fly.FlyIn();
		Host.Run(0.6f);

		// The off-screen start and fly-out x are expected at 1080 × 1.1; from the top, y is
		// expected at 1920 × 1.1 while x stays 100.
		Assert.Equal(1080f * 1.1f, start, 1);
		Assert.Equal(100f, rested, 1);
		Assert.Equal(1080f * 1.1f, outside, 1);
		Assert.Equal(new Vector3(100f, 50f, 0f), panel.transform.localPosition);

		// From the top it flies out upwards; a hidden element stays hidden.
		fly.TweenDirection = eSide.Top;
		fly.FlyOut();
		Host.Run(1.6f);
		Assert.Equal(100f, panel.transform.localPosition.x, 1);
		Assert.Equal(1920f * 1.1f, panel.transform.localPosition.y, 1);
		GameObject hidden = new GameObject("Hidden");
		hidden.SetActive(false);
		// IsHidden is set before the object activates; after the entry time it should be inactive
		// again.
		hidden.AddComponent<FlyByTween>().IsHidden = true;
		hidden.SetActive(true);
		Host.Run(0.6f);
		Assert.False(hidden.activeSelf);
	}

	[Fact]
	public void F6_Buttons_bind_call_and_toggle()
	{
		GameManager game = World(typeof(GameManager)).GetComponent<GameManager>();
		Add<Probe>("p");
		// Each bound button gets a Button and a child Label, and its FunctionName is expected to
		// show as that label's text, which Host.Click then finds.
		T Bound<T>(string i_Function) where T : ButtonBehaviour => Add<T>("Bound", b =>
		{
			b.gameObject.AddComponent<Button>();
			Add<Text>("Label", i_Parent: b.transform);
			b.FunctionName = i_Function;
		});
		Bound<GameLoopEventsBehaviour>("OnGame_Pause");
		Bound<InitializationEventsBehaviour>("OnCoreLoop_Awake");
		List<string> calls = new List<string>();
		ExtendedButton extended = Add<ExtendedButton>("Extended");
		extended.onDown.AddListener(() => calls.Add("down"));
		extended.onUp.AddListener(() => calls.Add("up"));
		ButtonCallback.AddCallback(extended, new ButtonCallback(() => calls.Add("click")));
		// A null callback should be ignored without an exception, so only one "click" entry is
		// expected.
		ButtonCallback.AddCallback(extended, null);
		// Invoked straight away during setup, so "invoked" comes before the button's down, up and
		// click.
		ButtonCallback.Invoke(new ButtonCallback(() => calls.Add("invoked")));
		ImageToggle toggle = Add<ImageToggle>("Toggle", t => { t.OnImage = Add<Image>("On"); t.OffImage = Add<Image>("Off"); });
		Host.Step();
		// Cleared after the first frame so only the events sent by the two bound buttons remain.
		Probe.Got.Clear();

		Assert.Contains("OnGame_Pause", Host.ActiveTexts());
		Assert.True(Host.Click("OnGame_Pause"));
		// The Pause button should set the game state to Paused; after the Awake button click the
		// state is expected back at Idle.
		eGameState paused = game.GameState;
		Assert.True(Host.Click("OnCoreLoop_Awake"));
		Host.Click("Extended");
		toggle.Set(true);
		bool onShown = toggle.OnImage.gameObject.activeSelf && !toggle.OffImage.gameObject.activeSelf;
		// Toggle after Set(true) should flip the images, showing Off and hiding On.
		toggle.Toggle();

		Assert.Equal(eGameState.Paused, paused);
		Assert.Equal(eGameState.Idle, game.GameState);
		Assert.Equal(new[] { "p:Pause", "p:Awake" }, Probe.Got);
		Assert.Equal(new[] { "invoked", "down", "up", "click" }, calls);
		Assert.True(onShown);
		Assert.True(toggle.OffImage.gameObject.activeSelf && !toggle.OnImage.gameObject.activeSelf);
		Assert.DoesNotContain("Exception:", TestWorld.Log.ToString());
	}

	[Fact]
	public void HUD_texts_follow_game_start_and_diamond_updates_and_floating_text_rises_then_goes()
	{
		TestWorld.MainScene();
		HUDManager hud = Managers.Instance.Global.HUD;
		StorageData data = TestWorld.Storage;
		data.HighScore = 12;
		data.Diamonds = 30;
		data.Score = 4;
		Text Label(string i_Name) => Add<Text>(i_Name);
		Add<GameOver_ScoreUpdate>("GameOverScores", g => { g.TextCurrentScore = Label("Current"); g.TextBestScore = Label("Best"); });
		FloatingText floating = Add<FloatingText>("FloatingNumber", f => f.gameObject.AddComponent<MeshRenderer>());
		// Shows the number 5 as text at once; after 1 s it should have risen above y 0.5, and
		// after 2.2 s in total it should be destroyed.
		floating.setup(5, 1f, 1f);
		string number = floating.GetComponent<TextMesh>().text;

		SignalProvider.OnGameStart.Dispatch();
		// The diamond update is expected to show the new total "35" and the gain "+5".
		SignalProvider.OnDiamondsUpdate.Dispatch(35, 5, false);
		Host.Run(1f);
		List<string> shown = Host.ActiveTexts();
		bool risen = floating.transform.position.y > 0.5f;
		Host.Run(1.2f);
		hud.ShowScore(false);
		bool scoreHidden = !hud.HUDRefs.ScoreGameObject.activeSelf;
		hud.Hide();

		Assert.Contains("BEST SCORE 12", shown);
		Assert.Contains("BEST 12", shown);
		Assert.Contains("+5", shown);
		Assert.Contains("35", shown);
		Assert.Equal(new[] { "4", "12" }, shown.Skip(shown.Count - 2));
		Assert.Equal("5", number);
		Assert.True(risen);
		// Unity's overloaded == makes a destroyed object compare equal to null.
		Assert.True(floating == null);
		Assert.True(scoreHidden);
		Assert.False(hud.HUDRefs.HUDParent.gameObject.activeSelf);
		hud.Show();
		Assert.True(hud.HUDRefs.HUDParent.gameObject.activeSelf);
	}

	[Fact]
	public void DontDestoryOnLoad_keeps_the_first_copy_only()
	{
		TestWorld.MainScene();
		GameObject first = new GameObject("Kept", typeof(DontDestoryOnLoad));
		// Both copies share a name; after the scene load only the first is expected to survive.
		GameObject second = new GameObject("Kept", typeof(DontDestoryOnLoad));

		SceneManager.LoadScene(0);
		Host.Step();

		Assert.True(first != null);
		Assert.True(second == null);
	}

	[Fact]
	public void F7_Timers_count_down_repeat_and_dispose()
	{
		TestWorld.Fresh();
		int once = 0, every = 0;
		DummyTimer single = TimerManager.CreateAndStart(() => once++, 0.5f);
		// Repeating timer with a 0.5 s period: in 1.6 s it fires at 0.5, 1.0 and 1.5, giving 3;
		// after Dispose the count should stay 3.
		DummyTimer repeat = TimerManager.CreateAndStart(() => every++, 0.5f, false);

		Host.Run(1.6f);
		int repeated = every;
		repeat.Dispose();
		Host.Run(1f);

		Assert.Equal(1, once);
		Assert.False(single.IsRunning);
		Assert.Equal(3, repeated);
		Assert.Equal(3, every);
	}
	#endregion

	#region Rules
	[Fact]
	public void LifeCycle_sends_lower_order_first_and_equal_orders_in_joining_order()
	{
		World();
		// Two probes share order 10; the expected order puts "late" before "late2" because it
		// joined first.
		Add<Probe>("late", p => p.Order = 10);
		Add<Probe>("early", p => p.Order = -5);
		Add<Probe>("late2", p => p.Order = 10);
		Add<Probe>("default");

		Host.Step();

		Assert.Equal(new[] { "default:Init", "early:Init", "late:Init", "late2:Init" }, Probe.Got.Where(e => e.EndsWith(":Init")));
	}

	[Fact]
	public void LifeCycle_forwarder_never_gets_its_event_back_and_disabled_attacher_gets_nothing()
	{
		GameObject managers = World(typeof(InputManager), typeof(GameManager));
		Add<Probe>("p");
		Probe off = Add<Probe>("off");
		Host.Step();
		off.enabled = false;
		Probe.Got.Clear();

		// Each manager is called directly as a forwarder; only the enabled probe should record the
		// events, and GameManager should not get its own Pause back, so its state stays Idle.
		managers.GetComponent<InputManager>().OnMouse_Down(managers);
		managers.GetComponent<GameManager>().OnGame_Pause();
		LifeCycleManager.Instance.OnCoreLoop_Awake();

		Assert.Equal(new[] { "p:Down Managers", "p:Pause", "p:Awake" }, Probe.Got);
		Assert.Equal(eGameState.Idle, managers.GetComponent<GameManager>().GameState);
	}

	[Fact]
	public void Input_click_fires_after_the_double_click_window_and_two_ups_make_a_double_click()
	{
		InputManager input = Gestures();
		GameObject cube = new GameObject("cube");

		input.OnMouse_Down(cube);
		input.OnMouse_Up(cube);
		Host.Run(0.2f);
		// No click after 0.2 s but one after 0.3 s, so the double-click window ends between them.
		int early = Count("p:Click cube");
		Host.Run(0.1f);
		int late = Count("p:Click cube");
		input.OnMouse_Down(cube);
		input.OnMouse_Up(cube);
		// The second pair is within one frame, so it should give one DoubleClick and no second
		// Click.
		Host.Step();
		input.OnMouse_Down(cube);
		input.OnMouse_Up(cube);
		Host.Run(0.5f);

		Assert.Equal(0, early);
		Assert.Equal(1, late);
		Assert.Equal(1, Count("p:DoubleClick"));
		Assert.Equal(1, Count("p:Click cube"));

		// A second down held past the window: the first up's click fires during the hold, which keeps its object.
		input.OnMouse_Down(cube);
		input.OnMouse_Up(cube);
		Host.Step();
		// Holding the second down past the window should let the first up's click fire, and
		// ObjectClicked should still be cube.
		input.OnMouse_Down(cube);
		Host.Run(0.4f);
		Assert.Equal(2, Count("p:Click cube"));
		Assert.Same(cube, input.ObjectClicked);
	}

	[Fact]
	public void Input_hold_fires_each_frame_and_press_after_TimeToStartPress_without_a_click()
	{
		InputManager input = Gestures();
		GameObject cube = new GameObject("cube");

		input.OnMouse_Down(cube);
		// Press has not started after 0.4 s; it is expected after 0.6 s. The hold then ends with
		// no Click, and the counts 37 and 7 cover the whole held time.
		Host.Run(0.4f);
		int pressesEarly = Count("p:Press");
		Host.Run(0.2f);
		input.OnMouse_Up(cube);
		Host.Run(0.5f);
		int clicksAfterHold = Count("p:Click cube");
		// A tap after the hold is a click again.
		input.OnMouse_Down(cube);
		Host.Step();
		input.OnMouse_Up(cube);
		Host.Run(0.5f);

		Assert.Equal(0, pressesEarly);
		Assert.Equal(37, Count("p:Hold"));
		Assert.Equal(7, Count("p:Press"));
		Assert.Equal(0, clicksAfterHold);
		Assert.Equal(1, Count("p:Click cube"));
	}

	[Fact]
	public void Input_drag_with_idle_reset_turns_back_into_press()
	{
		InputManager input = Gestures();
		GameObject cube = new GameObject("cube");

		input.OnMouse_Down(cube);
		// Moving the pointer by 100 while down should give "Drag 100" on the next step.
		Host.Tap(100f, 0f);
		Host.Step();
		List<string> moved = Probe.Got.ToList();
		// Staying still for 0.6 s with idle reset on turns the drag back into a press, so the next
		// frame is expected to give Press and Hold, not Drag.
		Host.Run(0.6f);
		Probe.Got.Clear();
		Host.Step();
		input.OnMouse_Up(cube);
		Host.Run(0.5f);

		Assert.Contains("p:Drag 100", moved);
		Assert.Equal(new[] { "p:Press", "p:Hold", "p:Up cube" }, Probe.Got);
	}

	[Fact]
	public void Input_drag_without_idle_reset_needs_the_distance_and_lasts_until_up()
	{
		InputManager input = Gestures(i => i.ResetDragIfIdle = false);
		GameObject cube = new GameObject("cube");

		input.OnMouse_Down(cube);
		// A move of 0.3 is below the drag distance and gives no drag; moving on to 1 gives one
		// "Drag 0.7", which is 1 - 0.3.
		Host.Tap(0.3f, 0f);
		Host.Step();
		int beforeDistance = Count("p:Drag 0.3");
		Host.Tap(1f, 0f);
		Host.Step();
		// Without idle reset the drag lasts until Up, so standing still gives "Drag 0" each frame
		// and never Press or Click.
		Host.Run(1f);
		input.OnMouse_Up(cube);
		Host.Run(0.5f);

		Assert.Equal(0, beforeDistance);
		Assert.Equal(1, Count("p:Drag 0.7"));
		Assert.Equal(60, Count("p:Drag 0"));
		Assert.Equal(0, Count("p:Press"));
		Assert.Equal(0, Count("p:Click cube"));
	}

	[Fact]
	public void Input_inactive_manager_ignores_input()
	{
		InputManager input = Gestures();
		// With Active false, mouse and keyboard calls should reach no listener at all.
		input.Active = false;
		GameObject cube = new GameObject("cube");

		input.OnMouse_Down(cube);
		Host.Run(0.6f);
		input.OnMouse_Up(cube);
		input.OnKeyboard_KeyDown(KeyCode.Space);
		Host.Run(0.5f);

		Assert.Empty(Probe.Got);
	}

	[Fact]
	public void GenericVariable_resets_to_DefaultValue_on_enable_and_notifies_every_assignment()
	{
		TestWorld.Fresh();
		// Value 9 is set after CreateInstance has already enabled the asset, so the asset keeps 9
		// while DefaultValue is 3.
		IntVariable asset = Asset<IntVariable>(v => { v.DefaultValue = 3; v.Value = 9; });
		// The copy is enabled on Instantiate and resets to DefaultValue, so woken reads 3.
		IntVariable copy = UnityEngine.Object.Instantiate(asset);
		List<int> seen = new List<int>();
		copy.OnValueChanged += seen.Add;

		int woken = copy.Value;
		// Assigning 3 again, the same value, is still expected to notify.
		copy.Value = 3;
		// Takes the asset's value, 9; one more 3 is expected after the copy is destroyed and a
		// frame runs.
		copy.SetValue(asset);
		UnityEngine.Object.Destroy(copy);
		Host.Step();

		Assert.Equal(3, woken);
		Assert.Equal(new[] { 3, 9, 3 }, seen);
	}
	#endregion
}
