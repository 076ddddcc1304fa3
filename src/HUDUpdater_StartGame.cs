/*
 * Fills the start screen's diamond, high score and attempt labels from storage whenever the
 * game-start signal fires. The last two use each label's authored text, captured in Awake, as the
 * format template.
 */
using UnityEngine;
using UnityEngine.UI;
using ColorTwist;

public class HUDUpdater_StartGame : MonoBehaviour
{

    StorageData StorageData
    {
        get { return LorvaTor.Singleton<LorvaTor.Managers>.Instance.Global.Storage.StorageData; }
    }

    public Text TextDiamonds;
    public Text TextHighScore;
    public Text Attempts;

    private string m_TextHighScoreFormat;
    private string m_TextAttemptsFormat;

    protected void Awake()
    {
        m_TextHighScoreFormat = TextHighScore.text;
        m_TextAttemptsFormat = Attempts.text;

        // Subscribing in Awake needs the signal to exist, so SignalProvider's Awake must already
        // have run.
        SignalProvider.OnGameStart.AddListener(OnGameStart);
    }

    protected void OnDestroy()
    {
        SignalProvider.OnGameStart.RemoveListener(OnGameStart);
    }

    private void OnGameStart()
    {
        TextDiamonds.text = LorvaTor.Singleton<LorvaTor.Managers>.Instance.Global.Storage.StorageData.Diamonds.ToString();
        TextHighScore.text = string.Format(m_TextHighScoreFormat, StorageData.HighScore);
        Attempts.text = string.Format(m_TextAttemptsFormat, StorageData.Attempts);
    }

}
