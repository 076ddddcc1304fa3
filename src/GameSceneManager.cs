/*
 * Project-level scene manager subclass with no added members or overrides.
 */
using DG.Tweening;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

[ExecutionOrder(-1)]
public class GameSceneManager : GameSceneManagerBase
{
}
