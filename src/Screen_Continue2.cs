using LorvaTor;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// PressedClose decides the outcome when the screen finishes closing: false continues the game,
/// true ends it.
/// </summary>
public class Screen_Continue2 : MenuScreenBase
{
    public float ProgressBarDuration = 5.0f;

    [NotNull]
    public Button AdsVideoButton;

    [NotNull]
    public Image ProgressBar;

    private bool PressedClose = false;
    private float m_ProgressBarWidth;

    protected override void GamePlayReset()
    {
        base.GamePlayReset();
        m_ProgressBarWidth = ProgressBar.rectTransform.sizeDelta.x;

        AdsVideoButton.onClick.RemoveAllListeners();
        AdsVideoButton.onClick.AddListener(ContinueWithVideo);

        CloseButton.onClick.AddListener(() => 
        {
            PressedClose = true;
        });
    }

    /// <summary>
    /// Each opening starts undecided, with the bar back at its full width.
    /// </summary>
    protected override void OnScreenOpenStart()
    {
        base.OnScreenOpenStart();
        PressedClose = false;
        ProgressBar.rectTransform.sizeDelta = new Vector2(m_ProgressBarWidth, ProgressBar.rectTransform.sizeDelta.y);
    }

    protected override void OnScreenOpenEnd()
    {
        base.OnScreenOpenEnd();

        // The bar shrinks to zero width over ProgressBarDuration. SetUpdate(true) runs it on
        // unscaled time, so it keeps counting while timeScale is 0. When it runs out, the player
        // gets game over, unless Close was pressed and already ended the game.
        ProgressBar.rectTransform.DOSizeDelta(new Vector2(0, ProgressBar.rectTransform.sizeDelta.y), ProgressBarDuration).SetEase(Ease.Linear).SetUpdate(true).OnComplete(
            () =>
            {
                if (!PressedClose)
                {
                    PressedClose = true;
                    Close();
                }
            });
    }

    protected override void OnScreenCloseEnd()
    {
        base.OnScreenCloseEnd();
        // The countdown ends with the screen, even one that started after a choice made while the
        // screen was opening.
        ProgressBar.rectTransform.DOKill();

        // Only the reward-video path closes with PressedClose still false.
        if (!PressedClose)
        {
            GameManager.OnGame_Continue();
        }
        else
        {
            GameManager.OnGame_OnGameOver();
        }
    }

    /// <summary>
    /// Goes to game over directly without closing this screen.
    /// </summary>
    public void NoContinue()
    {
        GameManager.OnGame_OnGameOver();
    }

    public void ContinueWithVideo()
    {
        Debug.LogError("Continue With RewardVideo");
        // Pausing stops the countdown so its OnComplete cannot close into game over while the
        // video plays.
        PauseProgressBar();
        Singleton<Managers>.Instance.Global.Ads.ShowRewardVideo((string i_Network) =>
        {
            Close();
        });
        
    }

    private void PauseProgressBar()
    {
        // Pauses tweens whose target is the Image or the RectTransform. DOSizeDelta targets the
        // RectTransform.
        ProgressBar.DOPause();
        ProgressBar.rectTransform.DOPause();
    }
}
