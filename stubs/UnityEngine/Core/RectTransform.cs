// Stand-in for Unity's UnityEngine.RectTransform (not Unity's code): a Transform with a UI size.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
	}
}
