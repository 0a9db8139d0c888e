using UnityEngine;

/// <summary>
/// Turns the touches that Toucher reads into messages to mTarget: a tap in the left, middle or
/// right third of the screen gives msgLeftTouch, msgClickTouch or msgRightTouch; a drag gives
/// msgDragTouch while moving, then msgReleaseTouch, msgEndTouch and a side touch on release.
/// Drag lengths are the start x less the current x.
/// </summary>
public class TouchPanel : MonoBehaviour
{
	public GameObject mTarget;
	public bool isTouchEnabled = true;

	private float mStartX = 0.0f;
	private bool mDragging = false;

	void Update()
	{
		if (!isTouchEnabled)
		{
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
			float dragLength = mStartX - Toucher.GetPos().x;
			if (mDragging || dragLength != 0.0f)
			{
				mDragging = true;
				mTarget.SendMessage("msgDragTouch", dragLength, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Toucher.IsUntouched())
		{
			float x = Toucher.GetPos().x;
			if (mDragging)
			{
				float dragLength = mStartX - x;
				mDragging = false;
				mTarget.SendMessage("msgReleaseTouch", dragLength, SendMessageOptions.DontRequireReceiver);
				mTarget.SendMessage("msgEndTouch", dragLength, SendMessageOptions.DontRequireReceiver);

				if (dragLength > 0.0f)
				{
					mTarget.SendMessage("msgLeftTouch", SendMessageOptions.DontRequireReceiver);
				}
				else if (dragLength < 0.0f)
				{
					mTarget.SendMessage("msgRightTouch", SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (x < Util.SCR_CX / 3.0f)
			{
				mTarget.SendMessage("msgLeftTouch", SendMessageOptions.DontRequireReceiver);
			}
			else if (x < Util.SCR_CX * 2.0f / 3.0f)
			{
				mTarget.SendMessage("msgClickTouch", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				mTarget.SendMessage("msgRightTouch", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
