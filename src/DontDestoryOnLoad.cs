/*
 * Keeps the first instance's object across scene loads and destroys any later duplicate object at
 * once.
 */
using UnityEngine;

public class DontDestoryOnLoad : MonoBehaviour
{

    static DontDestoryOnLoad m_Instance;

    private void Awake()
    {
        if (m_Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            m_Instance = this;
        }
    }

}
