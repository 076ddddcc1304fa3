/*
 * Builds analytics detail text from the stored data and ScoreManager, and reports a level event at
 * game start and at game over. The detail object is replaced before each of the three base calls.
 * The high score, or the final score, is sent as the level name.
 */
using LorvaTor;
using UnityEngine;

[ExecutionOrder(-1700)]
public class AnalyticsManager : AnalyticsManagerBase 
{
	/// <summary>
	/// Holds no state. Each property reads the live storage and score values when it is read, so
	/// the text matches the data at that moment.
	/// </summary>
	public struct AnalyticsDetails : IAnalyticsDetails 
	{
		StorageData StorageData
		{
			get => Managers.Instance.Global.Storage.StorageData;
		}

		string IAnalyticsDetails.m_GameLaunchDetails
		{
			get => $"GameLaunch-Project: {StorageData.GameLaunch} HighScore: {StorageData.HighScore} TotalAttempts: {StorageData.Attempts} TotalVideosWatched: {StorageData.TotalVideosWatched}";
		}

		string IAnalyticsDetails.m_ScoreDetails
		{
			get => $"CurrentScore: {StorageData.Score} HighScore: {StorageData.HighScore} SessionAttempts: {ScoreManager.Instance.SessionAttempts} TotalAttempts: {StorageData.TotalSessionAttempts} TotalVideosWatched: {StorageData.TotalVideosWatched}";
		}

		string IAnalyticsDetails.m_SessionDetails
		{
			get => $"CurrentScore: {StorageData.Score} SessionAttempts: {ScoreManager.Instance.SessionAttempts} TotalAttempts: {StorageData.TotalSessionAttempts}";
		}
	}

	public override void OnInit_AppLaunch()
	{
		m_AnalyticsDetails = new AnalyticsDetails();

		base.OnInit_AppLaunch(); 
	}

	public override void OnGame_Start()
	{
		m_AnalyticsDetails = new AnalyticsDetails();

		base.OnGame_Start();

		// The level name is the stored high score as text. For example, a high score of 42 gives
		// the level "42".
		OnLevel_Start(new LevelData(StorageManager.StorageData.HighScore.ToString()));
	}

	public override void OnGame_OnGameOver()
	{
		m_AnalyticsDetails = new AnalyticsDetails();

		base.OnGame_OnGameOver();

		// The fail event uses the run's score as the level name, unlike the high score used at
		// start.
		OnLevel_Fail(new LevelData(StorageManager.StorageData.Score.ToString()));
	}
}
