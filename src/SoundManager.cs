/*
 * Holds the audio clips for music, UI, purchases, abilities, gems, high score and ball kill, and
 * starts the music when the app launches. Each clip field is marked NotNull with IgnorePrefab, so
 * Odin checks it on scene instances but not on prefab assets.
 */
using Sirenix.OdinInspector;
using LorvaTor;
using UnityEngine;

public class SoundManager : SoundManagerBase
{
	[NotNull(IgnorePrefab = true)]
	public AudioClip MusicFile;
	[NotNull(IgnorePrefab = true)]
	public AudioClip UITapFile;
	[NotNull(IgnorePrefab = true)]
	public AudioClip NotEnoughDiamondsFile;
	[NotNull(IgnorePrefab = true)]
	public AudioClip BoughtCharacterFile;
	[NotNull(IgnorePrefab = true)]
	public AudioClip SoundEffectColorCubeTurn;
	[NotNull(IgnorePrefab = true)]
	public AudioClip AbilitySpeedBoost;
	[NotNull(IgnorePrefab = true)]
	public AudioClip AbilityProtection;
	[NotNull(IgnorePrefab = true)]
	public AudioClip AbilityProtectionPowerDown;
	[NotNull(IgnorePrefab = true)]
	public AudioClip AbilitySlowDown;
	[NotNull(IgnorePrefab = true)]
	public AudioClip AbilityMoneyDouble;
	[NotNull(IgnorePrefab = true)]
	public AudioClip GemMoneyDouble;
	[NotNull(IgnorePrefab = true)]
	public AudioClip GemCollect;
	[NotNull(IgnorePrefab = true)]
	public AudioClip SoundFXColorChange;
	[NotNull(IgnorePrefab = true)]
	public AudioClip HighScoreBoom;
	[NotNull(IgnorePrefab = true)]
	public AudioClip BallKill;

	/// <summary>
	/// At app launch, this runs the base awake step and then starts the music.
	/// </summary>
	public override void OnInit_AppLaunch()
	{
		base.OnCoreLoop_Awake();

		PlayMusic();
	}
}
