using UnityEngine;

/// <summary>
/// One hook of the claw. Play(true) closes it over mTime seconds and Play(false) opens it; a hook
/// that touches a toy while closing grips it and stops.
/// </summary>
public class Crook : MonoBehaviour
{
	public float mCloseAngle = 30.0f;
	public float mTime = 0.5f;

	private Quaternion mOpenRotation;
	private float mFactor = 0.0f;		// 0 open, 1 closed
	private float mDir = 0.0f;			// 1 closing, -1 opening, 0 still
	private bool mGrip = false;

	void Start()
	{
		mOpenRotation = transform.localRotation;
	}

	void Update()
	{
		if (mDir == 0.0f)
		{
			return;
		}

		mFactor = Mathf.Clamp01(mFactor + mDir * Time.deltaTime / mTime);
		transform.localRotation = mOpenRotation * Quaternion.Euler(mCloseAngle * mFactor, 0, 0);

		if (mFactor <= 0.0f || mFactor >= 1.0f)
		{
			mDir = 0.0f;
		}
	}

	void OnCollisionEnter(Collision coll)
	{
		if (mDir > 0.0f && coll.gameObject.tag == SceneRace.mToyTagName)
		{
			Debug.Log("Crook::grip");
			mGrip = true;
			mDir = 0.0f;
		}
	}

	public void Play(bool forward)
	{
		mDir = forward ? 1.0f : -1.0f;
		if (!forward)
		{
			mGrip = false;
		}
	}

	public bool isPlaying()
	{
		return mDir != 0.0f;
	}

	public void ResetCheck()
	{
		mGrip = false;
	}

	/// <summary>
	/// True when all three hooks grip.
	/// </summary>
	public static bool CheckCrook3(Crook a, Crook b, Crook c)
	{
		return a != null && a.mGrip && b != null && b.mGrip && c != null && c.mGrip;
	}
}
