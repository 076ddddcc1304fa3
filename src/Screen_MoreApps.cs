/*
 * Menu screen with a sound button, a rate button, a restart button and two store buttons. Button
 * wiring and the sound icon are set once in Init, while the store pair is redrawn on every Open
 * from two consecutive PelteNixList entries at a random start. The sound icon is also refreshed
 * whenever the storage value-changed event arrives, rather than in the click handler.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using GameAnalyticsSDK;
using Sirenix.Utilities;
using Random = UnityEngine.Random;

public class Screen_MoreApps : MenuScreenBase, IStorageEvents
{
    [Header("Sound")]
    [NotNull]
    public ExtendedButton SoundButton;
    [NotNull]
    public ImageToggle SoundImageToggle;

    [Header("Store")]
    [NotNull]
    public ExtendedButton StarButton;
    [NotNull]
    public Image StoreImage;
    [NotNull]
    public ExtendedButton StoreButton;
    [NotNull]
    public Image StoreImage2;
    [NotNull]
    public ExtendedButton StoreButton2;
    
    [NotNull]
    public ExtendedButton RestartButton;

    protected override void Init()
    {
        base.Init();

        SetImageToggleState();
        SetButtons();
    }

    public override void Open()
    {
        base.Open();
        shuffleStoreButtons();
    }

    protected override void OnScreenCloseEnd()
    {
        base.OnScreenCloseEnd();
    }

    private void SetImageToggleState()
    {
        // The toggle shows "on" when music is not muted; the icon ignores the SFX flag.
        SoundImageToggle.Set(!StorageManager.StorageData.IsMusicMuted);
    }

    private void SetButtons()
    {
        // These calls add listeners without clearing first, so they run only from Init.
        RestartButton.onClick.AddListener(GameSceneManager.ReloadMainScene);
        SoundButton.onClick.AddListener(OnSoundButtonClick);
        // The star button opens this game's own store page and logs an analytics event under the
        // game name.
        setStarButton(StarButton);
    }
    
    private void shuffleStoreButtons()
    {
        // Two entries are needed so the two buttons can differ; with fewer, an error is logged and
        // both buttons keep their previous setup.
        if (GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count < 2)
        {
            Debug.LogError("Please check the GameSettings sprites/store link. We need at least 2.");
            return;
        }

        var index = Random.Range(0, GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
        setStoreButton(StoreButton, index, StoreImage);

        // Wraps to the start: with 3 entries and a first index of 2, the second button gets index
        // 0.
        index = (index + 1) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count;
        setStoreButton(StoreButton2, index, StoreImage2);
    }
    
    private void setStarButton(Button i_StoreButton)
    {
        i_StoreButton.onClick.RemoveAllListeners();
        i_StoreButton.onClick.AddListener(() =>
        {
            Utils.OpenUrlStore(GlobalConfig<GameSettings>.Instance.About.GooglePlayId, GlobalConfig<GameSettings>.Instance.About.AppStoreId);
            AnalyticsManager.LogEvent("Impression", "OpenUrl", GlobalConfig<GameSettings>.Instance.General.GameName, 0);
        });
    }
    
    private void setStoreButton(Button i_StoreButton, int i_ID, Image i_StoreImage = null)
    {
        if (i_ID < GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count)
        {
            // The image is optional; with null, only the click action is replaced.
            if (i_StoreImage != null)
            {
                i_StoreImage.sprite = GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].Sprite;
            }

            // Clearing first matters because this runs on every Open; without it, one click would
            // open every store assigned so far.
            i_StoreButton.onClick.RemoveAllListeners();
            i_StoreButton.onClick.AddListener(() =>
            {
                Utils.OpenUrlStore(GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].AndroidStoreId, GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].iOSStoreId);
                AnalyticsManager.LogEvent("Impression", "OpenUrl", GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].Name, 0);
            });
        }
        else
        {
            // Indices from shuffleStoreButtons are always in range, so this branch is reached only
            // by other calls.
            Debug.LogError("Index is greater than the PelteNixList count");
        }
    }

    private void OnSoundButtonClick()
    {
        // The two flags are flipped separately, so if they differ they stay different: music muted
        // and SFX on becomes music on and SFX muted.
        StorageManager.StorageData.IsMusicMuted = !StorageManager.StorageData.IsMusicMuted;
        StorageManager.StorageData.IsSFXMuted = !StorageManager.StorageData.IsSFXMuted;
    }

    public void OnStorage_DataSaved()
    {
        
    }

    public void OnStorage_DataLoaded(StorageData i_StorageData)
    {
    }

    public void OnStorage_DataValueChanged(StorageData i_StorageData)
    {
        // Redraws the sound icon whenever a stored value changes, including after this screen's
        // own sound click.
        SetImageToggleState();
    }
}
