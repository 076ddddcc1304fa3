using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//Generic variable so you can switch between int,float,string,etc band use the same inherintance
public class GenericVariable<T> : ScriptableObject
{
    //Variables

    //Access true value (normal variables unterstand the keyword as type.default)
    public T Value {
        get { return value; }
        set
        {
            // Once set through here, later OnEnable calls no longer reset to DefaultValue. This
            // lasts until the asset is reloaded, since the flag is not serialized.
            m_DisableDefaultValueReset = true;

            // Listeners are notified on every assignment, even when the value is unchanged.
            // OnValueChanged is a plain field, so assigning it with = replaces every other
            // subscriber.
            this.value = value;

            // Send a event to anyone who cares about value updates.
            if (OnValueChanged != null)
                OnValueChanged(value);
        }
    }

    //Event, that is called, when the value of the variable changed
    public UnityAction<T> OnValueChanged;

    //Since scriptable object instances are actually SHARED across the same project, it is important to remember
    //to reset scriptable objects made inside the editor if you require them back to their default value.
    [System.NonSerialized]
    private bool m_DisableDefaultValueReset = false;

    #region Variable Inspector Access
    // We can in Editor set the default values of our variables //
    [SerializeField]
    public T DefaultValue;

    // Actual value of our variables,
    // so we can not overwrite our default value while play mode
    [SerializeField]
    [Header("Don't set this value, it will be resetted to DefaultValue on game start")]
    private T value;
    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////
    //INIT
    private void OnEnable()
    {
        // Reset the value to default when we have enter play mode.
        // In editor with the var attribute we are able to show slider/int fields without implementing each single time a property drawer.
        // This only works if var is a type of UnityEngine.Object or struct.
        // We save our initial value into a copy, so that we never change the common scriptable object asset in editor mode.
        // In build, this has no effect, since all scriptable objects are duplicated as instance (singleton).
        // See http://forum.unity3d.com/threads/modifying-a-scriptableobject-asset-in-the-editor.373129/#post-2490058

        if (!m_DisableDefaultValueReset && !EqualityComparer<T>.Default.Equals(Value, DefaultValue))
        {
            // Goes through the setter, so the reset notifies listeners and sets the flag that
            // blocks further resets. When the value already equals DefaultValue nothing is sent.
            Value = DefaultValue;
        }
    }

    //Destructor - reset the variables to the DefaultValue
    private void OnDestroy()
    {
        // Also notifies any listeners still subscribed.
        Value = DefaultValue;
    }

    ///////////////////////////////////////////////////////////////////////////////////////
    // Methods
    /// <summary>
    /// Set the value of the variable this is attached to, the new value of the variable will be passed to its listeners.
    /// </summary>
    /// <param name="i_Value">The new value of the variable this is attached to.</param>
    public void SetValue(T i_Value)
    {
        Value = i_Value;
    }

    /// <summary>
    /// Set the value of the variable this is attached to.
    /// </summary>
    public void SetValue(GenericVariable<T> i_Value)
    {
        // Copies the other variable's current value once. Later changes to it are not followed.
        Value = i_Value.Value;
    }
}
