using UnityEngine;

/// <summary>
/// Moves the material's texture across by offset over the tween.
/// </summary>
public class Tween_Texture : Object_Tweener
{
	public Material material;
	public Vector2 offset = new Vector2(1.0f, 0.0f);

	protected override void Sample(float factor)
	{
		if (material != null)
		{
			material.mainTextureOffset = new Vector2(offset.x * factor, offset.y * factor);
		}
	}
}
