/*
 * Fills the About screen from the global game settings. The website button opens the configured
 * link, and three store buttons show consecutive PelteNixList entries starting at a random index,
 * wrapping around. All setup runs once in Init, so the random start is chosen only then.
 */
using System;

using Sirenix.OdinInspector;

using LorvaTor;

using UnityEngine;
using UnityEngine.UI;
using Sirenix.Utilities;

public class Screen_About : MenuScreenBase
{
    public Image WebsiteImage;
    public Button WebsiteButton;

    public Image StoreImage;
    public Button StoreButton;

    public Image StoreImage2;
    public Button StoreButton2;

    public Image StoreImage3;
    public Button StoreButton3;

    protected override void Init()
    {
        base.Init();
        
        SetWebsiteButton();
        SetStoreButtons();
    }
    
    private void SetWebsiteButton()
    {
        WebsiteImage.sprite = GlobalConfig<GameSettings>.Instance.About.WebsiteSprite;
        // RemoveAllListeners drops runtime listeners but not ones set in the Inspector, so running
        // setup again does not stack click handlers.
        WebsiteButton.onClick.RemoveAllListeners();
        WebsiteButton.onClick.AddListener(() => {
            // The link is read from settings at click time, not when the listener is added.
            Application.OpenURL(GlobalConfig<GameSettings>.Instance.About.WebsiteLink);
        });
    }

    private void SetStoreButtons()
    {
        // With an empty list, the store buttons keep whatever sprites and listeners they already
        // had.
        if(GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count > 0)
        {
            int randomID = UnityEngine.Random.Range(0, GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
                
            SetStoreButton(StoreImage, StoreButton, randomID);
            // Indices wrap: with 4 entries and a random start of 3, the buttons get 3, 0 and 1;
            // with 2 entries the third button repeats the first.
            SetStoreButton(StoreImage2, StoreButton2, (randomID + 1) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
            SetStoreButton(StoreImage3, StoreButton3, (randomID + 2) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
        }
    }

    private void SetStoreButton(Image i_StoreImage, Button i_StoreButton, int i_ID)
    {
        // Indices coming from SetStoreButtons are already in range; if the check fails, the button
        // is left untouched.
        if(i_ID < GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count)
        {
            i_StoreImage.sprite = GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].Sprite;
            i_StoreButton.onClick.RemoveAllListeners();
            i_StoreButton.onClick.AddListener(() => {
                Utils.OpenUrlStore(GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].AndroidStoreId,GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].iOSStoreId);
            });
        }
    }
}
