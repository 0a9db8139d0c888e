using UnityEngine;

/// <summary>
/// Turns the UIImageButton on a button object on or off; a disabled button can't be clicked.
/// </summary>
public class UIImageButtonEnabler
{
	/// <summary>
	/// A null object, or one without a button, is ignored.
	/// </summary>
	public static void EnableImageButton(Object obj, bool enable)
	{
		GameObject go = obj as GameObject;
		if (go == null)
		{
			return;
		}

		UIImageButton btn = go.GetComponent<UIImageButton>();
		if (btn != null)
		{
			btn.enabled = enable;
		}
	}
}
