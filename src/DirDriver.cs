using UnityEngine;

/// <summary>
/// Eases a factor towards the input direction: it changes by at most mMax every mTime seconds.
/// </summary>
public class DirDriver
{
	private float mMax = 1.0f;
	private float mTime = 1.0f;
	private float mInput = 0.0f;
	private float mFactor = 0.0f;

	public void Init(float max, float time)
	{
		mMax = max;
		mTime = time;
	}

	/// <summary>
	/// dir is -1, 0 or 1.
	/// </summary>
	public void Input(float dir)
	{
		mInput = dir;
	}

	/// <summary>
	/// Stops at once: no input and no factor.
	/// </summary>
	public void ResetInput()
	{
		mInput = 0.0f;
		mFactor = 0.0f;
	}

	public void Update()
	{
		float step = (mTime > 0.0f) ? mMax * Time.deltaTime / mTime : mMax;
		mFactor = Mathf.MoveTowards(mFactor, mInput * mMax, step);
	}

	public float GetFactor()
	{
		return mFactor;
	}
}
