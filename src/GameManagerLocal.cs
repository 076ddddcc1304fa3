/*
 * Odin global config asset loaded from Resources/LocalManagers. It holds two test values, which
 * default to 3 and true.
 */
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using LorvaTor;

[GlobalConfig("Resources/LocalManagers", UseAsset = true)]
[CreateAssetMenu(menuName = "LocalManagers/GameManagerLocal")]
[HideReferenceObjectPicker, HideMonoScript]
public class GameManagerLocal : GlobalConfig<GameManagerLocal>
{
    public int Test1 = 3;
    public bool Test2 = true;
}
