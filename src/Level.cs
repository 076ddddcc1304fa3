/*
 * Empty MonoBehaviour that serves as the level type listed in LevelManagerLocal.
 */
using LorvaTor;
using UnityEngine;

public class Level : MonoBehaviour
{
}
