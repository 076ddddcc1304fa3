/*
 * Builds the main scene in code and registers that build with Host under build index 0. Build
 * makes every top-level object inactive, adds components and sets their fields, directly or by
 * reflection through Set, and adds the UI button listeners. The prefabs sit under an inactive
 * holder that the final loop never activates. Build shares the roots list and the single
 * floating-number prefab across its local helpers, and it activates the roots in the order they
 * were made. The private helpers Make, Add, Label, Button, Toggle and MenuScreen build on one
 * another, and each returns the object or component it made so that the caller can wire it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ColorTwist;
using LorvaTor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The main scene (build index 0) as its scene file holds it: the objects, their serialized values,
/// the prefabs the game spawns and the listeners the inspector wires. Scene data only; the logic
/// stays in the game's scripts.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// Program calls this before SceneManager.LoadScene(0), so Build is known by the time scene 0
	/// loads.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene(0, "Main", Build);
	}

	/// <summary>
	/// Every root is made inactive and filled in first, as a scene is loaded whole before its scripts
	/// wake; then the roots are activated, the signals and the managers first.
	/// </summary>
	public static void Build()
	{
		// Holds the top-level objects in creation order, which is the order the final loop
		// activates them: SignalProvider, Managers, _GameManager, Player, Main Camera.
		List<GameObject> roots = new List<GameObject>();
		// A null parent makes Make return an inactive object. The returned value is the last list
		// entry, which is the one just added.
		GameObject Root(string i_Name, params Type[] i_Types)
		{
			roots.Add(Make(i_Name, null, i_Types));
			return roots[roots.Count - 1];
		}

		Root("SignalProvider", typeof(SignalProvider));

		#region Managers
		// One object carries all the managers. The two AudioSource components are added last, and
		// the code below takes the first for music and the second for sound effects.
		GameObject managers = Root("Managers", typeof(LifeCycleManager), typeof(Managers), typeof(MenuScreensRefs), typeof(GameSceneManager),
			typeof(InputManager), typeof(GameManager), typeof(MenuManager), typeof(HUDManager), typeof(SoundManager), typeof(StorageManager),
			typeof(PoolManager), typeof(AdsMediationManager), typeof(SocialManager), typeof(iAPManager), typeof(NotificationsManager),
			typeof(AnalyticsManager), typeof(RemoteSettingsManager), typeof(GoogleAnalyticsV4), typeof(AudioSource), typeof(AudioSource));
		// Kept for the welcome screen's test-suite button and for the debug buttons at the end of
		// the UI.
		AdsMediationManager ads = managers.GetComponent<AdsMediationManager>();
		SoundManager sound = managers.GetComponent<SoundManager>();
		// GetFields without flags returns the public fields, both instance and static. SetValue
		// ignores the target for a static field, so static clips such as
		// SoundManager.AbilityMoneyDouble are filled too.
		foreach (FieldInfo clip in typeof(SoundManager).GetFields())
		{
			if (clip.FieldType == typeof(AudioClip))
			{
				// Each clip is silent and named after its field: 44100 samples at 44100 Hz on one
				// channel gives one second of sound.
				clip.SetValue(sound, AudioClip.Create(clip.Name, 44100, 1, 44100, false));
			}
		}
		sound.MusicSource = managers.GetComponents<AudioSource>()[0];
		// This must come after the loop. MusicFile is one of the AudioClip fields, so before the
		// loop it would still be unset.
		sound.MusicSource.clip = sound.MusicFile;
		sound.MusicSource.loop = true;
		sound.SFXSource = managers.GetComponents<AudioSource>()[1];
		managers.GetComponent<GoogleAnalyticsV4>().androidTrackingCode = "YOUR_ANDROID_TRACKING_CODE";
		managers.GetComponent<GoogleAnalyticsV4>().IOSTrackingCode = "YOUR_IOS_TRACKING_CODE";
		#endregion

		#region Prefabs (kept under an inactive holder, so only their copies wake)
		// A root that is not in roots, so it stays inactive. Everything parented under it keeps an
		// inactive hierarchy.
		Transform prefabs = Make("Prefabs", null).transform;
		// This one object is handed to every platform and both gems as their FloatingNumber.
		GameObject floatingNumber = Make("FloatingNumber", prefabs, typeof(FloatingText), typeof(MeshRenderer));

		// Called twice: once for the prefab kept in the dictionary and once for the model inside
		// the ball's ModelContainer.
		GameObject CharacterModel(Transform i_Parent)
		{
			GameObject model = Make("Adventurer Male 01", i_Parent, typeof(Animator));
			Make("mesh_Base", model.transform, typeof(MeshRenderer));
			return model;
		}
		CharactersDictionary characters = ScriptableObject.CreateInstance<CharactersDictionary>();
		characters.CharacterDefault = new CharactersDictionary.Character { CharacterModel = CharacterModel(prefabs) };
		// The dictionary is keyed by the model's name, "Adventurer Male 01". A lookup by that name
		// returns the same object as CharacterDefault.
		characters.Dict[characters.CharacterDefault.CharacterModel.name] = characters.CharacterDefault.CharacterModel;

		// Builds one platform prefab. The power-up sides and the PlatformRenderer hang under
		// TargetTransform. The CubeTexture, Arrow and PlayerPlane children hang directly on the
		// platform.
		T Platform<T>(string i_Name, int i_RotationStep, params Platform.Side[] i_Sides) where T : Platform
		{
			// Add adds T after the listed types, so the PlayerPlaneRenderer fetched further down
			// already exists.
			T platform = Add<T>(i_Name, prefabs, typeof(BoxCollider), typeof(PlayerPlaneRenderer));
			platform.tag = Settings.PlatformTag;
			platform.GetComponent<BoxCollider>().isTrigger = true;
			Transform target = Make("TargetTransform", platform.transform).transform;
			Set(platform, "TargetTransform", target);
			platform.PlatformRenderer = Add<MeshRenderer>("PlatformRenderer", target, typeof(MeshExploder));
			platform.CubeTexture = Add<SpriteRenderer>("CubeTexture", platform.transform);
			platform.CubeTexture.gameObject.SetActive(false);
			// The cubes sit at y 0.51, just above the top face of a unit platform, whose
			// half-height is 0.5.
			platform.BlankCubeTextures = new[] { new Platform.BlankPlatFormTextures { CubesPostion = new Vector3(0f, 0.51f, 0f), Plane = PlaneType.Y, CubesDirection = Vector3.forward } };
			platform.RotateTextureToFitArea = new Vector3(90f, 0f, 0f);
			platform.Texture = new[] { new Sprite() };
			Set(platform, "Arrow", Make("Arrow", platform.transform).transform);
			platform.PlayerPlane = Add<SpriteRenderer>("PlayerPlane", platform.transform);
			platform.PlayerPlaneRenderer = platform.GetComponent<PlayerPlaneRenderer>();
			platform.FloatingNumber = floatingNumber;
			platform.RotationStep = i_RotationStep;
			platform.Sides = i_Sides;
			// The sides' power-up objects turn with the cube.
			foreach (Platform.Side side in i_Sides)
			{
				// Sides without a power-up have a null object and are skipped. Passing false keeps
				// each object's local values under its new parent.
				side.PowerUp3DObject?.transform.SetParent(target, false);
			}
			return platform;
		}
		// The arguments are evaluated before Platform<T> runs. A power-up object is therefore made
		// under the prefabs holder first and reparented under the platform afterwards.
		Platform.Side Side(BaseColor i_Color, int i_Rotation, string i_PowerUp = null) =>
			new Platform.Side { Color = i_Color, Rotation = i_Rotation, PowerUp3DObject = i_PowerUp == null ? null : Make(i_PowerUp, prefabs) };

		// With a rotation step of 90, the four sides at 0, 90, 180 and 270 give one colour per
		// quarter turn: red, yellow, green, blue.
		ColoredPlatform colored = Platform<ColoredPlatform>("ColoredPlatform", 90,
			Side(BaseColor.Red, 0), Side(BaseColor.Yellow, 90), Side(BaseColor.Green, 180), Side(BaseColor.Blue, 270));
		// IsColored and IsPowerUpCube are the flags TutorialController.IsTutorialAvailable checks
		// to decide whether a cube still has a tutorial to show.
		colored.IsColored = true;
		// Side i shows the power-up of PlayerBall.PowerUps[i], at that power-up's angle.
		PowerUpDownPlatform powerUp = Platform<PowerUpDownPlatform>("PowerUpPlatform", 90,
			Side(BaseColor.Blank, 180, "SpeedBoost"), Side(BaseColor.Blank, 0, "SlowDown"), Side(BaseColor.Blank, 90, "DoubleScore"), Side(BaseColor.Blank, 270, "Protection"));
		powerUp.IsPowerUpCube = true;

		// The sample that _GameManager receives as TurnPointSample: a tagged trigger sphere of
		// radius 0.25.
		TurnPoint turnPoint = Add<TurnPoint>("TurnPoint", prefabs, typeof(SphereCollider));
		turnPoint.tag = Settings.TurnPointTag;
		turnPoint.GetComponent<SphereCollider>().radius = 0.25f;
		turnPoint.GetComponent<SphereCollider>().isTrigger = true;

		// Each call makes a gem named after its score, such as ScoreGem1 or ScoreGem3. Its one
		// colour scheme comes from Settings.ColorTable; for Gem(1, Green) that is (0.3, 0.85,
		// 0.45).
		ScoreGem Gem(int i_Score, BaseColor i_Color)
		{
			ScoreGem gem = Add<ScoreGem>("ScoreGem" + i_Score, prefabs, typeof(BoxCollider));
			gem.tag = Settings.GemTag;
			gem.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
			gem.GetComponent<BoxCollider>().isTrigger = true;
			// The gem mesh is scaled to 0.3 inside a 0.5 trigger box.
			Make("Gem", gem.transform, typeof(MeshRenderer), typeof(MeshExploder)).transform.localScale = Vector3.one * 0.3f;
			gem.Score = i_Score;
			gem.Colors = new[] { new ScoreGem.ColorScheme { Score = i_Score, Color = Settings.ColorTable[i_Color] } };
			Set(gem, "FloatingNumber", floatingNumber);
			Set(gem, "PlatformOffset", 0.75f);
			return gem;
		}
		#endregion

		#region Game
		// The second root: the game logic components, all on one object.
		GameObject game = Root("_GameManager", typeof(_GameManager), typeof(LevelManager), typeof(ScoreManager), typeof(_InputManager),
			typeof(_GameManagerGUI), typeof(_AnalyticsManager));
		_GameManager gameManager = game.GetComponent<_GameManager>();
		// The level manager is taken from the same object, so it activates together with
		// _GameManager.
		gameManager.levelManager = game.GetComponent<LevelManager>();
		Set(gameManager, "TurnPointSample", turnPoint);
		// Turn points sit at the ball's height above the platforms, so steering to one keeps the ball on the track.
		Set(gameManager, "TurnPointPlatformOffset", 0.7f);
		// A rotation step of 0 with an empty sides array.
		gameManager.BlankPlatform = Platform<Platform>("BlankPlatform", 0).gameObject;
		// These parents are children of the _GameManager root, so they share its active state.
		Set(gameManager, "PlatformsParent", Make("Platforms", game.transform).transform);
		Set(gameManager, "PlatformsTrashParent", Make("PlatformsTrash", game.transform).transform);
		gameManager.TurnPointParent = Make("TurnPoints", game.transform).transform;
		Set(gameManager, "ScoreGemsParent", Make("ScoreGems", game.transform).transform);
		// Two gems: one worth 1 point in green and one worth 3 points in blue.
		gameManager.ScoreGems = new[] { Gem(1, BaseColor.Green), Gem(3, BaseColor.Blue) };
		// The coloured platform keeps PlatformData's default Chance and CanRepeat. The power-up
		// platform and the rainbow platform set 0.3 and 0.2 and cannot repeat.
		gameManager.SpecialPlatforms = new[]
		{
			new _GameManager.PlatformData { Platform = colored.gameObject },
			new _GameManager.PlatformData { Platform = powerUp.gameObject, Chance = 0.3f, CanRepeat = false },
			new _GameManager.PlatformData { Platform = Platform<RainbowPlatform>("RainbowPlatform", 0).gameObject, Chance = 0.2f, CanRepeat = false }
		};
		// An empty array, not null.
		gameManager.SpecialBlankPlatformsMaterials = new _GameManager.SpecialBlankPlatform[0];
		gameManager.CharactersDictionary = characters;
		#endregion

		#region Ball (it, its visual, its animator and the level manager wait for the run to start)
		GameObject ball = Root("Player", typeof(Rigidbody), typeof(SphereCollider), typeof(PlayerBall));
		// A height of 0.7 matches the PlatformOffset set below and the turn points' offset of 0.7.
		ball.transform.position = new Vector3(0f, 0.7f, 0f);
		ball.GetComponent<SphereCollider>().isTrigger = true;
		// The ball sits 0.05 into the unit platforms (PlayerBall.PlatformOffset 0.7 is half a platform plus its radius, less
		// 0.05), so its trigger overlaps the platform under it: one that only touches at the exact bounds is lost to rounding.
		ball.GetComponent<SphereCollider>().radius = 0.25f;
		PlayerBall player = ball.GetComponent<PlayerBall>();
		// Both components are disabled before the root is activated. Their Update does not run
		// until something enables them.
		player.enabled = false;
		gameManager.levelManager.enabled = false;
		player.Speed = 3f;
		player.PlatformOffset = 0.7f;
		// After a turn onto another face the ball settles on it within a few frames, before it passes the next platforms.
		Set(player, "AlignDuration", 0.1f);
		player.Visual = Make("Visual", ball.transform);
		player.Visual.SetActive(false);
		player.ModelContainer = Make("ModelContainer", ball.transform);
		// The ball's own copy of the model, with its animator off until the run starts.
		CharacterModel(player.ModelContainer.transform).GetComponent<Animator>().enabled = false;
		player.VisualEffectForPlayer = Add<ParticleSystem>("VisualEffect", ball.transform);
		// Adds T after the ParticleSystem, so the GetComponent call below finds that
		// ParticleSystem.
		GameObject Effect<T>(string i_Name, float i_SpeedFactor = 1f) where T : PowerUp
		{
			T effect = Add<T>(i_Name, ball.transform, typeof(ParticleSystem));
			effect.ParticleVisualEffect = effect.GetComponent<ParticleSystem>();
			(effect as PowerUp_SpeedBoost)?.SpeedFactor = i_SpeedFactor;
			return effect.gameObject;
		}
		// Both speed entries are PowerUp_SpeedBoost components with different factors. With Speed
		// 3 as the speed captured at game start, the boost runs at 6 and the slow down at 1.5.
		player.PowerUps = new[]
		{
			new PlayerBall.PowerUp { powerUp = Effect<PowerUp_SpeedBoost>("PowerUp_SpeedBoost", 2f), AngleActivated = 180f },
			new PlayerBall.PowerUp { powerUp = Effect<PowerUp_SpeedBoost>("PowerUp_SlowDown", 0.5f), AngleActivated = 0f },
			new PlayerBall.PowerUp { powerUp = Effect<PowerUp_DoubleScore>("PowerUp_DoubleScore"), AngleActivated = 90f },
			new PlayerBall.PowerUp { powerUp = Effect<PowerUp_Protection>("PowerUp_Protection"), AngleActivated = 270f }
		};
		gameManager.Player = player;
		#endregion

		#region Camera
		GameObject camera = Root("Main Camera", typeof(Camera), typeof(FollowTarget), typeof(CameraController));
		camera.tag = "MainCamera";
		// Reads FieldOfViewNormal as _GameManager holds it right after AddComponent, which is its
		// field default.
		camera.GetComponent<Camera>().fieldOfView = gameManager.FieldOfViewNormal;
		FollowTarget follow = camera.GetComponent<FollowTarget>();
		follow.Target = player;
		follow.Camera = camera.transform;
		follow.Offset = new Vector3(12f, 14f, -12f);
		follow.OffsetAmount = 2f;
		// The camera starts at (0, 0.7, 0) + (12, 14, -12) = (12, 14.7, -12), and LookAt aims it
		// at the ball before the first frame.
		camera.transform.position = ball.transform.position + follow.Offset;
		camera.transform.LookAt(ball.transform);
		player.CameraFollow = follow;
		// These CameraController fields are reached through Set by name.
		Set(camera.GetComponent<CameraController>(), "MainCamera", camera.transform);
		Set(camera.GetComponent<CameraController>(), "Ball", player);
		Set(camera.GetComponent<CameraController>(), "GManager", gameManager);
		#endregion

		#region UI (the screens are children of the menu root, MenuScreensRefs)
		// Managers has a plain Transform, so Make adds no RectTransform here. The type list does,
		// and each child of the canvas then gets one from Make.
		Transform canvas = Make("Canvas", managers.transform, typeof(RectTransform)).transform;

		HUDRefs hud = Add<HUDRefs>("HUD", canvas, typeof(HUDUpdater_GameOver));
		hud.HUDParent = hud.transform;
		hud.ScoreGameObject = Make("Score", hud.transform);
		HUDUpdater_GameOver hudTexts = hud.GetComponent<HUDUpdater_GameOver>();
		hudTexts.TextScore = Label("0", hud.ScoreGameObject.transform, "TextScore");
		hudTexts.TextDiamonds = Label("0", hud.transform, "TextDiamonds");
		hudTexts.TextDiamondsReducer = Label("+0", hud.transform, "TextDiamondsReducer");
		// The reducer text starts fully transparent.
		hudTexts.TextDiamondsReducer.color = Color.clear;
		hudTexts.TextHighScore = Label("BEST {0}", hud.transform, "TextHighScore");
		hudTexts.Attempts = Label("ATTEMPTS {0}", hud.transform, "Attempts");
		hudTexts.TextLevel = Label("LEVEL {0}", hud.transform, "TextLevel");
		_GameManagerGUI gui = game.GetComponent<_GameManagerGUI>();
		gui.HighScore = Label("NEW HIGH SCORE!", hud.transform, "HighScore").gameObject;
		gui.HighScore.SetActive(false);

		gui.TutorialController = Add<TutorialController>("TutorialPanel", canvas);
		gui.TutorialController.Title = Label("", gui.TutorialController.transform, "Title");
		gui.TutorialController.Text = Label("", gui.TutorialController.transform, "Text");
		// IsShown reads activeSelf, so hiding the panel here makes it report false at start. Until
		// it opens, IsRotationAllowed then depends only on whether a tutorial is still available.
		gui.TutorialController.transform.localPosition = new Vector3(0f, 580f, 0f);
		gui.TutorialController.gameObject.SetActive(false);
		gameManager.TutorialPanel = gui.TutorialController.transform;

		// Managers.Instance is read when the button is clicked, not during Build, when the
		// managers have not woken yet.
		UnityAction Open(string i_Screen) => () => Managers.Instance.Global.Menu.OpenMenuScreen(i_Screen);

		// Its HUDUpdater sits on the screen's object, awake from the start, to fill the texts at game start.
		Screen_Welcome welcome = MenuScreen<Screen_Welcome>(canvas, false);
		HUDUpdater_StartGame welcomeTexts = welcome.gameObject.AddComponent<HUDUpdater_StartGame>();
		welcomeTexts.TextDiamonds = Label("0", welcome.Screen, "TextDiamonds");
		welcomeTexts.TextHighScore = Label("BEST SCORE {0}", welcome.Screen, "TextHighScore");
		welcomeTexts.Attempts = Label("ATTEMPTS {0}", welcome.Screen, "Attempts");
		// Listeners added with AddListener are runtime listeners on each button's onClick.
		Button("TapToStart", welcome.Screen, welcome.TapToStart);
		Button("OpenSettings", welcome.Screen, welcome.OpenSettings);
		Button("OpenMoreApps", welcome.Screen, Open("Screen_MoreApps"));
		Button("OpenAbout", welcome.Screen, Open("Screen_About"));
		Button("CloseGame", welcome.Screen, welcome.CloseGame);
		Button("ShowTestSuiteDebugClick", welcome.Screen, ads.ShowTestSuiteDebugClick);
		Gift gift = Add<Gift>("Gift", welcome.Screen);
		gift.Text = Label("", gift.transform, "Text");
		gift.Progress = Add<Image>("Progress", gift.transform);
		gift.Glow = Add<Image>("Glow", gift.transform);
		// The claim button is a child of the gift object, so it shows and hides with the gift.
		Button("ClaimGift", gift.transform, gift.ClaimGift);

		Screen_Settings settings = MenuScreen<Screen_Settings>(canvas);
		Label("SETTINGS", settings.Screen);
		// Toggle puts the ImageToggle on the button's own object and adds On and Off image
		// children to it.
		settings.MusicButtonToggle = Toggle(Button("Music", settings.Screen, settings.OnMusicButtonClick));
		settings.SFXButtonToggle = Toggle(Button("SFX", settings.Screen, settings.OnSFXButtonClick));
		settings.VibrationButtonToggle = Toggle(Button("Vibration", settings.Screen, settings.VibrationButtonClick));

		// Its buttons are wired by the screen itself.
		Screen_MoreApps moreApps = MenuScreen<Screen_MoreApps>(canvas);
		// The component is created as an ExtendedButton, so the downcast from Button holds. No
		// listener is passed here.
		ExtendedButton Extended(string i_Name) => (ExtendedButton)Button(i_Name, moreApps.Screen, null, typeof(ExtendedButton));
		Label("MORE APPS", moreApps.Screen);
		moreApps.SoundButton = Extended("Sound");
		moreApps.SoundImageToggle = Toggle(moreApps.SoundButton);
		moreApps.StarButton = Extended("Rate");
		moreApps.StoreButton = Extended("Store1");
		moreApps.StoreImage = moreApps.StoreButton.GetComponent<Image>();
		moreApps.StoreButton2 = Extended("Store2");
		moreApps.StoreImage2 = moreApps.StoreButton2.GetComponent<Image>();
		moreApps.RestartButton = Extended("Restart");

		Screen_About about = MenuScreen<Screen_About>(canvas);
		Label("ABOUT", about.Screen);
		// The image comes from the button's own object, where Button adds an Image before the
		// button component.
		about.WebsiteButton = Button("Website", about.Screen);
		about.WebsiteImage = about.WebsiteButton.GetComponent<Image>();
		about.StoreButton = Button("Store1", about.Screen);
		about.StoreImage = about.StoreButton.GetComponent<Image>();
		about.StoreButton2 = Button("Store2", about.Screen);
		about.StoreImage2 = about.StoreButton2.GetComponent<Image>();
		about.StoreButton3 = Button("Store3", about.Screen);
		about.StoreImage3 = about.StoreButton3.GetComponent<Image>();

		Screen_Continue2 continueScreen = MenuScreen<Screen_Continue2>(canvas);
		Label("CONTINUE?", continueScreen.Screen);
		continueScreen.AdsVideoButton = Button("ContinueWithVideo", continueScreen.Screen);
		continueScreen.ProgressBar = Add<Image>("ProgressBar", continueScreen.Screen);
		// The progress bar is set to 600 by 40.
		continueScreen.ProgressBar.rectTransform.sizeDelta = new Vector2(600f, 40f);

		Screen_GameOver gameOver = MenuScreen<Screen_GameOver>(canvas, false);
		Label("GAME OVER", gameOver.Screen);
		gameOver.ScoreText = Label("0", gameOver.Screen, "ScoreText");
		gameOver.HighScoreText = Label("0", gameOver.Screen, "HighScoreText");
		// The restart listener points at GameSceneManager on the managers object.
		Button("Restart", gameOver.Screen, managers.GetComponent<GameSceneManager>().ReloadMainScene);
		Button("OpenMoreApps", gameOver.Screen, Open("Screen_MoreApps"));

		// MessageBox finds its parts by these names, and shows its object only while a message is up.
		MessageBox messageBox = MenuScreen<MessageBox>(canvas, false);
		// The label is named "Message Text"; its starting text is empty.
		Label("", messageBox.Screen, "Message Text");
		foreach (string button in new[] { "Ok", "Yes", "No", "Next" })
		{
			// Makes the buttons "Ok Button", "Yes Button", "No Button" and "Next Button".
			Button(button + " Button", messageBox.Screen);
		}
		// The whole MessageBox object is hidden. The other screens hide only their CanvasGroup
		// child.
		messageBox.gameObject.SetActive(false);
		// The menu root is given the message box through MenuScreensRefs.
		managers.GetComponent<MenuScreensRefs>().MessageBox = messageBox;

		// The ads' debug buttons, each bound by name to a call of the ads manager or an ad event.
		ads.DebugButtons = Make("DebugButtons", canvas);
		foreach (string call in new[] { "RequestBanner", "ShowBanner", "HideBanner", "RequestInterstital", "ShowInterstitial", "ShowRewardVideo", "ShowTestSuite" })
		{
			// DebugButton carries the call's name in FunctionName, and the button's label shows
			// the same name.
			Button(call, ads.DebugButtons.transform).gameObject.AddComponent<DebugButton>().FunctionName = call;
		}
		foreach (string adEvent in new[] { "OnAds_BannerShown", "OnAds_InterstitialShown", "OnAds_RewardVideoShown" })
		{
			Button(adEvent, ads.DebugButtons.transform).gameObject.AddComponent<AdsMediationEventsBehaviour>().FunctionName = adEvent;
		}
		// The debug buttons are made but hidden.
		ads.DebugButtons.SetActive(false);
		#endregion

		// Each SetActive call wakes that root and its active children before the next root is
		// activated.
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}

	#region Helpers
	/// <summary>
	/// A new object with those components: a root starts inactive, a child of a UI object gets a
	/// RectTransform.
	/// </summary>
	private static GameObject Make(string i_Name, Transform i_Parent, params Type[] i_Types)
	{
		// A root stays inactive until Build's final loop. A child follows its parent's active
		// state.
		GameObject go = new GameObject(i_Name);
		if (i_Parent == null)
		{
			go.SetActive(false);
		}
		else
		{
			// Passing false keeps the new object's local position, rotation and scale, relative to
			// the parent.
			go.transform.SetParent(i_Parent, false);
		}
		// A null parent is not a RectTransform. The RectTransform replaces the Transform and is
		// added before any other component.
		if (i_Parent is RectTransform)
		{
			go.AddComponent<RectTransform>();
		}
		// Components are added in the given order, so later ones can find earlier ones on the same
		// object.
		foreach (Type type in i_Types)
		{
			go.AddComponent(type);
		}
		return go;
	}

	private static T Add<T>(string i_Name, Transform i_Parent, params Type[] i_Types) where T : Component
	{
		// T is added last, after every type in i_Types.
		return Make(i_Name, i_Parent, i_Types).AddComponent<T>();
	}

	/// <summary>
	/// Sets a serialized field that the inspector shows and the class keeps protected.
	/// </summary>
	private static void Set(object i_Target, string i_Field, object i_Value)
	{
		// The lookup covers public and non-public instance fields of the runtime type. A name it
		// cannot find makes GetField return null, and SetValue then throws.
		i_Target.GetType().GetField(i_Field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(i_Target, i_Value);
	}

	private static Text Label(string i_Text, Transform i_Parent, string i_Name = null)
	{
		// The object's name defaults to the text itself, so Label("SETTINGS", …) makes an object
		// named SETTINGS.
		Text text = Add<Text>(i_Name ?? i_Text, i_Parent);
		text.text = i_Text;
		return text;
	}

	/// <summary>
	/// A button labelled with its object name, so the screen shows the names to click.
	/// </summary>
	private static Button Button(string i_Name, Transform i_Parent, UnityAction i_OnClick = null, Type i_Type = null)
	{
		// The Image is added before the button component. i_Type lets a subclass, such as
		// ExtendedButton, stand in for Button.
		Button button = (Button)Make(i_Name, i_Parent, typeof(Image)).AddComponent(i_Type ?? typeof(Button));
		Label(i_Name, button.transform, "Label");
		// Buttons built without a listener, such as those on the About screen, get their clicks
		// wired elsewhere or not at all.
		if (i_OnClick != null)
		{
			button.onClick.AddListener(i_OnClick);
		}
		return button;
	}

	/// <summary>
	/// An on and an off image on the button, each with its word.
	/// </summary>
	private static ImageToggle Toggle(Button i_Button)
	{
		// The On and Off images are children of the button, and each carries a label with its
		// word.
		ImageToggle toggle = i_Button.gameObject.AddComponent<ImageToggle>();
		toggle.OnImage = Add<Image>("On", i_Button.transform);
		Label("ON", toggle.OnImage.transform);
		toggle.OffImage = Add<Image>("Off", i_Button.transform);
		Label("OFF", toggle.OffImage.transform);
		return toggle;
	}

	/// <summary>
	/// A closed screen named after its class: its CanvasGroup object (with the background image) is
	/// hidden until the screen opens and holds the Screen transform, which holds the content and, if the
	/// screen has one, the Close button.
	/// </summary>
	private static T MenuScreen<T>(Transform i_Canvas, bool i_HasClose = true) where T : MenuScreenBase
	{
		// The object is named after the class, for example Screen_Settings. Only its CanvasGroup
		// child is hidden, so the screen component itself is active once the canvas is.
		T screen = Add<T>(typeof(T).Name, i_Canvas);
		screen.CanvasGroup = Add<CanvasGroup>("CanvasGroup", screen.transform, typeof(Image));
		screen.Screen = Make("Screen", screen.CanvasGroup.transform).transform;
		// The welcome, game-over and message-box screens pass false and get no Close button.
		if (i_HasClose)
		{
			screen.CloseButton = Button("Close", screen.Screen);
		}
		screen.CanvasGroup.gameObject.SetActive(false);
		return screen;
	}
	#endregion
}
