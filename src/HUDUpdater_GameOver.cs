/*
 * Keeps the in-game HUD labels in step with the stored diamonds, score, high score, attempts and
 * level by reacting to SignalProvider signals. Awake keeps each label's authored text as a format
 * template and subscribes, which needs SignalProvider's Awake to have created the signals already;
 * OnDestroy removes the same five listeners. Updates are animated: a count shrinks, changes its
 * text at the smallest size, then grows back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LorvaTor;
using ColorTwist;

public class HUDUpdater_GameOver : MonoBehaviour
{

    StorageData StorageData
    {
        get { return LorvaTor.Singleton<Managers>.Instance.Global.Storage.StorageData; }
    }

    public Text TextDiamonds;
    public Text TextDiamondsReducer;
    public Text TextScore;
    public Text TextHighScore;
    public Text Attempts;
    public Text TextLevel;

    private string m_TextHighScoreFormat;
    private string m_TextAttemptsFormat;
    private string m_TextLevelFormat;
    private Color m_TextDiamondsColorOrginal;

    void Awake()
    {

        // The authored text is used as a string.Format pattern, so the value appears only where it
        // holds {0}; a label reading "Best: {0}" becomes "Best: 57".
        m_TextHighScoreFormat = TextHighScore.text;
        m_TextAttemptsFormat = Attempts.text;
        m_TextLevelFormat = TextLevel.text;

        m_TextDiamondsColorOrginal = TextDiamonds.color;

        SignalProvider.OnDiamondsUpdate.AddListener(OnDiamondsUpdate);
        SignalProvider.OnDiamondsFlicker.AddListener(OnDiamondsFlicker);
        SignalProvider.OnScoreUpdate.AddListener(OnScoreUpdate);
        SignalProvider.OnLevelUpdate.AddListener(OnLevelUpdate);
        SignalProvider.OnGameStart.AddListener(OnGameStart);
    }

    void OnDestroy()
    {

        SignalProvider.OnDiamondsUpdate.RemoveListener(OnDiamondsUpdate);
        SignalProvider.OnDiamondsFlicker.RemoveListener(OnDiamondsFlicker);
        SignalProvider.OnScoreUpdate.RemoveListener(OnScoreUpdate);
        SignalProvider.OnLevelUpdate.RemoveListener(OnLevelUpdate);
        SignalProvider.OnGameStart.RemoveListener(OnGameStart);
    }
    private void OnGameStart()
    {

        TextDiamonds.text = StorageData.Diamonds.ToString();
        TextScore.text = StorageData.Score.ToString();
        TextHighScore.text = string.Format(m_TextHighScoreFormat, StorageData.HighScore);
        Attempts.text = string.Format(m_TextAttemptsFormat, StorageData.Attempts);
        TextLevel.text = string.Format(m_TextLevelFormat, ScoreManager.Instance.Level);
    }

    public Tweener DOFlicker(Text i_Target, Color i_TargetColor, Color i_ColorOrginal, float i_Duration)
    {
        // Runs two color tweens back to back, each i_Duration long. Only the first is returned,
        // and targeting the Text lets a kill on that Text stop it.
        var result = i_Target.DOColor(i_TargetColor, i_Duration)
        .OnComplete(() =>
        {
            i_Target.DOColor(i_ColorOrginal, i_Duration);
        })
        .SetTarget(i_Target);

        return result;
    }

    private void OnDiamondsFlicker()
    {
        float duration = 0.2f;

        DOFlicker(TextDiamonds, Color.red, m_TextDiamondsColorOrginal, duration);

    }
    private void OnDiamondsUpdate(int i_TotalDiamonds, int i_DiamondsAmount, bool i_IsReduced)
    {

        // With a total of 120, an amount of 5 and a reduction, the floating label reads "-5" and
        // the counter ends at "120".
        TextDiamondsReducer.text = i_IsReduced ? ("-" + i_DiamondsAmount) : ("+" + i_DiamondsAmount);

        float duration = 0.6f;

        TextDiamondsReducer.DOFade(1f, duration);

        DOFlicker(TextDiamondsReducer, Color.red, m_TextDiamondsColorOrginal, duration);

        // The fade-out starts once the 0.6 second fade-in has finished, so the label shows for
        // about 1.2 seconds in all.
        DOVirtual.DelayedCall(duration, () => TextDiamondsReducer.DOFade(0f, duration));

        // The total is written only when the shrink completes, 0.3 seconds in, so the old count
        // stays until the label is at its smallest.
        TextDiamonds.transform.DOScale(0.85f, 0.3f).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            TextDiamonds.text = i_TotalDiamonds.ToString();
            TextDiamonds.transform.DOScale(1f, 0.3f);
        });


    }
    private void OnScoreUpdate(int i_NewScore)
    {
        TextScore.transform.DOScale(0.85f, 0.3f).OnComplete(() =>
        {
            // Reads the stored score when the shrink finishes rather than using i_NewScore.
            TextScore.text = StorageData.Score.ToString();
            TextScore.transform.DOScale(1f, 0.3f);
        });


    }
    private void OnLevelUpdate(int i_NewLevel)
    {
        TextLevel.text = string.Format(m_TextLevelFormat, i_NewLevel.ToString());

        TextLevel.transform.DOScale(0.85f, 0.3f).OnComplete(() =>
        {
            TextLevel.text = string.Format(m_TextLevelFormat, i_NewLevel.ToString());
            TextLevel.transform.DOScale(1f, 0.3f);
        });

    }

}
