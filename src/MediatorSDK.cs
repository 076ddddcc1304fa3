/*
 * Restarts the level through the global scene manager's main-scene reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using LorvaTor;

public class MediatorSDK : IMediator
{
    public void RestartLevel()
    {
        Singleton<Managers>.Instance.Global.Scene.ReloadMainScene();
    }
}
