/*
 * Project-level subclass that adds nothing to AdsMediationManagerBase.
 */
using LorvaTor;
using UnityEngine;
using static LorvaTor.PlayerPrefsKeys;
using UnityEngine.Events;

public class AdsMediationManager : AdsMediationManagerBase
{

}
