/*
 * Settings screen whose music, SFX and vibration toggles reflect the global storage data. Each
 * click handler only inverts one stored flag; the toggles are redrawn from storage in Init and
 * whenever the storage value-changed event arrives, so the icons follow the data and not the
 * clicks.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

public class Screen_Settings : MenuScreenBase, IStorageEvents
{
    [NotNull]
    public ImageToggle MusicButtonToggle;
    [NotNull]
    public ImageToggle SFXButtonToggle;
    [NotNull]
    public ImageToggle VibrationButtonToggle;

    protected override void Init()
    {
        base.Init();

        SetStates();
    }

    public void OnMusicButtonClick()
    {
        Singleton<Managers>.Instance.Global.Storage.StorageData.IsMusicMuted = !Singleton<Managers>.Instance.Global.Storage.StorageData.IsMusicMuted;
    }

    public void OnSFXButtonClick()
    {
        Singleton<Managers>.Instance.Global.Storage.StorageData.IsSFXMuted = !Singleton<Managers>.Instance.Global.Storage.StorageData.IsSFXMuted;
    }

    public void VibrationButtonClick()
    {
        Singleton<Managers>.Instance.Global.Storage.StorageData.IsVibrationOn = !Singleton<Managers>.Instance.Global.Storage.StorageData.IsVibrationOn;
    }

    private void SetStates()
    {
        // The music and SFX toggles show the inverse of their muted flags, while vibration shows
        // its flag directly.
        MusicButtonToggle.Set(!Singleton<Managers>.Instance.Global.Storage.StorageData.IsMusicMuted);
        SFXButtonToggle.Set(!Singleton<Managers>.Instance.Global.Storage.StorageData.IsSFXMuted);
        VibrationButtonToggle.Set(Singleton<Managers>.Instance.Global.Storage.StorageData.IsVibrationOn);
    }

    public void OnStorage_DataSaved()
    {
    }

    public void OnStorage_DataLoaded(StorageData i_StorageData)
    {
    }

    public void OnStorage_DataValueChanged(StorageData i_StorageData)
    {
        Debug.Log("OnStorage_DataValueChanged");
        // Redraws all three toggles on any change, including changes made from other screens.
        SetStates();
    }
}
