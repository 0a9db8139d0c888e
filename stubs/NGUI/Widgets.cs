// Replacement of the NGUI interface library's widgets, buttons and tweens that the game uses:
// global namespace, as NGUI's own types are. Nothing is drawn; each holds what it would show.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";

	/// <summary>Sizes the sprite to its image; there are no images here, so the size stays.</summary>
	public void MakePixelPerfect() { }
}

/// <summary>A disabled panel draws none of the widgets under it.</summary>
public class UIPanel : MonoBehaviour { }

/// <summary>A disabled button can't be clicked or pressed.</summary>
public class UIImageButton : MonoBehaviour { }

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

/// <summary>Sends functionName with the button's object to target when its trigger happens.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	void Send()
	{
		if (target != null && !string.IsNullOrEmpty(functionName))
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>Moves its transform's local position from from to to in duration seconds, then calls back.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1.0f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	float mDirection = 1.0f;

	public void Reset() { mFactor = mDirection > 0 ? 0.0f : 1.0f; }

	public void Play(bool forward)
	{
		mDirection = forward ? 1.0f : -1.0f;
		enabled = true;
	}

	void Update()
	{
		mFactor += duration > 0.0f ? mDirection * Time.deltaTime / duration : mDirection;
		mFactor = Mathf.Clamp01(mFactor);
		transform.localPosition = Vector3.Lerp(from, to, mFactor);
		if ((mDirection > 0 && mFactor >= 1.0f) || (mDirection < 0 && mFactor <= 0.0f))
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public static class NGUITools
{
	public static float soundVolume = 1.0f;

	public static void SetActive(GameObject go, bool state) { go.SetActiveRecursively(state); }

	public static void SetActiveSelf(GameObject go, bool state) { go.active = state; }

	/// <summary>Both ends are included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}
