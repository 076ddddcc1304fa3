/*
 * Builds and runs an endless path of platforms that the player's ball rolls along. It spawns blank
 * and weighted special platforms ahead of the player, inserts turns between axis planes, and
 * places turn points for the ball to steer toward. It releases platforms once the player has
 * passed them. Start seeds the path and subscribes to the platform-rollover and game-over signals,
 * and each rollover tops the queue back up before releasing passed platforms. Update steers the
 * player toward the oldest live turn point, adjusts camera zoom from per-platform counts recorded
 * by TrackPathForZoom, and schedules destruction of trashed platforms. Rotation requests turn the
 * next unlocked rotatable platform and drive a tutorial flow that freezes the player.
 */
using System.Collections;
using System.Collections.Generic;
using LorvaTor;
using Sylania;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace ColorTwist {
	/// <summary>
	/// Scene component reached through the static Instance property; most of its state is per-path
	/// bookkeeping that SpawnPlatform, MakeTurn and CreatePlatform read and advance together.
	/// </summary>
	public class _GameManager : LifeCycleAttacher {
		[SerializeField] public bool IsGodMode = false;
		[SerializeField] public int PlayerLives = 2;
		/// <summary>
		/// Static, so it keeps its value across scene reloads. It is null until the first Start,
		/// which sets it to true; every later Start sets it to false.
		/// </summary>
		public static bool? s_IsFirstRun { get; set; }
		/// <summary>
		/// Start turns null into 0, and resets it to 0 once it reaches
		/// ShowTutorialIfFailedFirstCubeXtimes, clearing both stored tutorial flags at the same
		/// time.
		/// </summary>
		public static int? s_FirstAttemptFailedCounter { get; set; }
		/// <summary>
		/// When true, Start finishes by calling StartGame without waiting for any other caller.
		/// </summary>
		public static bool s_IsStartGameImmediately { get; set; }

		[SerializeField] public int ShowTutorialIfFailedFirstCubeXtimes = 3;
		[SerializeField] public int MinimumScoreBeforeReviveIsShown = 5;

		[SerializeField] public PlayerBall Player;
		[SerializeField] public LevelManager levelManager;

		[SerializeField] protected TurnPoint TurnPointSample;
		[SerializeField] public GameObject BlankPlatform;
		[SerializeField] protected Transform PlatformsParent;
		[SerializeField] protected Transform PlatformsTrashParent;
		/// <summary>
		/// Distance along the current plane normal that turn points are lifted above the platform
		/// slot they belong to.
		/// </summary>
		[SerializeField] protected float TurnPointPlatformOffset = 1f;
		/// <summary>
		/// Used as the step length for shifted platforms and, in IsPlatformOnAWay, to turn
		/// IntersectionRadius into a count of platforms to ignore.
		/// </summary>
		[SerializeField] protected float PlatformSize = 1f;
		public Transform TurnPointParent;
		[SerializeField] protected Transform ScoreGemsParent;
		/// <summary>
		/// One entry is picked uniformly for each gem spawn, so the array must be non-empty
		/// whenever a gem can be spawned.
		/// </summary>
		[SerializeField] public ScoreGem[] ScoreGems;
		[SerializeField] public float FieldOfViewMax = 24;
		[SerializeField] public float FieldOfViewNormal = 16;
		[SerializeField] public float FieldOfViewExtreme = 28;
		[SerializeField] public float FieldOfViewZoomOut = 24;
		[SerializeField] public float FieldOfViewZoomIn = 15;
		[SerializeField] public bool ShouldZoomOut = true;
		/// <summary>
		/// Last target field of view chosen by ZoomInOutOnUpOrDownPlatforms; a new camera tween
		/// starts only when this target changes.
		/// </summary>
		[SerializeField] public float ZoomOutNeeded = 0;
		[SerializeField] [Tooltip("Position for first platform")] protected Vector3 InitialPosition = new Vector3(0, 0, 0);
		/// <summary>
		/// OnPlatformContact refills the queue until it holds one more platform than this, before
		/// ReleasePlatform trims it again.
		/// </summary>
		[SerializeField] [Tooltip("How much platforms at level per moment")] public int AmountOfPlatforms = 20;
		/// <summary>
		/// The blank gap after a special platform is drawn inclusively between this and
		/// PlatformMaxDistance.
		/// </summary>
		[SerializeField] [Tooltip("Colored platform min distance (in platforms)")] public int PlatformMinDistance = 2;
		[SerializeField] [Tooltip("Colored platform max distance (in platforms)")] public int PlatformMaxDistance = 7;
		[SerializeField] public int TotalFirstOneRotationColorCube = 3;
		[SerializeField] [Tooltip("Starts after AmountOneRotationColorCubeOnStart ends")] public int TotalSecondOneOrTwoRotationColorCube = 3;
		[SerializeField] public _GameManager.PlatformData[] SpecialPlatforms;
		[SerializeField] [Tooltip("In platforms")] public int MinTurnoverPlatforms = 5;
		[Tooltip("In platforms")] public int MaxTurnoverPlatforms = 10;
		[SerializeField] [Tooltip("In platforms")] public int MinGemDensity = 5;
		[SerializeField] [Tooltip("In platforms")] public int MaxGemDensity = 10;
		/// <summary>
		/// FIFO of live platforms in spawn order, so PathIdx increases from head to tail.
		/// </summary>
		[SerializeField] protected Queue<Platform> ActivePlatforms;
		/// <summary>
		/// Sphere-cast radius used when checking whether a planned turn direction runs into older
		/// parts of the path.
		/// </summary>
		[SerializeField] public float IntersectionRadius = 3f;
		[SerializeField] public float CubeSpace = 0.06f;
		/// <summary>
		/// Start spawns this many fewer than AmountOfPlatforms, and ReleasePlatform drops platforms
		/// that are this many path positions behind the player.
		/// </summary>
		[SerializeField] [Tooltip("Platform count before destruction starts at the level start")] protected int PlatformDestructionOffset = 5;
		[SerializeField] public int ReviveRandomFactor = 5;
		/// <summary>
		/// World position where CreatePlatform places the next platform; it advances by the
		/// platform's offset along _moveDirection after each spawn.
		/// </summary>
		[SerializeField] protected Vector3 NextPlatformPosition;
		/// <summary>
		/// Position of the most recently created platform; turn placement and pending shifts are
		/// measured from it.
		/// </summary>
		[SerializeField] protected Vector3 LastPlatformPosition;
		[SerializeField] [Tooltip("Can be used to set up how much blank platforms should be spawned at the beginning")]
		protected int StartBlankPlatforms = 10;
		/// <summary>
		/// Countdown of blank platforms left before SpawnPlatform picks a special one; Start resets
		/// it to StartBlankPlatforms.
		/// </summary>
		[SerializeField] protected int BlankPlatformsToSpawn = 10;
		[SerializeField] public Transform TutorialPanel;
		public int AutoCloseTutorialAfterViews = 6;
		[SerializeField] protected int PathArrowSpawnDensity = 5;
		[SerializeField] public int NumberOfAttemptsBeforeSpeedIncrase = 15;
		/// <summary>
		/// Tail of the platform chain: SpawnPlatform links each new platform to it through
		/// NextPlatform and PrevPlatform.
		/// </summary>
		public Platform CurrentCreatedPlatform;
		[HideInInspector]
		public Platform LockedPlatform = null;


		/// <summary>
		/// Forwards the toggle straight to the player's invincibility flag.
		/// </summary>
		public void ChangeGodMode(bool i_IsClicked) {
			Player.IsInvincible = i_IsClicked;
		}
		
		/// <summary>
		/// Platform most recently rolled over; GetNextRotatablePlatform starts searching right
		/// after it. The search falls back to the queue head while this is null.
		/// </summary>
		private Platform _lastContactedPlatform;
		private Platform _firstColorPlatform;
		private Platform _firstPowerUpPlatform;

		/// <summary>
		/// One-off offset that the next CreatePlatform call applies relative to
		/// LastPlatformPosition and then clears.
		/// </summary>
		private Vector3? _platformShift;
		/// <summary>
		/// Prefab object of the last special platform, used by PlatformSelector to block immediate
		/// repeats.
		/// </summary>
		private GameObject _lastSpawnedSpecialPlatformObjects;
		/// <summary>
		/// Platforms left before the next turn attempt. It drops by one per spawn and may go
		/// negative while a turn is deferred.
		/// </summary>
		private int _pathCounter;
		private int _scoreGemsCounter;
		private int _turnCounter;
		private int _arrowCounter;
		/// <summary>
		/// Index given to the next created platform as its PathIdx, incremented after every spawn.
		/// </summary>
		protected int TotalPlatformCounter = 0;
		/// <summary>
		/// Offsets into noTurnArrayList, counted from the start of the last AmountOfPlatforms
		/// entries, that the zoom logic compares.
		/// </summary>
		private int _preStepMinTemp = kPreStepBaseMin;
		private int _preStepMaxTemp = kPreStepBaseMax;
		private float _ballRadius;
		[HideInInspector]
		public bool IsPlayerRevived = false;
		private float originalPlayerSpeed;

		[HideInInspector]
		public int TutorialTapCounter = 0;
		[HideInInspector]
		public static int noTurnCounter = 0;
		/// <summary>
		/// One entry per spawned platform holding noTurnCounter at that moment, so an index equals
		/// spawn order.
		/// </summary>
		private ArrayList noTurnArrayList = new ArrayList();

		[HideInInspector]
		public BaseColor FirstColorOfColorCube;
		[HideInInspector]
		public int ColorCubePassed = 0;
		public bool PlayerIsAlive { get; set; }
		[HideInInspector]
		public bool IsLogEventEnabledOnApplicationPause = true;
		public bool PlayerViewedHighScore { get; set; } = false;

		/// <summary>
		/// True when the previous spawn was a special platform; a turn due right then is deferred
		/// to the next blank spawn.
		/// </summary>
		private bool _rotatableSpawned;
		[HideInInspector]
		public bool IsGameOver;
		private bool _playerIsAlive;
		/// <summary>
		/// Pending turn points in creation order. UpdateBallDirection prunes destroyed or inactive
		/// ones and steers toward the first that remains.
		/// </summary>
		private readonly List<TurnPoint> _turningPoints = new List<TurnPoint>();

		/// <summary>
		/// Unit axis vector along which new platforms are laid; it always lies in the current
		/// plane.
		/// </summary>
		private Vector3 _moveDirection = Vector3.forward;
		private PlaneType _currentPlane = PlaneType.Y;
		/// <summary>
		/// TotalPlatformCounter at the moment the last turn point was created. The platform created
		/// with that index is flagged as a turn platform.
		/// </summary>
		private int _lastPlatformTurnIndex = -1;
		[Sirenix.OdinInspector.ReadOnly]
		public int _TutorialColorShowed;

		[Sirenix.OdinInspector.ReadOnly]
		public int _TutorialPowerupShowed;

		private const int kPreStepBaseMin = 10;
		private const int kPreStepBaseMax = 13;

		#region Tutorial
		private bool _pauseBeforeFirstColorCube = false;
		private bool _pauseBeforeFirstPowerUpCube = false;
		#endregion

		private bool _requireTurn;
		private bool _destoryColorQueueAfterRevive = false;

		[System.Serializable]
		public struct SpecialBlankPlatform {
			public PlaneType PlaneA;
			public PlaneType PlaneB;
			public Material Mat;

			public bool IsBelong(PlaneType planeA, PlaneType planeB) {
				// Order-insensitive: an entry for planes X and Y also matches a turn from Y to X.
				return (PlaneA == planeA && PlaneB == planeB) || (PlaneA == planeB && PlaneB == planeA);
			}
		}

		public Shader CharacterLockedShader;
		private static _GameManager m_Instance;
		public _GameManager.SpecialBlankPlatform[] SpecialBlankPlatformsMaterials;
		private Material _blankPlatformSpecialMat;

		public SpeedChangeInfo PowerUpSpeedChange;
		public CharactersDictionary CharactersDictionary;

		public static _GameManager Instance {
			get {
				// Compared with ==, so a manager destroyed by a scene load counts as missing.
				if (m_Instance == null)
					m_Instance = FindObjectOfType<_GameManager>();
				return m_Instance;
			}
		}

		/// <summary>
		/// Axis normal for each plane; MakeTurn also scans these to find the axis perpendicular to
		/// both the plane and the movement.
		/// </summary>
		private static readonly Dictionary<PlaneType, Vector3> PlaneNormals = new Dictionary<PlaneType, Vector3> {
			{PlaneType.Y, Vector3.up},
			{PlaneType.X, Vector3.right},
			{PlaneType.Z, Vector3.back}
		};

		/// <summary>
		/// Sideways step applied to the platform after a plane change. Each entry's direction
		/// equals its source plane's normal, so a shift is found only when the path leaves that
		/// plane along +normal.
		/// </summary>
		private static readonly List<ShiftData> PlaneShifts = new List<ShiftData>
		{
			new ShiftData(PlaneType.Y, PlaneType.X, Vector3.up,      Vector3.left),
			new ShiftData(PlaneType.Y, PlaneType.Z, Vector3.up,      Vector3.forward),
			new ShiftData(PlaneType.X, PlaneType.Y, Vector3.right,   Vector3.down),
			new ShiftData(PlaneType.X, PlaneType.Z, Vector3.right,   Vector3.forward),
			new ShiftData(PlaneType.Z, PlaneType.Y, Vector3.back,    Vector3.down),
			new ShiftData(PlaneType.Z, PlaneType.X, Vector3.back,    Vector3.left),
		};

		/// <summary>
		/// For each ordered plane pair, the combinations of current movement and new direction that
		/// MakeTurn rejects, triggering a retry. Example: moving right on Y and turning up onto X
		/// is rejected.
		/// </summary>
		private static readonly List<PathData> ForbiddenDirections = new List<PathData> {
			// Y Start Position
			new PathData(PlaneType.Y, PlaneType.X, new[] {
				new KeyValuePair<Vector3, Vector3>(Vector3.right, Vector3.up),
				new KeyValuePair<Vector3, Vector3>(Vector3.left,  Vector3.down)
			}),
			new PathData(PlaneType.Y, PlaneType.Z, new[] {
				new KeyValuePair<Vector3, Vector3>(Vector3.forward, Vector3.down),
				new KeyValuePair<Vector3, Vector3>(Vector3.back,    Vector3.up)
			}),
			// X Start Position
			new PathData(PlaneType.X, PlaneType.Y, new[] {
				new KeyValuePair<Vector3, Vector3>(Vector3.up,   Vector3.right),
				new KeyValuePair<Vector3, Vector3>(Vector3.down, Vector3.left)
			}),
			new PathData(PlaneType.X, PlaneType.Z, new[] {
				new KeyValuePair<Vector3, Vector3>(Vector3.forward, Vector3.left),
				new KeyValuePair<Vector3, Vector3>(Vector3.back,    Vector3.right)
			}),
			// Z Start Position
			new PathData(PlaneType.Z, PlaneType.X, new[] {
				new KeyValuePair<Vector3, Vector3>(Vector3.left,  Vector3.forward),
				new KeyValuePair<Vector3, Vector3>(Vector3.right, Vector3.back)
			}),
			new PathData(PlaneType.Z, PlaneType.Y, new[] {
				new KeyValuePair<Vector3, Vector3>(Vector3.down, Vector3.forward),
				new KeyValuePair<Vector3, Vector3>(Vector3.up,   Vector3.back)
			}),
		};

		/// <summary>
		/// The float seconds are cast to int before the integer division, so 125.7 seconds gives
		/// 125 / 60 = 2.
		/// </summary>
		public int GetTotalMinutesInGame() {
			return (int)Time.realtimeSinceStartup / 60;
		}

		protected void Start() {
			// The first Start in the app's lifetime gets true, and every later one gets false.
			s_IsFirstRun = s_IsFirstRun == null ? true : false;
			if (s_FirstAttemptFailedCounter == null)
				s_FirstAttemptFailedCounter = 0;

			if (s_FirstAttemptFailedCounter >= ShowTutorialIfFailedFirstCubeXtimes) {
				StorageManager.StorageData.IsColorCubeTutorialActivated = false;
				StorageManager.StorageData.IsPowerUpCubeTutorialActivated = false;
				s_FirstAttemptFailedCounter = 0;
			}

			SignalProvider.OnGameOver.AddListener(this.OnGameOver);
			SignalProvider.OnGameOverRevive.AddListener(GameManager.OnGame_OnGamePreOver);

			m_Instance = FindObjectOfType<_GameManager>();
			_preStepMinTemp = kPreStepBaseMin;
			_preStepMaxTemp = kPreStepBaseMax;

			// Players below the attempt threshold start at 2.2; this must happen before the
			// capture below, because the tutorial restores speed from originalPlayerSpeed.
			if (StorageManager.StorageData.Attempts < NumberOfAttemptsBeforeSpeedIncrase)
				Player.Speed = 2.2f;

			originalPlayerSpeed = Player.Speed;
			PowerUpSpeedChange.OriginalSpeed = Player.Speed;
			PowerUpSpeedChange.isActive = false;
			BlankPlatformsToSpawn = StartBlankPlatforms;
			_arrowCounter = PathArrowSpawnDensity;
			_ballRadius = Player.GetRadius();
			// Both countdowns start with fresh random delays, so the first turn and the first gem
			// do not land at fixed positions.
			_pathCounter = GetPathChangeDelay();
			_scoreGemsCounter = GetScoreGemChangeDelay();
			Application.targetFrameRate = 60;
			NextPlatformPosition = InitialPosition;
			ActivePlatforms = new Queue<Platform>(AmountOfPlatforms);

			SignalProvider.OnPlatformRollover.AddListener(this.OnPlatformContact);

			// With the defaults this spawns 20 - 5 = 15 platforms; the first rollover tops the
			// queue up to 21.
			for (int i = 0; i < AmountOfPlatforms - PlatformDestructionOffset; ++i) {
				SpawnPlatform(availableForOutfit: true);
			}

			initDOTween();
			SetCharacter(StorageManager.StorageData.SelectedCharacter);

			// Comes after s_IsFirstRun is evaluated above, so the loaded signal goes out only on
			// the first Start.
			if (s_IsFirstRun == true) //Run only once per app life
				SignalProvider.OnApplicationLoaded.Dispatch();

			SignalProvider.OnGameStart.Dispatch();
			Singleton<LifeCycleManager>.Instance.OnGame_Start();

			if (s_IsStartGameImmediately)
				StartGame();
		}

		/// <summary>
		/// Walks EventsState from last to first, which keeps the remaining indices valid if ending
		/// an event removes it from the list.
		/// </summary>
		public void CloseTimeEvents() {
			for (int i = _AnalyticsManager.Instance.EventsState.Count - 1; i >= 0; i--) {
				ColorZigZag.Constants.eAnalyticsEvents KeyToClose = _AnalyticsManager.Instance.EventsState[i];
				_AnalyticsManager.Instance.EndReportAnalytics(KeyToClose, false);
			}
		}

		private void OnApplicationQuit() {
		}

		/// <summary>
		/// Safe mode is off in the editor and on in builds, and capacity is reserved for 1000
		/// tweeners and 200 sequences.
		/// </summary>
		void initDOTween() {
			if (Application.isEditor)
				DOTween.Init(false, false, null);
			else
				DOTween.Init(false, true, null);

			DOTween.SetTweensCapacity(1000, 200);
		}

		protected void Update() {
			if (!IsGameOver && Player != null && Player.isActiveAndEnabled) {
				UpdateBallDirection();
				if (ShouldZoomOut)
					ZoomInOutOnUpOrDownPlatforms();
			}

			//Cleaning old platforms
			foreach (Transform platform in PlatformsTrashParent) {
				// The two-second delay leaves room for the 1.5-second slide that ReleasePlatform
				// starts on each trashed platform.
				Destroy(platform.gameObject, 2f);
			}
		}

		protected void OnDestroy() {
			SignalProvider.OnPlatformRollover.RemoveListener(this.OnPlatformContact);
			SignalProvider.OnGameOver.RemoveListener(this.OnGameOver);
		}

		public void StartGame() {
			StartCoroutine(StartGameLate());
		}

		/// <summary>
		/// Waits for the end of the frame before the player, level manager and input are switched
		/// on.
		/// </summary>
		IEnumerator StartGameLate() {
			yield return new WaitForEndOfFrame();

			PlayerIsAlive = true;
			Player.Visual.SetActive(true);
			Player.enabled = true;
			Player.Animator.enabled = true;
			levelManager.enabled = true;
			_InputManager.Instance.IsInputEnabled = true;
		}

		private void OnGameOver() {
			PlayerIsAlive = false;
			levelManager.enabled = false;
			IsGameOver = true;
			_InputManager.Instance.IsInputEnabled = false;
			// Kills every tween except those with the ids Fly1 and Fly2, which keep running after
			// game over.
			DOTween.KillAll(false, "Fly1", "Fly2");
			GameManager.OnGame_OnGameOver();
		}

		/// <summary>
		/// Walks the queue from its head, skips everything up to and including the last contacted
		/// platform, and returns the first rotatable, unlocked one after it. Example: ids 5, 6, 7,
		/// 8 with 6 last contacted, 7 plain and 8 rotatable gives 8. The result is null if the
		/// contacted platform has already left the queue.
		/// </summary>
		public Platform GetNextRotatablePlatform() {
			if (ActivePlatforms == null || ActivePlatforms.Count == 0)
				return null;

			if (_lastContactedPlatform == null)
				_lastContactedPlatform = ActivePlatforms.Peek();

			bool isAfterLastContacted = false;

			foreach (Platform platform in ActivePlatforms) {
				if (!isAfterLastContacted) {
					isAfterLastContacted = platform.Id == _lastContactedPlatform.Id;
					continue;
				} else if (platform.IsRotatable && platform.IsRotatableLocked == false) {
					return platform;
				}
			}

			return null;
		}

		/// <summary>
		/// Projects every rotatable platform to screen space and returns the one nearest the tap.
		/// It ignores locks and the last contacted platform; on equal distances the later platform
		/// wins because of the &lt;= test.
		/// </summary>
		public Platform GetNextRotatablePlatformByTapDistance(Vector2 i_TapPosition) {
			Platform result = null;
			if (ActivePlatforms == null || ActivePlatforms.Count == 0)
				return null;

			if (_lastContactedPlatform == null)
				_lastContactedPlatform = ActivePlatforms.Peek();

			float min_distance = int.MaxValue;
			foreach (Platform platform in ActivePlatforms) {
				if (platform.IsRotatable) {
					Vector2 platformPosition = Camera.main.WorldToScreenPoint(platform.transform.position);
					float distance = Vector2.Distance(i_TapPosition, platformPosition);
					if (distance <= min_distance) {
						min_distance = distance;
						result = platform;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Freezes the player and pauses all tweens, then opens the tutorial with the tap counter
		/// reset to 0, so the opening call counts as 1.
		/// </summary>
		public void ShowTutorial2(Platform i_NextPlatform) {
			if (_GameManagerGUI.Instance.TutorialController.IsTutorialAvailable(i_NextPlatform)) {
				Player.Speed = 0;
				DOTween.PauseAll();
				Player.Animator.enabled = false;
				TutorialTapCounter = 0;
				Debug.Log("ShowTutorial2");
				ShowTutorial(i_NextPlatform);
			}
		}

		/// <summary>
		/// Input goes off at once. After the delay the panel slides to y 580 over 0.5 s, speed and
		/// animation are restored, and input returns 0.5 s later, so input stays off for at least
		/// delay + 1 s.
		/// </summary>
		public void ContinuePlayerAndCloseTutorial(float delay) {
			_InputManager.Instance.IsInputEnabled = false;

			DOVirtual.DelayedCall(delay, () => {
				TutorialPanel.DOLocalMoveY(580, 0.5f).OnComplete(() => {
					Player.Speed = originalPlayerSpeed;
					Player.Animator.enabled = true;
					_GameManagerGUI.Instance.CloseTutorial();
					DOVirtual.DelayedCall(0.5f, () =>
					{
						_InputManager.Instance.IsInputEnabled = true;
					});
				});
			});
		}

		/// <summary>
		/// Called once by ShowTutorial2 and then after each rotation in RotateNearestPlatform, with
		/// TutorialTapCounter counting those calls.
		/// </summary>
		public void ShowTutorial(Platform i_NextPlatform) {
			if (_GameManagerGUI.Instance.TutorialController.IsTutorialAvailable(i_NextPlatform)) {
				if (i_NextPlatform.IsColored) {
					_GameManagerGUI.Instance.TutorialController.Open("COLOR CUBE", "Tap to rotate cube to match your color", new Color(1f, 0.95686275f, 0.6117647f));
					TutorialPanel.DOLocalMoveY(240, 1.0f);
					TutorialPanel.DOPunchRotation(new Vector3(2f, 1f, 1f), 1f, 10, 1f);
					TutorialTapCounter++;
					// Closes only once the cube shows the player's color and at least one tap has
					// happened, since the opening call leaves the counter at 1.
					if (i_NextPlatform.CurrentColor == Player.Color && TutorialTapCounter > 1) {
						_TutorialColorShowed++;
						ContinuePlayerAndCloseTutorial(0.75f);
						// After AutoCloseTutorialAfterViews completed color tutorials, the
						// tutorial is closed for good.
						if(_TutorialColorShowed >= AutoCloseTutorialAfterViews) {
							_GameManagerGUI.Instance.TutorialController.ClosePermenent();
						}
					}
				}

				if (i_NextPlatform.IsPowerUpCube) {
					TutorialPanel.DOLocalMoveY(240, 1.0f);
					TutorialPanel.DOPunchRotation(new Vector3(2f, 1f, 1f), 1f, 10, 1f);

					// The title follows the cube side's rotation: 90, 180, 270 and 0 degrees each
					// select a different power-up text.
					if (i_NextPlatform.CurrentSide.Rotation == 90) {
						_GameManagerGUI.Instance.TutorialController.Open("DOUBLE MONEY", "Doubles your gem for 4 seconds", new Color(1f, 1f, 0f));
					}
					else if (i_NextPlatform.CurrentSide.Rotation == 180) {
						_GameManagerGUI.Instance.TutorialController.Open("DOUBLE SPEED", "Doubles your speed for 4 seconds", new Color(0.62352943f, 1f, 0.5921569f));
					}
					else if (i_NextPlatform.CurrentSide.Rotation == 270) {
						_GameManagerGUI.Instance.TutorialController.Open("PROTECTION", "Protects you for 4 seconds", new Color(0.8980392f, 0.8980392f, 0.8980392f));
					}
					else if (i_NextPlatform.CurrentSide.Rotation == 0) {
						_GameManagerGUI.Instance.TutorialController.Open("SLOW DOWN", "Slows you down for 4 seconds", new Color(0.03529412f, 0.5686275f, 1f));
					}

					TutorialTapCounter++;
					// The opening call counts as 1, so the power-up tutorial closes on the fourth
					// tap.
					if (TutorialTapCounter == 5) {
						_TutorialPowerupShowed++;
						ContinuePlayerAndCloseTutorial(1);
						if (_TutorialPowerupShowed >= AutoCloseTutorialAfterViews) {
							_GameManagerGUI.Instance.TutorialController.ClosePermenent();
						}	
					}
				}
			}
		}

		/// <summary>
		/// Plays the turn sound whenever a platform is found. When no rotation happens, because
		/// none was found or the tutorial forbids it, the input's rotation lock is cleared.
		/// </summary>
		public void RotateNearestPlatform() {
			var platform = GetNextRotatablePlatform();
			if (platform != null) {
				SoundManager.PlaySFX(SoundManager.SoundEffectColorCubeTurn);
				if(_GameManagerGUI.Instance.TutorialController.IsRotationAllowed(platform))
					platform.Rotate();
				else 
					_InputManager.Instance.IsRotationLocked = false;
				if (_GameManagerGUI.Instance.TutorialController.IsShown) {
					ShowTutorial(platform);
				}
			} else {
				_InputManager.Instance.IsRotationLocked = false;
			}
		}
		public void RotateNearestPlatformToTap(Vector2 i_TapPosition) {
			var platform = GetNextRotatablePlatformByTapDistance(i_TapPosition);
			// Unity's bool conversion treats a destroyed platform as missing too.
			if (!platform) {
				UnityEngine.Debug.LogWarningFormat("No rotatable platform found to rotate");
				return;
			}
			platform.Rotate();
		}		

		public static Vector3 GetPlaneNormal(PlaneType plane) {
			return PlaneNormals[plane];
		}
		/// <summary>
		/// Linear scan of the live queue; it returns null once the platform with that index has
		/// been released.
		/// </summary>
		public Platform GetPlatformByIdx(int pathIdx) {

			if (ActivePlatforms == null || ActivePlatforms.Count == 0)
				return null;

			foreach (Platform platform in ActivePlatforms) {
				if (platform.PathIdx == pathIdx)
					return platform;
			}

			return null;
		}

		private void UpdateBallDirection() {
			if (_turningPoints.Count <= 0 || Player == null)
				return;

			// Unity's == null also matches destroyed turn points, so those are pruned together
			// with inactive ones.
			_turningPoints.RemoveAll(point => point == null || point.gameObject.activeInHierarchy == false);
			if (_turningPoints.Count <= 0)
				return;

			var first = _turningPoints[0];
			if (first != null)
				Player.DirectTo(first.CachedTransform.position);
		}

		/// <summary>
		/// Sphere-casts along the direction and reports a hit only for platforms older than
		/// TotalPlatformCounter - (IntersectionRadius / PlatformSize + 2). Example: counter 100,
		/// radius 3 and size 1 give 95, so platform 94 blocks and platform 96 is ignored as part of
		/// the current stretch.
		/// </summary>
		private bool IsPlatformOnAWay(Vector3 position, Vector3 direction) {
			var currentPathIt = TotalPlatformCounter;
			var ray = new Ray(position, direction);
			var hitObjects = Physics.SphereCastAll(ray, IntersectionRadius, 10000000f);

			bool ret = false;
			if (hitObjects.Length > 0) {
				foreach (var hit in hitObjects) {
					var platform = hit.transform.GetComponent<Platform>();
					if (platform &&
					    platform.PathIdx < currentPathIt - (IntersectionRadius / PlatformSize + 2)) {
						ret = true;
						break;
					}

				}
			}

			return ret;
		}

		/// <summary>
		/// Picks a random plane and sign, then places turn points for the chosen turn. Any blocked
		/// or forbidden choice makes it call itself again until a valid turn is built. _pathCounter
		/// is reset first, so an abandoned same-plane turn still waits a full delay.
		/// </summary>
		private void MakeTurn() {
			_pathCounter = GetPathChangeDelay();

 			var nextPlane = (PlaneType)UnityEngine.Random.Range(0, 3);
			int dir = 0;
			// dir ends up as -1 or 1.
			while (dir == 0)
				dir = UnityEngine.Random.Range(-1, 2);

			Vector3 nextDir;
			var cp = GetPlaneNormal(_currentPlane);
			var np = GetPlaneNormal(nextPlane);

			// first case is moving at the same direction
			if (nextPlane == _currentPlane) {
				// One time in three, the call ends here with no turn: the plane stays the same and
				// noTurnCounter is not reset.
				var swithToAnotherDirection = UnityEngine.Random.Range(0, 3) == 0;
				if (swithToAnotherDirection)
					return;

				nextDir = _moveDirection;
				// The movement lies in the plane, so excluding the plane normal and the movement
				// axis leaves exactly one axis. Example: on Y moving forward, only right remains,
				// so nextDir is right or left.
				foreach (var value in PlaneNormals) {
					if (value.Key == _currentPlane ||
					    value.Value == _moveDirection ||
					    value.Value == _moveDirection * -1)
						continue;

					nextDir = value.Value * dir;
					break;
				}

				if (IsPlatformOnAWay(NextPlatformPosition, nextDir)) {
					MakeTurn();
					return;
				}

				_moveDirection = nextDir;
				// The turn point sits above the next platform slot, lifted along the current plane
				// normal.
				var position = NextPlatformPosition + cp * TurnPointPlatformOffset;
				CreateTurnPoint(position, _moveDirection, nextPlane, NextPlatformPosition);
			}
			else {
				// another case - swithing between directions
				_platformShift = null;

				// On a plane change the path leaves the current face either along its normal
				// (nextDir == cp) or against it.
				nextDir = (cp * dir);
				foreach (var path in ForbiddenDirections) {
					if (!path.IsBelong(_currentPlane, nextPlane) ||
						path.IsValid(_moveDirection, nextDir))
						continue;

					MakeTurn();
					return;
				}

				Vector3? shift = null;
				foreach (var shiftData in PlaneShifts) {
					if (!shiftData.IsSame(_currentPlane, nextPlane, nextDir))
						continue;

					shift = shiftData.Shift;
					break;
				}

				// Stays null unless nextDir equals the normal of the current plane, because of how
				// PlaneShifts entries match.
				_platformShift = shift;

				if (nextDir == cp) {
					// Starts from the last platform, lifted by the offset and pulled back half a
					// platform along the new plane's normal.
					var position = LastPlatformPosition + cp * TurnPointPlatformOffset - PlatformSize/2 * np;
					var lastPosition = position;

					// When Utils.AbsEqual does not match np with the movement, the point is pushed
					// 2.5 ball radii along np.
					var shouldOffset = Utils.AbsEqual(np, _moveDirection) == false;
					if (shouldOffset)
						position = position + _ballRadius * np * 2.5f;

					// if last platform offset used - make checks for both last and new platform
					if (shouldOffset && _platformShift.HasValue) {
						// Checks both the shifted slot next to the last platform and the path
						// leaving it, before anything is spawned.
						if (IsPlatformOnAWay(LastPlatformPosition, _platformShift.Value) ||
						    IsPlatformOnAWay(LastPlatformPosition + _platformShift.Value.normalized * PlatformSize * 2,
						        nextDir)) {

							_platformShift = null;
							MakeTurn();
							return;
						}

						// The forced blank consumes the shift inside CreatePlatform. It also
						// resets _requireTurn and moves the counters that the outer SpawnPlatform,
						// which called MakeTurn, still uses.
						SpawnPlatform(true, availableForOutfit: false);
						// Re-arms the same shift so the platform after the forced blank is offset
						// as well.
						_platformShift = shift;
						var nPosition = position + _platformShift.Value.normalized * PlatformSize;

						// Two turn points: the first steers the ball sideways along the shift, the
						// second sends it along nextDir on the new plane.
						CreateTurnPoint(position, (nPosition - position).normalized, _currentPlane, NextPlatformPosition);
						CreateTurnPoint(nPosition, nextDir, nextPlane, NextPlatformPosition + _platformShift.Value.normalized * PlatformSize);
					} else {
						if (IsPlatformOnAWay(LastPlatformPosition, nextDir)) {
							_platformShift = null;
							MakeTurn();
							return;
						}

						// A small nudge along the new plane's normal.
						CreateTurnPoint(position + np * 0.05f, nextDir, nextPlane, NextPlatformPosition);
					}
				}
				else {
					if (IsPlatformOnAWay(NextPlatformPosition, nextDir)) {
						_platformShift = null;
						MakeTurn();
						return;
					}

					// Picks the material for the transition platform; SpawnPlatform applies it to
					// the next blank platform and then clears it.
					foreach (var m in SpecialBlankPlatformsMaterials) {
						if (!m.IsBelong(_currentPlane, nextPlane))
							continue;

						_blankPlatformSpecialMat = m.Mat;
						break;
					}

					var position = NextPlatformPosition + cp * TurnPointPlatformOffset;
					// The second point is also raised by the offset along np plus one ball radius,
					// so the ball is first steered diagonally from the first point onto the new
					// face.
					var nextPosition = NextPlatformPosition + cp * TurnPointPlatformOffset + np * TurnPointPlatformOffset + _ballRadius * np;
					var turnDirection = (nextPosition - position).normalized;
					CreateTurnPoint(position, turnDirection, _currentPlane, NextPlatformPosition);
				    CreateTurnPoint(nextPosition, nextDir, nextPlane, NextPlatformPosition);
				}

				_moveDirection = nextDir;
			}
			// Reached only after a turn has been placed, so the zoom history sees the counter
			// restart here.
			noTurnCounter = 0;
			_currentPlane = nextPlane;
		}

		/// <summary>
		/// Compares two history entries, taken 10 and 13 places into the last AmountOfPlatforms
		/// spawns. Example: 50 entries with AmountOfPlatforms 20 give indices 40 and 43. Small
		/// histories give negative indices and return early.
		/// </summary>
		private void ZoomInOutOnUpOrDownPlatforms() {
			float animationTime = 1f;
			int count = noTurnArrayList.Count;
			int min = count - AmountOfPlatforms + _preStepMinTemp;
			int max = count - AmountOfPlatforms + _preStepMaxTemp;
			if (noTurnArrayList == null || count <= min || count <= max || min < 0 || max < 0)
				return;

			// Zooming is re-evaluated when the counter rose between the two entries, or the speed
			// is at most 2 or at least 4.9. Below 2 it zooms in, at 4 or more it zooms out, and
			// otherwise it uses the normal view.
			if ((int)noTurnArrayList[min] < (int)noTurnArrayList[max] || Player.Speed <= 2f || Player.Speed >= 4.9f) {
				float previousZoom = ZoomOutNeeded;
				if (Player.Speed < 2.0f) {
					ZoomOutNeeded = FieldOfViewZoomIn;
					_preStepMinTemp = kPreStepBaseMin;
					_preStepMaxTemp = kPreStepBaseMax;
				}
				else if (Player.Speed >= 4.0f) {
					ZoomOutNeeded = FieldOfViewZoomOut;
					_preStepMinTemp = kPreStepBaseMin;
					_preStepMaxTemp = kPreStepBaseMax;
				}
				else {
					ZoomOutNeeded = FieldOfViewNormal;
					_preStepMinTemp = kPreStepBaseMin;
					_preStepMaxTemp = kPreStepBaseMax;
				}

				// Skipping an unchanged target keeps the tween from being restarted every frame.
				if (Mathf.Approximately(previousZoom, ZoomOutNeeded))
					return;

				Camera.main.DOFieldOfView(ZoomOutNeeded, animationTime).OnComplete(delegate {
				});
			}
		}

		/// <summary>
		/// The integer Range excludes its upper bound, so 5 and 10 give a delay of 5 to 9.
		/// </summary>
		private int GetScoreGemChangeDelay() {
			return UnityEngine.Random.Range(MinGemDensity, MaxGemDensity);
		}

		private int GetPathChangeDelay() {
			return UnityEngine.Random.Range(MinTurnoverPlatforms, MaxTurnoverPlatforms);
		}

		/// <summary>
		/// Refills the queue to AmountOfPlatforms + 1 before releasing. Example: with 18 platforms
		/// and a limit of 20, three are spawned.
		/// </summary>
		private void OnPlatformContact(Platform platform) {
			_lastContactedPlatform = platform;

			for (int i = ActivePlatforms.Count; i <= AmountOfPlatforms; i++)
				SpawnPlatform(availableForOutfit: true);

			ReleasePlatform();
		}

		/// <summary>
		/// Dequeues from the head while PathIdx &lt;= Player.PathPosition -
		/// PlatformDestructionOffset; with position 30 and offset 5, indices up to 25 go. Peek
		/// needs a non-empty queue, which OnPlatformContact refills just before this call.
		/// </summary>
		private void ReleasePlatform() {
			var platform = ActivePlatforms.Peek();
			while (platform.PathIdx <= Player.PathPosition - PlatformDestructionOffset) {
				ActivePlatforms.Dequeue();
				// Colored platforms leave the queue but stay in the scene, unless the revive flag
				// is set; the first colored platform trashed that way clears the flag.
				if(platform.IsColored == false || _destoryColorQueueAfterRevive) {
					if(platform.IsColored) {
						_destoryColorQueueAfterRevive = false;
					}
					platform.transform.parent = PlatformsTrashParent;
					// The slide runs 20 units back against the platform's own movement direction.
					platform.gameObject.transform.DOMove(platform.gameObject.transform.position - platform.MoveDirection * 20f, 1.5f);
				}
				platform = ActivePlatforms.Peek();
			}
		}

		protected void SpawnPlatform(bool forceBlank = false, bool availableForOutfit = true) {
			_requireTurn = false;

			// Without special platforms nothing is spawned at all, not even blanks.
			if (SpecialPlatforms == null || SpecialPlatforms.Length == 0) {
				UnityEngine.Debug.LogErrorFormat("No platforms found to spawn");
				return;
			}

			Platform platform;

			var shouldContinueWithSimplePlatforms = false;
			// While either tutorial flag is off, a platform following a turn platform is always
			// blank.
			if (StorageManager.StorageData.IsColorCubeTutorialActivated == false || 
				StorageManager.StorageData.IsPowerUpCubeTutorialActivated == false)
			{
				if (CurrentCreatedPlatform != null)
					shouldContinueWithSimplePlatforms = CurrentCreatedPlatform.IsTurnPlatform;
			}

			if (BlankPlatformsToSpawn > 0 || forceBlank || shouldContinueWithSimplePlatforms) {
				// A turn is due once the path countdown has run out, except for forced blanks.
				_requireTurn = (_pathCounter <= 0 && !forceBlank);
				// A turn right after a special platform is deferred; _pathCounter keeps falling
				// until the next blank spawn makes the turn.
				if (_requireTurn && _rotatableSpawned == false) {
					availableForOutfit = false;
					MakeTurn();
				}

				// A deferred turn's spawn does not use up the blank countdown.
				if (!_rotatableSpawned || !_requireTurn)
					BlankPlatformsToSpawn--;

				var addArrow = false;
				if (!_requireTurn && !forceBlank) {
					// An arrow appears every PathArrowSpawnDensity eligible blanks, but never on
					// the platform just before a turn or on one closed to outfits.
					if ((--_arrowCounter) <= 0 && _pathCounter > 1 && availableForOutfit == true) {
						addArrow = true;
						_arrowCounter = PathArrowSpawnDensity;
					}
				}

				platform = CreatePlatform(BlankPlatform, addArrow);
				_rotatableSpawned = false;
			}
			else {
				// Weighted pick where PlatformSelector gives a non-repeatable prefab weight 0 when
				// it matches the previous special platform.
				var specialPlatform = SpecialPlatforms.RandomElementByWeight(PlatformSelector);
				_lastSpawnedSpecialPlatformObjects = specialPlatform.Platform.gameObject;
				platform = CreatePlatform(specialPlatform.Platform);
				// The +1 makes the maximum reachable: 2 and 7 give a gap of 2 to 7 blanks.
				BlankPlatformsToSpawn = UnityEngine.Random.Range(PlatformMinDistance, PlatformMaxDistance + 1);
				_rotatableSpawned = true;
			}

			// Runs once per spawn, so noTurnArrayList stays aligned with spawn order.
			TrackPathForZoom();

			if (!platform.IsColored && _blankPlatformSpecialMat != null)
				platform.SetMaterial(_blankPlatformSpecialMat);

			platform.AvailableForOutfit = availableForOutfit;
			// Cleared on every spawn, so a transition material affects only one platform.
			_blankPlatformSpecialMat = null;
			_pathCounter--;
			TotalPlatformCounter++;

			if (CurrentCreatedPlatform != null) {
				CurrentCreatedPlatform.NextPlatform = platform;
				if (CurrentCreatedPlatform.NextPlatform.IsColored || CurrentCreatedPlatform.NextPlatform.IsPowerUpCube) {
					// The previous platform's collider is flattened along its local z when the new
					// platform is colored or a power-up cube.
					CurrentCreatedPlatform.CachedBoxCollider.size = new Vector3(1, 1, 0.05f);
				}
				platform.PrevPlatform = CurrentCreatedPlatform;
			}

			CurrentCreatedPlatform = platform;

			_scoreGemsCounter--;

			// Gems skip forced blanks, turn spawns, platforms closed to outfits and power-up
			// cubes; the countdown keeps falling until a platform qualifies.
			if (_scoreGemsCounter <= 0 &&
			    Player != null &&
			    forceBlank == false &&
			    _requireTurn == false &&
			    platform.AvailableForOutfit &&
			    platform.IsPowerUpCube == false) {
				SpawnScoreGem(platform);
			}
		}

		/// <summary>
		/// In landscape, movement along ±y or -z adds 1. In portrait, movement along -z adds 1000,
		/// and ±x, +z or -y adds 1. The large step makes the zoom comparison see a rise.
		/// </summary>
		private void TrackPathForZoom() {
			if (Screen.width > Screen.height) {
				if (Mathf.Approximately(_moveDirection.y, 1) ||
					Mathf.Approximately(_moveDirection.y, -1) ||
					Mathf.Approximately(_moveDirection.z, -1)) {
					noTurnCounter++;
				}
			}
			else {
				if (Mathf.Approximately(_moveDirection.z, -1)) {
					noTurnCounter = noTurnCounter + 1000;
				}
				else if (Mathf.Approximately(_moveDirection.x, 1) ||
					Mathf.Approximately(_moveDirection.x, -1) ||
					Mathf.Approximately(_moveDirection.z, 1) ||
					Mathf.Approximately(_moveDirection.y, -1)) {
					noTurnCounter++;
				}
			}

			noTurnArrayList.Add(noTurnCounter);
		}

		private float PlatformSelector(PlatformData data) {
			if (data.CanRepeat == false && data.Platform.gameObject == _lastSpawnedSpecialPlatformObjects)
				return 0;

			return data.Chance;
		}

		/// <summary>
		/// Resets the gem countdown, then spawns a random gem prefab on the platform, initialized
		/// with that prefab's own Score value.
		/// </summary>
		private void SpawnScoreGem(Platform p) {
			_scoreGemsCounter = GetScoreGemChangeDelay();
			int randomIndex = UnityEngine.Random.Range(0, ScoreGems.Length);
			GameObject instance = Instantiate(ScoreGems[randomIndex].gameObject, p.CachedTransform.position, Quaternion.identity);
			ScoreGem scoreGem = instance.GetComponent<ScoreGem>();
			scoreGem.Initialize(scoreGem.Score, p, ScoreGemsParent);
		}

		/// <summary>
		/// Records the current TotalPlatformCounter, so the next platform created is flagged as the
		/// turn platform. This holds both inside MakeTurn's normal flow and after its nested
		/// SpawnPlatform.
		/// </summary>
		private void CreateTurnPoint(Vector3 pos, Vector3 direction, PlaneType plane, Vector3 alignPos) {
			var point = Instantiate(TurnPointSample.gameObject, pos, Quaternion.identity);
			var tPoint = point.GetComponent<TurnPoint>();
			tPoint.Initialize(direction, ++_turnCounter, TurnPointParent, plane, alignPos, TotalPlatformCounter, CurrentCreatedPlatform);
			_turningPoints.Add(tPoint);
			_lastPlatformTurnIndex = TotalPlatformCounter;
		}

		private Platform CreatePlatform(GameObject prefab, bool showArrow = false) {
			if (_platformShift.HasValue) {
				// Example: LastPlatformPosition (0,0,5) with a left shift places the platform at
				// (-1,0,5).
				NextPlatformPosition = LastPlatformPosition + _platformShift.Value;
				_platformShift = null;
			}

			Platform platform;
			var instance = Instantiate(prefab, NextPlatformPosition, Quaternion.identity);
			platform = instance.GetComponent<Platform>();

			var isTurnPlatform = _lastPlatformTurnIndex == TotalPlatformCounter;
			platform.Initialize(TotalPlatformCounter, PlatformsParent, _moveDirection, _currentPlane, GetPlaneNormal(_currentPlane), Player, showArrow, isTurnPlatform);
			ActivePlatforms.Enqueue(platform);

			if (ColorCubePassed == 0 && platform.IsColored && FirstColorOfColorCube == BaseColor.White) {
				// The color is taken from the rotation one step ahead of the cube's current
				// rotation.
				FirstColorOfColorCube = platform.DetectColorByRotation(NGUIMath.WrapAngle360(platform.Rotation + platform.RotationStep));
				Player.RandomizeColor(FirstColorOfColorCube);
			}
			LastPlatformPosition = NextPlatformPosition;
			// The next slot moves by this platform's own offset along the current movement
			// direction.
			NextPlatformPosition += (platform.GetOffset() * _moveDirection);
			return platform;
		}

		/// <summary>
		/// Swaps the player's first model child for the chosen character, keeping its scale and
		/// animator controller. A MeshExploder is added to the mesh_Base or Base child, and the
		/// name is stored as the selected character.
		/// </summary>
		public void SetCharacter(string i_CharacterName) {
			GameObject selectedCharacter;
			// TryGetValue leaves null for an unknown name, and the ?? then falls back to the
			// default character model.
			CharactersDictionary.Dict.TryGetValue(i_CharacterName, out selectedCharacter);
			selectedCharacter = selectedCharacter ?? CharactersDictionary.CharacterDefault.CharacterModel;

			if (selectedCharacter != null && Player != null) {
				Transform oldModel = Player.ModelContainer.transform.GetChild(0);
				GameObject newModel = Instantiate(selectedCharacter);
				newModel.transform.SetParent(Player.ModelContainer.transform);
				newModel.transform.localPosition = Vector3.zero;
				newModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
				newModel.transform.localScale = oldModel.localScale;
				newModel.GetComponent<Animator>().runtimeAnimatorController = oldModel.GetComponent<Animator>().runtimeAnimatorController;
				// The new model's animator starts disabled.
				newModel.GetComponent<Animator>().enabled = false;
				var loadedModelChild = newModel.transform.Find("mesh_Base");
				if (loadedModelChild == null)
					loadedModelChild = newModel.transform.Find("Base");
				var loadedMeshExploder = loadedModelChild.gameObject.AddComponent<MeshExploder>();
				loadedMeshExploder.shadersAlreadyHandleTransparency = true;
				Player.MeshExploder = newModel.GetComponentInChildren<MeshExploder>();
				newModel.SetLayerRecursively(Player.ModelContainer.layer);
				Destroy(oldModel.gameObject);
			}
			StorageManager.StorageData.SelectedCharacter = selectedCharacter.name;
		}

		private struct ShiftData {
			readonly PlaneType _from;
			readonly PlaneType _to;
			readonly Vector3 _currentDirection;

			public readonly Vector3 Shift;

			public ShiftData(PlaneType from, PlaneType to, Vector3 currentDirection, Vector3 shift) {
				_from = from;
				_to = to;
				_currentDirection = currentDirection;
				Shift = shift;
			}

			public bool IsSame(PlaneType currentPlane, PlaneType newPlane, Vector3 moveDirection) {
				// Matches only when the move direction equals the entry's direction exactly.
				return currentPlane == _from && newPlane == _to && moveDirection == _currentDirection;
			}
		}

		private struct PathData {
			readonly PlaneType _from;
			readonly PlaneType _to;

			readonly KeyValuePair<Vector3, Vector3>[] _forbiddenDirection;

			public PathData(PlaneType from, PlaneType to, KeyValuePair<Vector3, Vector3>[] forbiddenDirection) {
				_from = from;
				_to = to;
				_forbiddenDirection = forbiddenDirection;
			}

			public bool IsBelong(PlaneType currentPlane, PlaneType newPlane) {
				return currentPlane == _from && newPlane == _to;
			}

			/// <summary>
			/// Returns false when the pair of current and new direction is in the forbidden list.
			/// </summary>
			public bool IsValid(Vector3 currentDirection, Vector3 newDirection) {
				foreach (var direction in _forbiddenDirection) {
					if (direction.Key == currentDirection && direction.Value == newDirection)
						return false;
				}
				return true;
			}
		}

		[System.Serializable]
		public class PlatformData {
			public GameObject Platform;
			public float Chance = 1;
			public bool CanRepeat = true;
		}

		[SerializeField]
		public struct SpeedChangeInfo
		{
			public float OriginalSpeed;
			public bool isActive;
		}
	}
}
