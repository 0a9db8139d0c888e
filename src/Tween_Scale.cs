using UnityEngine;

/// <summary>
/// Scales from from to to.
/// </summary>
public class Tween_Scale : Object_Tweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
