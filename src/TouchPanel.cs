using UnityEngine;

/// <summary>
/// Turns the touches that Toucher reads into messages to mTarget: a tap in the left, middle or
/// right third of the screen gives msgLeftTouch, msgClickTouch or msgRightTouch with the panel's
/// gameObject; a drag gives msgDragTouch while moving, then msgEndTouch and a side touch on
/// release, or msgReleaseTouch when isTouchEnabled turns false during it. Drag lengths are the
/// start x less the current x, in screen pixels.
/// </summary>
public class TouchPanel : MonoBehaviour
{
	public GameObject mTarget;
	public bool isTouchEnabled = true;

	private float mStartX = 0.0f;
	private bool mDragging = false;
	private float mDragLength = 0.0f;

	void Update()
	{
		if (!isTouchEnabled)
		{
			if (mDragging) mTarget.SendMessage("msgReleaseTouch", mDragLength, SendMessageOptions.DontRequireReceiver);
			mDragging = false;
			return;
		}

		if (Toucher.IsTouched())
		{
			mStartX = Toucher.GetPos().x;
			mDragging = false;
		}
		else if (Toucher.IsTouching())
		{
			float dragLength = (mStartX - Toucher.GetPos().x) * Util.SCR_X_RATE;
			if (mDragging || dragLength != 0.0f)
			{
				mDragging = true;
				mDragLength = dragLength;
				mTarget.SendMessage("msgDragTouch", dragLength, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Toucher.IsUntouched())
		{
			float x = Toucher.GetPos().x;
			if (mDragging)
			{
				float dragLength = (mStartX - x) * Util.SCR_X_RATE;
				mDragging = false;
				mTarget.SendMessage("msgEndTouch", dragLength, SendMessageOptions.DontRequireReceiver);

				if (dragLength > 0.0f)
				{
					mTarget.SendMessage("msgLeftTouch", gameObject, SendMessageOptions.DontRequireReceiver);
				}
				else if (dragLength < 0.0f)
				{
					mTarget.SendMessage("msgRightTouch", gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (x < Util.SCR_CX / 3.0f)
			{
				mTarget.SendMessage("msgLeftTouch", gameObject, SendMessageOptions.DontRequireReceiver);
			}
			else if (x < Util.SCR_CX * 2.0f / 3.0f)
			{
				mTarget.SendMessage("msgClickTouch", gameObject, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				mTarget.SendMessage("msgRightTouch", gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
