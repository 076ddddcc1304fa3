/*
 * Binds a UI Button to one method picked by name in the inspector and calls it through reflection
 * when the button is clicked. Subclasses supply the candidate methods through EventMethods,
 * usually the methods of one interface that they implement. Awake caches the Button and Text
 * components before OnEnable wires the listener, and OnDisable unwires it. Changing the choice in
 * the inspector rewires the button, relabels it and renames the GameObject.
 */
using UnityEngine;
using System.Reflection;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System.Linq;
using UnityEngine.UI;
using LorvaTor;
using UnityEngine.Events;

public class ButtonBehaviour : SerializedMonoBehaviour
{
    [ValueDropdown("FunctionNames")]
    [OnValueChanged("onButtonActionChanged")]
    public string FunctionName;

    private Button m_Button;
    private Text m_Text;
    /// <summary>
    /// Has no value here, so a subclass must override it; the dropdown and the binding both read
    /// it.
    /// </summary>
    protected virtual MethodInfo[] EventMethods { get; }

    /// <summary>
    /// Keeps the exact delegate that was added, because RemoveListener only removes that same
    /// instance.
    /// </summary>
    private UnityAction m_PrevButtonEvent;

    ValueDropdownList<string> FunctionNames
    {
        get
        {
            ValueDropdownList<string> functions = new ValueDropdownList<string>();
            // Lists names only, so overloads appear more than once and all map to the first match
            // at bind time.
            EventMethods.ForEach(method => functions.Add(method.Name));

            return functions;
        }
    }

    /// <summary>
    /// Calls OnValidate so that m_Button and m_Text are cached at runtime too, before OnEnable
    /// runs.
    /// </summary>
    private void Awake()
    {
        OnValidate ();
    }

    [Button("Simulate Click")]
    private void Click ()
    {
        this.m_Button.onClick.InvokeSafe ();
    }

    private void OnValidate()
    {
        if (this.m_Button == null)
        {
            this.m_Button = GetComponent<Button>();
        }

        if (this.m_Text == null)
        {
            this.m_Text = GetComponentInChildren<Text>();
        }
    }
    
    private void OnEnable()
    {
        onButtonActionChanged();
    }

    private void OnDisable()
    {
        removeClickListener();
    }

    private void removeClickListener()
    {
        if (m_PrevButtonEvent != null) this.m_Button.onClick.RemoveListener(m_PrevButtonEvent);
    }

    private void onButtonActionChanged ()
    {
        // When several methods share FunctionName, only the first one in EventMethods is bound.
        MethodInfo m = EventMethods.FirstOrDefault(method => method.Name == FunctionName);

        if (m != null)
        {
            string name = m.Name;
            this.m_Text.text = name;
            this.name = name;
            // Drop the old delegate first, or each change of FunctionName would add one more
            // listener.
            removeClickListener ();
            // Every parameter is passed as null, so value-type parameters get their default value.
            this.m_PrevButtonEvent = () => m.Invoke (this, new object [m.GetParameters().Length]);
            this.m_Button.onClick.AddListener(this.m_PrevButtonEvent);
        }
        else
        {
            Debug.LogErrorFormat("ButtonBehaviour not set on GameObject: {0}", name);
        }
    }
}
