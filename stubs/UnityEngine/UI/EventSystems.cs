// Stand-in for Unity's UnityEngine.EventSystems (not Unity's code): pointer event data and the UI behaviour base.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}
