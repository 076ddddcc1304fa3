using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Adds one flag to the base manager.
/// </summary>
public class GameManager : GameManagerBase
{
    [ReadOnly]
    public bool IsStartGameImmediately;
}
