using ColorTwist;
using LorvaTor;

/// <summary>
/// Keeps the run's score in StorageData.Score and the diamond total. The high score is left alone
/// during the run: at game over the run's score goes to the level manager, whose Score rule keeps
/// the high score, and the attempt is counted.
/// </summary>
public class ScoreManager : LifeCycleAttacher, ICoreLoopEvents, IGameLoopEvents {
	private static ScoreManager m_Instance;
	/// <summary>
	/// Static, so it counts every game over since the app launched.
	/// </summary>
	private static int s_SessionAttempts;

	public int MultiplicationScoreFactor = 1;

	public static ScoreManager Instance {
		get {
			if (m_Instance == null)
				m_Instance = FindObjectOfType<ScoreManager>();
			return m_Instance;
		}
	}

	/// <summary>
	/// Ahead of the default order, so the other game-over listeners (analytics) see the attempt
	/// counted and the high score settled.
	/// </summary>
	protected override int GetExecutionOrder() {
		return -2000;
	}

	public int SessionAttempts => s_SessionAttempts;

	public int Level => LevelManager.SelectedLevel + 1;

	public void AddScore(int i_Score) {
		StorageManager.StorageData.Score += i_Score;
		SignalProvider.OnScoreUpdate.Dispatch(StorageManager.StorageData.Score);
	}

	public void AddDiamonds(int i_Diamonds, bool i_IsReduced) {
		StorageManager.StorageData.Diamonds += i_IsReduced ? -i_Diamonds : i_Diamonds;
		SignalProvider.OnDiamondsUpdate.Dispatch(StorageManager.StorageData.Diamonds, i_Diamonds, i_IsReduced);
	}

	public void OnCoreLoop_Awake() {
		StorageManager.StorageData.Score = 0;
	}

	public void OnCoreLoop_Start() {
	}

	public void OnCoreLoop_End() {
	}

	public void OnCoreLoop_Update() {
	}

	public void OnCoreLoop_FixedUpdate() {
	}

	public void OnGame_ModeSelection(eGameMode i_GameMode) {
	}

	public void OnGame_Start() {
	}

	public void OnGame_Reset() {
	}

	public void OnGame_Pause() {
	}

	public void OnGame_UnPause() {
	}

	public void OnGame_Continue() {
	}

	public void OnGame_OnGamePreOver() {
	}

	public void OnGame_OnGameOver() {
		StorageManager.StorageData.Attempts++;
		s_SessionAttempts++;
		LevelManager.Score = StorageManager.StorageData.Score;
	}
}
