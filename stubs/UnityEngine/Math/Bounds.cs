// Stand-in for Unity's UnityEngine.Bounds (not Unity's code): an axis-aligned box by centre and size.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Intersects(Bounds o) =>
			min.x <= o.max.x && max.x >= o.min.x &&
			min.y <= o.max.y && max.y >= o.min.y &&
			min.z <= o.max.z && max.z >= o.min.z;
	}
}
