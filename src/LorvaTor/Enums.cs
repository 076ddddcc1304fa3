using System;

namespace LorvaTor
{
	public enum eGameMode
	{
		Normal
	}

	public enum eGameState
	{
		Idle,
		Playing,
		Paused,
		GamePreOver,
		GameOver,
		QuitMenuOpened
	}

	public enum eMouseState
	{
		Idle,
		Down,
		Up
	}

	[Flags]
	public enum eMessageBoxButtons
	{
		Ok = 1,
		Yes = 2,
		No = 4,
		Next = 8
	}

	public enum Language
	{
		English,
		Spanish,
		German
	}

	/// <summary>
	/// Home of the PlayerPrefs key names; AdsMediationManager imports it statically.
	/// </summary>
	public static class PlayerPrefsKeys
	{
	}
}
