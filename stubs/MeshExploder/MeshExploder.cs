// Stand-in for the Mesh Exploder plug-in's MeshExploder component (not its code): Explode hides the object's renderer, as if its fragments had replaced the mesh; no fragments are made.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	public bool shadersAlreadyHandleTransparency;

	public void Explode()
	{
		Renderer renderer = GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.enabled = false;
		}
	}
}
