/*
 * Game-over screen that, on each opening, writes the score and high score from the global level
 * manager into its labels; both continue handlers just log a message.
 */
using LorvaTor;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Screen_GameOver : MenuScreenBase
{
    public Text ScoreText;
    public Text HighScoreText;

    public override void Open()
    {
        base.Open();
        ScoreText.text = Singleton<Managers>.Instance.Global.Level.Score.ToString();
        HighScoreText.text = Singleton<Managers>.Instance.Global.Level.HighScore.ToString();
    }

    public void ContinueWithVideo()
    {
        Debug.LogError("ContinueWithVideo");
    }

    public void ContinueWithDiamonds()
    {
        Debug.LogError("ContinueWithDiamonds");
    }
}
