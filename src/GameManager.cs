using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Adds one flag to the base manager, joins the game loop's events to the run and its screens, and holds game
/// time while the game is paused.
/// </summary>
public class GameManager : GameManagerBase
{
    [ReadOnly]
    public bool IsStartGameImmediately;

    /// <summary>
    /// A pause, the quit menu's too, holds game time; menus and delayed calls run on unscaled time.
    /// </summary>
    public override void OnCoreLoop_Update()
    {
        base.OnCoreLoop_Update();
        Time.timeScale = GameState == eGameState.Paused || GameState == eGameState.QuitMenuOpened ? 0f : 1f;
    }

    public override void OnGame_Start()
    {
        base.OnGame_Start();
        ColorTwist._GameManager.Instance.StartGame();
    }

    /// <summary>
    /// Brings back the ball that PlayerBall.Kill hid.
    /// </summary>
    public override void OnGame_Continue()
    {
        base.OnGame_Continue();
        ColorTwist._GameManager.Instance.Player.ShowPlayer();
        ColorTwist._GameManager.Instance.Player.ResumePlayer();
    }

    public override void OnGame_OnGamePreOver()
    {
        base.OnGame_OnGamePreOver();
        MenuManager.OpenMenuScreen("Screen_Continue2");
    }

    /// <summary>
    /// The screen opens after the listeners, so it shows the score they settled.
    /// </summary>
    public override void OnGame_OnGameOver()
    {
        base.OnGame_OnGameOver();
        MenuManager.OpenMenuScreen("Screen_GameOver");
    }
}
