/*
 * Project-level subclass that adds nothing to MenuManagerBase.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

public class MenuManager : MenuManagerBase 
{
}
