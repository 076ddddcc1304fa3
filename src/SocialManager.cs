/*
 * Project-level subclass that adds nothing to SocialManagerBase.
 */
using LorvaTor;
using UnityEngine;

public class SocialManager : SocialManagerBase { }
