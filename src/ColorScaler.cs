using UnityEngine;

/// <summary>
/// While enabled, dims the widgets under its object by mScale; restores their colours when
/// disabled.
/// </summary>
public class ColorScaler : MonoBehaviour
{
	public float mScale = 0.5f;

	private UIWidget[] mWidgets = new UIWidget[0];
	private Color[] mColors = new Color[0];

	void OnEnable()
	{
		mWidgets = GetComponentsInChildren<UIWidget>();
		mColors = new Color[mWidgets.Length];
		for (int i = 0; i < mWidgets.Length; i++)
		{
			Color c = mWidgets[i].color;
			mColors[i] = c;
			mWidgets[i].color = new Color(c.r * mScale, c.g * mScale, c.b * mScale, c.a);
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < mWidgets.Length; i++)
		{
			if (mWidgets[i] != null)
			{
				mWidgets[i].color = mColors[i];
			}
		}
	}
}
