/*
 * Shows or hides the score object held by the registered HUD references.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class HUDManager : HUDManagerBase
{
    public void ShowScore(bool i_Value)
    {
        HUDRefs.ScoreGameObject.SetActive(i_Value);
    }
}
