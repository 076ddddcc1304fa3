/*
 * Mirrors GiftBase state onto the gift's UI: the waiting and ready callbacks copy the progress
 * value into the fill image and the remaining-time string into the label, and the glow turns on
 * when the gift becomes ready and off at awake and on reset.
 */
using UnityEngine;
using UnityEngine.UI;


public class Gift : GiftBase
{
    [NotNull]
    public Text Text;
    [NotNull]
    public Image Progress;
    [NotNull]
    public Image Glow;

    public override void OnCoreLoop_Awake()
    {
        base.OnCoreLoop_Awake();
        Glow.enabled = false;
    }

    protected override void WaitingForGift()
    {
        base.WaitingForGift();
        UpdateReferences();
    }

    protected override void GiftReady()
    {
        base.GiftReady();
        UpdateReferences();
        Glow.enabled = true;
    }

    private void UpdateReferences()
    {
        // Image.fillAmount is clamped to 0–1, so this value acts as a fraction.
        Progress.fillAmount = m_ProgressPercentage;
        Text.text = m_TimeRemainingText;
    }

    public override void ResetGiftTime()
    {
        base.ResetGiftTime();
        Glow.enabled = false;
    }
}
