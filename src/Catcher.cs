/*
 * Runs one grab cycle for a rope-hung catcher. StartCatch lowers the chain (CS_DOWN), and a
 * collision stops it in FixMove, which closes the crooks (CS_CATCH). UpdateCatch waits for the
 * crook animations, then raises the chain (CS_UP) and may lift the checked object. UpdateUp stops
 * at the start height (CS_MOVE), and EndCatch followed by UpdateFall releases anything held
 * (CS_NONE). GD decides whether a lift, move or fall fails, and the player's start object is told
 * about each phase through SendMessage.
 */
using UnityEngine;

public class Catcher : BaseMotor {

    public Player mPlayer;

    public Crook mCrook1;
    public Crook mCrook2;
    public Crook mCrook3;

    public Rope mRope;
	public GameObject mRopeChain;

    public CrookCheck mCrookCheck;

    /// <summary>
    /// The whole toy being carried, taken as the parent of the checked object in Lift; it is null
    /// whenever nothing is held.
    /// </summary>
    GameObject mCatchObj;

    [HideInInspector]
    public CATCHER_STATE mState;

    /// <summary>
    /// Rest height of the chain, read in Start; UpdateUp stops rising once the chain reaches it,
    /// and ResetPos snaps back to it.
    /// </summary>
    float mUpPos;
	DirDriver mUDDriver = new DirDriver();

    protected override void Start()
    {
        base.Start();

		mUDDriver.Init (1f, 0.5f);

        // The chain's height in the scene at start becomes the top stop for every later ascent.
        mUpPos = mRopeChain.transform.position.y;
    }
	
	void Update()
	{
		if (mState == CATCHER_STATE.CS_DOWN) {
            UpdateDown();
        }

		if (mState == CATCHER_STATE.CS_UP) {
            UpdateUp();
        }

        if (mState == CATCHER_STATE.CS_CATCH)
        {
            UpdateCatch();
        }

        if (mState == CATCHER_STATE.CS_FALL)
        {
            UpdateFall();
        }
	}

    void UpdateMovement()
	{
		mUDDriver.Update ();

		// The factor's sign sets the direction. A factor of -1 with a MAX_SPEED of 3 moves the
		// chain down 3 units per second.
		float speed = mUDDriver.GetFactor() * MAX_SPEED;
		mRopeChain.transform.Translate (Vector3.up * speed * Time.deltaTime);
    }

    void UpdateCatch()
    {
        // The catcher stays in CS_CATCH while any crook animation plays, unless CheckCrook3
        // succeeds first; it then leaves the state in this same frame.
        bool isPlaying = IsPlayingCrookAni();

        bool isSuccess = Crook.CheckCrook3(mCrook1, mCrook2, mCrook3);

        if (isSuccess)
        {
            Debug.Log("Check is success");
        }

        if (isPlaying && !isSuccess)
            return;

		// Clears the downward input set by StartCatch before asking for upward motion.
		mUDDriver.ResetInput ();
		mUDDriver.Input (1f);

		mState = CATCHER_STATE.CS_UP;

        Swing(true);

        // A lift is tried only when a CrookCheck is assigned, and GD can still make it fail,
        // leaving mCatchObj null.
        if (mCrookCheck != null)
        {
            bool bFail = GD.IsLiftFail();

            if (!bFail)
            {
                Lift();
            }
            else
            {
                Debug.Log("Lift failed");
            }
        }
        
        // Also makes the body non-kinematic again, so the sideways push below takes effect.
        UseGravity(true);

        // Falls back to 20 when no player is assigned; StartCatch pushes left by the same amount
        // and this pushes right.
        float swingStrength = (mPlayer != null) ? mPlayer.mSwingStrength : 20.0f;
		AddForce(Vector3.right * swingStrength);

        if (mPlayer != null && mPlayer.mStartObj != null)
        {
            mPlayer.mStartObj.SendMessage("msgCameraBackTo", SendMessageOptions.DontRequireReceiver);
        }
	}

	void UpdateFall()
	{
        bool bHasObj = false;

        if (mCatchObj != null)
        {
            bHasObj = true;
        }
        else if (mCrookCheck != null && mCrookCheck.HasCheckObject())
        {
            bHasObj = true;
        }

        if (mPlayer != null && mPlayer.mStartObj != null)
        {
            // The wait is 3 seconds when something is held or still detected, otherwise 0.05.
            var msgTime = (bHasObj) ? 3.0f : 0.05f;
            mPlayer.mStartObj.SendMessage("msgWaitFallToy", msgTime);
        }

        if (mCatchObj != null)
        {
            Fall();

            // add force
            mCatchObj.rigidbody.AddForce(Vector3.down * 10.0f);

            // Cleared so EnterFallFailRegion and UpdateUp no longer act on the released toy.
            mCatchObj = null;
        }

		mState = CATCHER_STATE.CS_NONE;
	}

	void UpdateDown()
	{
		UpdateMovement ();
	}

	void UpdateUp()
	{
		// Reaching or passing the top snaps the chain to mUpPos, so an overshoot within one frame
		// does not build up.
		if (mRopeChain.transform.position.y >= mUpPos) {
            Debug.Log("UpdateUp");
            ResetPos();

			mState = CATCHER_STATE.CS_MOVE;
			mUDDriver.ResetInput ();

            zspeed = 0.0f;

            if (mPlayer != null && mPlayer.mStartObj != null)
            {
                mPlayer.mStartObj.SendMessage("msgMoveGoBack");
            }

            if (mCatchObj != null)
            {
                // Even after a good lift, GD can drop the toy once the chain is back at the top.
                bool bFail = GD.IsMoveFail();

                if (bFail)
                {
                    Debug.Log("Move Failed");
                    Fall();
                    mCatchObj = null;
                }
            }
		} else {
			UpdateMovement();
		}
	}

