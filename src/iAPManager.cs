/*
 * Project-level subclass that adds nothing to iAPManagerBase.
 */
using LorvaTor;
using UnityEngine;

public class iAPManager : iAPManagerBase { }
