using UnityEngine;
using UnityEngine.SceneManagement;

using LorvaTor;

/// <summary>
/// Mediator to make communication an interface
/// between LorvaTor and The project
/// </summary>
public static class Mediator
{
    /// <summary>
    /// Each read of Instance builds a new MediatorSDK and overwrites this field, so callers never
    /// share one.
    /// </summary>
    private static IMediator _Mediator = null;

    public static IMediator Instance 
    {
        get 
        {
            Debug.LogError("Created MediatorSDK");
            _Mediator = new MediatorSDK();
            return _Mediator;
        }
    }
}