    void Swing(bool bSwing)
    {
        if (mPlayer != null && mPlayer.mStartObj != null)
        {
            mPlayer.mStartObj.SendMessage("_Swing", bSwing);
        }
    }

    void Lift()
    {
        mCatchObj = mCrookCheck.GetCheckObject();

        if (mCatchObj != null)
        {
            // self and children setting
            // The checked object is a child part, so its parent is taken as the whole toy. The
            // toy's own rigidbody is frozen and the first collider found in it is disabled.
            mCatchObj = mCatchObj.transform.parent.gameObject;

            mCatchObj.rigidbody.useGravity = false;
            mCatchObj.rigidbody.isKinematic = true;

            Collider col = mCatchObj.GetComponentInChildren<Collider>();

            if (col != null)
            {
                col.enabled = false;
            }

            // Parenting makes the frozen toy follow the CrookCheck as the chain moves.
            mCatchObj.transform.parent = mCrookCheck.transform;
        }
    }

    void Fall()
    {
        if (mCatchObj != null)
        {
            Debug.Log("Fall Toy");

            Collider col = mCatchObj.GetComponentInChildren<Collider>();

            if (col != null)
            {
                col.enabled = true;
            }

            mCatchObj.rigidbody.useGravity = true;
            mCatchObj.rigidbody.isKinematic = false;

            // Detaches every child of the CrookCheck, not only the toy that Lift attached.
            mCrookCheck.transform.DetachChildren();
        }
    }

    bool IsPlayingCrookAni()
    {
        if (mCrook1 != null && mCrook1.isPlaying())
        {
            return true;
        }

        if (mCrook2 != null && mCrook2.isPlaying())
        {
            return true;
        }

        if (mCrook3 != null && mCrook3.isPlaying())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Acts only while a toy is held; GD decides whether it drops in this region.
    /// </summary>
    public void EnterFallFailRegion()
    {
        if (mCatchObj != null)
        {
            bool bFail = GD.IsFallFail();

            if (bFail)
            {
                Debug.Log("Fall Failed");
                Fall();
                mCatchObj = null;
            }
        }
    }

	public void StartCatch()
	{
		mUDDriver.ResetInput ();
		mUDDriver.Input (-1f);

		mState = CATCHER_STATE.CS_DOWN;

        float swingStrength = (mPlayer != null) ? mPlayer.mSwingStrength : 20.0f;

        Swing(true);
        AddForce(Vector3.left * swingStrength);

        if (mPlayer != null && mPlayer.mStartObj != null)
        {
            mPlayer.mStartObj.SendMessage("msgCameraCloseToObj", SendMessageOptions.DontRequireReceiver);
        }
	}

    public CATCHER_STATE GetCatcherState()
    {
        return mState;
    }

    public void EndCatch()
    {
        mState = CATCHER_STATE.CS_FALL;
        Swing(false);

        PlayCrookAnimation(false);
    }

    public void FixMove()
    {
        // The CS_DOWN guard makes later collisions during catching or rising do nothing.
        if (mState == CATCHER_STATE.CS_DOWN) {
			mUDDriver.Input (0f);
			zspeed = 0.0f;

            UseGravity(false);

			mState = CATCHER_STATE.CS_CATCH;

            Swing(false);

            PlayCrookAnimation(true);
        }
    }

	public void ResetCatch()
	{
        if (mCrookCheck != null)
        {
            mCrookCheck.ResetCheck();
        }

        if (mCrook1 != null)
        {
            mCrook1.ResetCheck();
        }
        if (mCrook2 != null)
        {
            mCrook2.ResetCheck();
        }
        if (mCrook3 != null)
        {
            mCrook3.ResetCheck();
        }

        mCatchObj = null;

        mState = CATCHER_STATE.CS_MOVE;

        ResetPos();
	}

    void ResetPos()
    {
        // A top height of exactly zero is treated as unset and leaves the chain where it is.
        if (mUpPos != 0.0f)
        {
            Vector3 pos = mRopeChain.transform.position;
            pos.y = mUpPos;

            mRopeChain.transform.position = pos;
        }
    }

    public void AddForce(Vector3 strength)
    {
        if (rigidbody != null)
        {
            rigidbody.AddForce(strength);
        }
    }

    void UseGravity(bool use)
    {
		if (gameObject.rigidbody != null)
		{
            gameObject.rigidbody.useGravity = use;
            // Kinematic is always the inverse of gravity, so false freezes the catcher in place
            // and true frees it to swing.
            gameObject.rigidbody.isKinematic = !use;
		}
    }

    void PlayCrookAnimation(bool forward)
    {
        if (mCrook1 != null)
        {
            mCrook1.Play(forward);
        }

        if (mCrook2 != null)
        {
            mCrook2.Play(forward);
        }

        if (mCrook3 != null)
        {
            mCrook3.Play(forward);
        }
    }

    void OnCollisionEnter(Collision coll)
	{
		// Any contact with an object whose tag differs from the catcher's stops the descent.
		if (coll.gameObject.tag != gameObject.tag)
		{
            FixMove();
        }
	}
}
