using UnityEngine;

/// <summary>
/// Fades the material's colour alpha from from to to.
/// </summary>
public class Tween_Alpha : Object_Tweener
{
	public Material material;
	public float from = 0.0f;
	public float to = 1.0f;

	public float alpha
	{
		get { return (material != null) ? material.color.a : 1.0f; }
		set
		{
			if (material != null)
			{
				Color c = material.color;
				c.a = value;
				material.color = c;
			}
		}
	}

	protected override void Sample(float factor)
	{
		alpha = from + (to - from) * factor;
	}
}
