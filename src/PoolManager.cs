/*
 * Project-level subclass that adds nothing to PoolManagerBase.
 */
using LorvaTor;
using UnityEngine;

public class PoolManager : PoolManagerBase
{
}
