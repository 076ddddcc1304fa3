/*
 * Handles the ball touching a colour cube. A matching colour, god mode or invincibility scores the
 * cube, picks the ball's next colour and blows the cube up. A mismatch kills the ball unless
 * power-up protection is active. The base Platform reaction runs first in both cases.
 */
using LorvaTor;
using UnityEngine;
using DG.Tweening;

namespace ColorTwist
{
    public class ColoredPlatform : Platform
    {
        /// <summary>
        /// Read through the Managers singleton on each access rather than cached.
        /// </summary>
        StorageData StorageData => LorvaTor.Singleton<Managers>.Instance.Global.Storage.StorageData;

        public override void OnBallContact(PlayerBall i_Player)
        {
            base.OnBallContact(i_Player);
            if (i_Player.Color == CurrentColor || _GameManager.Instance.IsGodMode || i_Player.IsInvincible)
            {
                _GameManager.Instance.ColorCubePassed++;
                SoundManager.PlaySFX(SoundManager.SoundFXColorChange);
                if (FloatingNumber != null)
                {
                    // Text and colour are set on the FloatingNumber object itself before it is
                    // cloned, so the copy carries them.
                    FloatingNumber.GetComponent<TextMesh>().text = Score.ToString();
                    FloatingNumber.GetComponent<TextMesh>().color = Utils.ParseColor(_GameManager.Instance.Player.Color);
                    Instantiate(FloatingNumber, i_Player.transform.position, Quaternion.identity);
                }
                ScoreManager.Instance.AddScore(Score);

                // The high-score popup fires at most once while PlayerViewedHighScore stays set,
                // and never while no earlier high score exists.
                if (StorageData.Score > StorageData.HighScore &&
                    StorageData.HighScore > 0 && !_GameManager.Instance.PlayerViewedHighScore)
                {
                    SoundManager.PlaySFX(SoundManager.HighScoreBoom);
                    _GameManager.Instance.PlayerViewedHighScore = true;
                    _GameManagerGUI.Instance.OpenHighScore();
                }

                // With 3 first-stage and 4 second-stage cubes, cubes 1 to 3 give the next cube's
                // one-twist colour, cubes 4 to 7 pick one or two twists at random, and from cube 8
                // on the colour is randomized.
                if (_GameManager.Instance.ColorCubePassed <=
                    _GameManager.Instance.TotalSecondOneOrTwoRotationColorCube +
                    _GameManager.Instance.TotalFirstOneRotationColorCube)
                {
                    var nextColored = GetNextColoredPlatform();
                    if (nextColored == null)
                    {
                        Debug.LogError("ERROR in GetNextColoredPlatform: Didn't find next color cube !, Current: " + name);
                        i_Player.RandomizeColor(BaseColor.Blank);
                    }
                    else if (_GameManager.Instance.ColorCubePassed <= _GameManager.Instance.TotalFirstOneRotationColorCube)
                    {
                        i_Player.Color = nextColored.OneTwistColor;
                    }
                    else
                    {
                        // Integer Random.Range excludes the upper bound, so this is an even choice
                        // between 0 and 1.
                        bool isFirst = Random.Range(0, 2) == 1;
                        i_Player.Color = isFirst ? nextColored.OneTwistColor : nextColored.TwoTwistColor;
                    }
                }
                else
                {
                    i_Player.RandomizeColor(BaseColor.Blank);
                }

                // The explosion starts 0.05 s in and the object is removed at 0.15 s, so the
                // explosion begins before destruction.
                DOVirtual.DelayedCall(0.05f, () => PlatformRenderer.GetComponent<MeshExploder>().Explode());
                Destroy(gameObject, 0.15f);
            }
            else if (!Player.IsPowerUpProtection && i_Player.isActiveAndEnabled)
            {
                // Counts consecutive deaths on the very first colour cube; a death later in the
                // run resets the count.
                if (_GameManager.Instance.ColorCubePassed == 0)
                {
                    _GameManager.s_FirstAttemptFailedCounter++;
                }
                else
                {
                    _GameManager.s_FirstAttemptFailedCounter = 0;
                }
                i_Player.Kill();
            }
        }
    }
}
