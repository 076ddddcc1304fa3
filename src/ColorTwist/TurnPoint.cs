/*
 * Marks where the ball changes heading. It stores the new direction, plane, alignment position and
 * its platform, and the ball reads these on contact.
 */
using UnityEngine;

namespace ColorTwist
{
    //! Point that ball changes its direction on contact
	public class TurnPoint : SceneElementBase
    {
		public Vector3 Direction;
		public int Index;

		public int PlatformIndex;

		public Platform Platform;

		public PlaneType Plane;

		public Vector3 AlignPlatformPos;

		public void Initialize(Vector3 dir, int idx, Transform parent, PlaneType newPlane, Vector3 alignPos, int platformIndex, Platform platform)
		{
			Direction = dir;
			Index = idx;
			PlatformIndex = platformIndex;
			CachedTransform.parent = parent;
			// The index becomes part of the object's name, for example TurnPoint_3.
			name = "TurnPoint_" + idx;
			Plane = newPlane;
			AlignPlatformPos = alignPos;
			Platform = platform;
		}
	}
}
