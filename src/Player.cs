using UnityEngine;

/// <summary>
/// The claw carriage that holds the Catcher: moves over the machine at the player's command, and
/// carries the claw back to its start above the prize chute after a catch.
/// </summary>
public class Player : BaseMotor
{
	public float mSwingStrength = 20.0f;
	public Catcher mCatcher;

	[HideInInspector]
	public GameObject mStartObj;	// receives the catch messages

	private Vector3 mStartPos;
	private bool mCanMove = false;
	private bool mMoveBack = false;

	protected override void Start()
	{
		base.Start();

		// Both directions of each axis, so that dir -1 moves back.
		SetSpeedRange(-MAX_SPEED, MAX_SPEED);
		SceneRace.Activated();
	}

	void Update()
	{
		if (mCanMove)
		{
			UpdatePosition();
		}

		if (mMoveBack)
		{
			Vector3 diff = mStartPos - transform.position;
			float step = MAX_SPEED * Time.deltaTime;
			if (diff.magnitude <= step)
			{
				transform.position = mStartPos;
				mMoveBack = false;
				SetSwing(false);

				if (mCatcher != null)
				{
					mCatcher.EndCatch();
				}
			}
			else
			{
				transform.position = transform.position + diff.normalized * step;
			}
		}
	}

	/// <summary>
	/// Records the start position and the object that gets the catch messages.
	/// </summary>
	public void SetStartPosition(GameObject sceneObject)
	{
		mStartObj = sceneObject;
		mStartPos = transform.position;
	}

	public void MoveStart()
	{
		if (mCatcher != null)
		{
			mCatcher.ResetCatch();
		}

		mCanMove = true;
	}

	public void LRMove(float dir)
	{
		xspeed = dir * MAX_SPEED;
	}

	public void FBMove(float dir)
	{
		zspeed = dir * MAX_SPEED;
	}

	public void StartCatch()
	{
		mCanMove = false;
		xspeed = 0.0f;
		zspeed = 0.0f;

		if (mCatcher != null)
		{
			mCatcher.StartCatch();
		}
	}

	public void MoveToInitPosition()
	{
		mMoveBack = true;
	}

	/// <summary>
	/// A claw that stops swinging hangs still.
	/// </summary>
	public void SetSwing(bool bSwing)
	{
		if (!bSwing && mCatcher != null && mCatcher.rigidbody != null)
		{
			mCatcher.rigidbody.velocity = Vector3.zero;
		}
	}

	public void EnterFallFailRegion()
	{
		if (mCatcher != null)
		{
			mCatcher.EnterFallFailRegion();
		}
	}
}
