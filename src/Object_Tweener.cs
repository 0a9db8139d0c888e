using UnityEngine;

/// <summary>
/// Base of the tweens for 3D objects. Runs while enabled: Once ends after duration, disables
/// itself and sends callWhenFinished to eventReceiver; Loop starts over; PingPong goes back and
/// forth.
/// </summary>
public class Object_Tweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public float duration = 1.0f;
	public Style style = Style.Once;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float mTime = 0.0f;

	/// <summary>
	/// Back to the start.
	/// </summary>
	public void Reset()
	{
		mTime = 0.0f;
		Sample(0.0f);
	}

	void Update()
	{
		mTime += Time.deltaTime;
		float factor = (duration > 0.0f) ? mTime / duration : 1.0f;

		if (style == Style.Loop)
		{
			Sample(Mathf.Repeat(factor, 1.0f));
		}
		else if (style == Style.PingPong)
		{
			factor = Mathf.Repeat(factor, 2.0f);
			Sample(factor > 1.0f ? 2.0f - factor : factor);
		}
		else
		{
			Sample(Mathf.Clamp01(factor));

			if (factor >= 1.0f)
			{
				enabled = false;

				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				{
					eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// Applies the tween at factor 0 (start) to 1 (end).
	/// </summary>
	protected virtual void Sample(float factor)
	{
	}
}
