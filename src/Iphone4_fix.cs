/*
 * A component whose Start method does no work.
 */
using UnityEngine;
using UnityEngine.UI;

public class Iphone4_fix : MonoBehaviour
{
    void Start()
    {

    }
}
