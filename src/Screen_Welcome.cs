/*
 * Start screen that opens itself at Start unless OpenOnStart is cleared, starts the game on a tap,
 * and offers settings and a quit confirmation.
 */
using LorvaTor;

using UnityEngine;
using UnityEngine.UI;

public class Screen_Welcome : MenuScreenBase
{
    public bool OpenOnStart = true;

    private void Start()
    {
        if (OpenOnStart)
        {
            Open();
        }
    }

    public override void Open()
    {
        // This override replaces the base Open without calling it, so the screen appears at once
        // at full alpha and scale, with no transition.
        this.gameObject.SetActive(true);
        CanvasGroup.gameObject.SetActive(true);
        CanvasGroup.interactable = true;
        CanvasGroup.alpha = 1;
        Screen.localScale = Vector3.one;
    }
    public override void Close()
    {
        // Only the canvas group's object is hidden; this object stays active.
        CanvasGroup.gameObject.SetActive(false);
    }

    public void TapToStart()
    {
        // The game is told to start before the screen hides itself.
        Singleton<Managers>.Instance.Global.Game.OnGame_Start();

        this.Close();
    }

    public void OpenSettings()
    {
        Singleton<Managers>.Instance.Global.Menu.OpenMenuScreen("Screen_Settings");
    }

    public void CloseGame()
    {
        // The box shows Yes and No; No only closes it, and Yes quits the application, which the
        // Editor ignores.
        Singleton<Managers>.Instance.Global.Menu.MenuScreensRefs.MessageBox.Open("Do you want to quit?",
            MessageBox.Builder().SetActiveButtons(eMessageBoxButtons.Yes | eMessageBoxButtons.No)
                .SetClosingButtons(eMessageBoxButtons.No)
                .SetYesButtonCallBack(() =>
                {
                    Application.Quit();
                }));
    }
}
