/*
 * Names four screen edges and adds Transform helpers that replace one local coordinate, keeping
 * the other two.
 */
using UnityEngine;

/// <summary>
/// The screen edge a FlyByTween slides in from.
/// </summary>
public enum eSide {
	Top,
	Right,
	Bottom,
	Left
}

public static class TransformPositionExtensions {
	public static void SetPositionLocalX(this Transform i_Transform, float i_X) {
		// localPosition gives a copy, so the edit counts only once it is assigned back.
		Vector3 position = i_Transform.localPosition;
		position.x = i_X;
		i_Transform.localPosition = position;
	}

	public static void SetPositionLocalY(this Transform i_Transform, float i_Y) {
		Vector3 position = i_Transform.localPosition;
		position.y = i_Y;
		i_Transform.localPosition = position;
	}
}
