/*
 * Wraps a UnityAction so it can be serialized and passed around, then either attached to a
 * Button's onClick or called directly. Both static helpers do nothing when the button, the wrapper
 * or its action is null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// Implements a callback unity action using the button onClick mechanics
/// </summary>
[System.Serializable]
public class ButtonCallback
{
    public UnityAction UnityActionCallback;

    public ButtonCallback(UnityAction i_Callback)
    {
        UnityActionCallback = i_Callback;
    }

    public static void AddCallback(Button i_Button, ButtonCallback i_ButtonCallback)
    {
        if (i_Button != null && i_ButtonCallback != null && i_ButtonCallback.UnityActionCallback != null)
        {
            i_Button.onClick.AddListener(i_ButtonCallback.UnityActionCallback);
        }
    }

    public static void Invoke(ButtonCallback i_ButtonCallback)
    {
        if (i_ButtonCallback != null && i_ButtonCallback.UnityActionCallback != null)
        {
            i_ButtonCallback.UnityActionCallback();
        }
    }
}
