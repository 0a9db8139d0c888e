using UnityEngine;

/// <summary>
/// Turns by angle degrees about axis, from the rotation it starts with.
/// </summary>
public class Tween_Rotation : Object_Tweener
{
	public Vector3 axis = Vector3.up;
	public float angle = 360.0f;

	private Quaternion mStartRotation;

	void Start()
	{
		mStartRotation = transform.localRotation;
	}

	protected override void Sample(float factor)
	{
		transform.localRotation = mStartRotation * Quaternion.AngleAxis(angle * factor, axis);
	}
}
