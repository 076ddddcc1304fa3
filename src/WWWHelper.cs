/*
 * Fetches a short text file over HTTP in a coroutine on this component, so the component must be
 * active. Each request is stored in m_WWW.
 */
using UnityEngine;
using System.Collections;
using System;
using LorvaTor;
using UnityEngine.Networking;

public class WWWHelper : MonoBehaviour
{
    UnityWebRequest m_WWW;

    public void GetFacebookVersion(Action<string> i_Callback)
    {
        StartCoroutine(
            GetText("http://www.peltenix.com/Version.txt"
            , i_Callback));
    }

    IEnumerator GetText(string i_URL, Action<string> i_Callback)
    {
        m_WWW = UnityWebRequest.Get(i_URL);
        yield return m_WWW.SendWebRequest();

        // On a network error, the error is logged and the callback is skipped. Otherwise the body
        // is logged and passed to the callback. The request is disposed in both cases.
        if (m_WWW.isNetworkError)
        {
            Debug.LogError(m_WWW.error);
        }
        else
        {
            Debug.LogError(m_WWW.downloadHandler.text);

            i_Callback.InvokeSafe(m_WWW.downloadHandler.text);
        }

        m_WWW.Dispose();
    }
}
