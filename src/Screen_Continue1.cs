/*
 * Continue screen that writes the current score and high score from LevelManager into its labels
 * each time it opens; both continue handlers just log a message.
 */
using LorvaTor;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Screen_Continue1 : MenuScreenBase
{
    public Text ScoreText;
    public Text HighScoreText;

    public override void Open()
    {
        base.Open();
        ScoreText.text = LevelManager.Score.ToString();
        HighScoreText.text = LevelManager.HighScore.ToString();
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
