using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LorvaTor
{
    /// <summary>
    /// Button that also raises events on press and release, not just on click.
    /// </summary>
    public class ExtendedButton : Button
    {
	    // E X T E N S I O N S    V A R I A B L E S
	    public UnityEvent onDown = new UnityEvent();
	    public UnityEvent onUp = new UnityEvent();

	    // E X T E N S I O N S    F U N C T I O N S
	    public override void OnPointerDown(PointerEventData eventData)
	    {
		    // Base first so the button's visual state updates before listeners run.
		    base.OnPointerDown(eventData);
		    onDown.Invoke();
	    }
	    public override void OnPointerUp(PointerEventData eventData)
	    {
		    base.OnPointerUp(eventData);
		    onUp.Invoke();
	    }
    } // E N D    O F    C L A S S
} // E N D    N A M E    S P A C E
