/*
 * Runs one round of a claw-catcher scene: it spawns the catcher player, turns touch and button
 * handlers named msg... into catcher moves, camera moves and panel state, and decides each round's
 * result. A catch starts in msgClickCatch. msgCameraCloseToObj sets mStartCatch so the next toy
 * reaching the success region becomes mFallObj, and msgWaitFallToy starts a countdown that Update
 * resolves into success or failure. Tapping during the success effect tweens the toy to its result
 * slot, and msgFinishScale then records it and resets. The GamePanel open flags are shared state
 * that msgBack and msgExitCount rebuild the buttons from.
 */
using UnityEngine;

public class SceneRace : Scene
{

#region VARIABLE_FIELDS
	/// <summary>
	/// Must be assigned: Start only logs when it is missing, and the movement and touch handlers
	/// use it without a check.
	/// </summary>
	public MainCamera mCamera;
	public GameObject mGamePanel;
	public MainBox mMainBox;
	public GameObject mPlayerObj;
	private Player mPlayer;

	public Emitter mEmitter;
	
	public Transform mSuccessPos;
	public Transform mSuccessLightPos;

	/// <summary>
	/// Toy caught this round; when the wait countdown ends, its presence chooses success over
	/// failure.
	/// </summary>
	private GameObject mFallObj = null;
	public Sprite mSuccessEffect;

	public Transform[] mToyResults;

	public Light mLight;
	public Transform mLightPos;

	/// <summary>
	/// Seconds left before the round is judged; zero or below means no countdown is running.
	/// </summary>
	private float mWaitFallTime = 0.0f;

	/// <summary>
	/// True from msgCameraCloseToObj until the first toy is kept, so toys falling at other times
	/// are discarded.
	/// </summary>
	private bool mStartCatch = false;

	/// <summary>
	/// Static so that Activated can reach the most recently started scene without an instance.
	/// </summary>
	private static GameObject mSceneRace;
#endregion

	public static string mToyTagName = "Toy";
	public static string mWallTagName = "Wall";
	public static string mFloorTagName = "Floor";
	public static string mCatcherPlayerTagName = "CatcherPlayer";

	protected override void Start ()
	{

		if( mCamera == null )
		{
			Debug.LogError("MainCamera script object is null");
		}

		base.Start ();

		mSceneRace = this.gameObject;

		if( mPlayerObj != null )
		{
			// The player is spawned at the scene's own position, and ResetController then uses
			// this same object as its start position.
			GameObject playerObj = (GameObject)Instantiate(mPlayerObj, this.transform.position, Quaternion.identity);
			if( playerObj != null )
			{
				mPlayer = playerObj.GetComponent<Player>();
			}
		}

		// Runs after the player exists, because the reset swings and positions mPlayer.
		ResetController();
		ResetEmitter();

		Adunion4Unity.Instance.showBannerAd(1);
	}

	protected override void Update()
	{
		base.Update();

		// The countdown fires once: e.g. 1.5 seconds at 0.02 per frame crosses zero after 75
		// frames, and then it no longer passes the > 0 test.
		if (mWaitFallTime > 0.0f)
		{
			mWaitFallTime -= Time.deltaTime;
			if (mWaitFallTime <= 0.0f)
			{
				if (mFallObj != null)
				{
					PlaySuccessEffect();
				}
				else
				{
					if (mGamePanel != null)
					{
						GD.Failed();
						mGamePanel.SendMessage("msgFailGame", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	/// <summary>
	/// The back key closes the exit panel first, then the count panel, and otherwise opens the exit
	/// panel.
	/// </summary>
	protected override void OnEscape ()
	{
		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				if (panel.isOpenExitPanel)
				{
					msgBack(null);
				}
				else if (panel.isOpenCountPanel)
				{
					msgExitCount(null);
				}
				else
				{
					msgExit(null);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing if no scene has started yet.
	/// </summary>
	public static void Activated()
	{
		if (mSceneRace == null)
		{
			return;
		}

		BGMManager bgmMng = mSceneRace.GetComponent<BGMManager>();
		if (bgmMng != null)
		{
			bgmMng.PlayRandom(true);
		}
	}

#region FUNCTIONS
	private void EnableTouch(bool enable)
	{
		if (mGamePanel != null)
		{
			TouchPanel tPanel = mGamePanel.GetComponent<TouchPanel>();
			if (tPanel)
			{
				tPanel.isTouchEnabled = enable;
			}
		}
	}

	/// <summary>
	/// Returns to the put-money stage: catcher stopped and reset, catch panel off, the previous toy
	/// handed back to the emitter, light re-anchored, main box tweened.
	/// </summary>
	private void ResetController()
	{
		_Swing(false);

		if (mPlayer != null)
		{
			mPlayer.SetStartPosition(this.gameObject);
		}

		bool enableEmergency = false;
		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)   
			{
				panel.isOpenMoneyPanel = true;
				panel.isOpenCatchPanel = false;
				// While the exit panel is open, the light intensity is left unchanged.
				enableEmergency = panel.isOpenExitPanel;
				EnableTouch(true);
			}
		}

		mWaitFallTime = 0.0f;

		mStartCatch = false;

		if (mFallObj != null)
		{
			msgDestroyToy(mFallObj);
			mFallObj = null;
		}

		if (!enableEmergency)
		{
			msgLightIntensity(1.0f);
		}

		if (mLight != null)
		{
			if (mLightPos != null)
			{
				// Moves the light back from the success anchor used by PlaySuccessEffect.
				mLight.transform.parent = mLightPos;
				mLight.transform.localPosition = Vector3.zero;
				mLight.transform.localRotation = Quaternion.identity;
			}
		}

		msgMainBoxTweenAlpha();
	}

	private void msgLightIntensity( float intensity )
	{
		if (mLight)
		{
			mLight.intensity = intensity;
		}
	}


	private void msgMainBoxTweenAlpha()
	{
		if (mMainBox != null)
		{
			mMainBox.SendMessage("msgTweenAlpha", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void msgMainBoxTweenTexture()
	{
		if (mMainBox != null)
		{
			mMainBox.SendMessage("msgTweenTexture", SendMessageOptions.DontRequireReceiver);
		}
	}

	
	private void ResetEmitter()
	{
		if (mEmitter != null)
		{
			// The emitter is reset before the panel is told to redraw its results.
			mEmitter.ResetEmitter();

			if (mGamePanel != null)
			{
				mGamePanel.SendMessage("msgUpdateResults", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void EnableEmitter(bool enable)
	{
		if (mEmitter != null)
		{
			mEmitter.isEnabled = enable;
		}
	}

	/// <summary>
	/// Blocks touch and every round button while the exit panel is open; msgBack undoes this.
	/// </summary>
	private void msgExit( Object obj )
	{
		UIImageButtonEnabler.EnableImageButton(obj, false);

		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				panel.isOpenExitPanel = true;
				EnableTouch(false);
				panel.EnableExitBtn(false);
				panel.EnableCatch(false);
				panel.EnablePutMoney(false);
			}
		}

		Adunion4Unity.Instance.showInterstitialAd("gamepause");
	}

	private void msgExitGame(Object obj)
	{
		Debug.Log("SceneRace::msgExitGame");
		UIImageButtonEnabler.EnableImageButton(obj, false);

		GD.Failed();

		Adunion4Unity.Instance.closeBannerAd();

		LoadLevel(GD.SCN_STATION);
	}

	private void msgBack(GameObject obj)
	{
		UIImageButtonEnabler.EnableImageButton(obj, false);
		

		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				panel.isOpenExitPanel = false;
				EnableTouch(true);
				panel.EnableExitBtn(true);
				// Restores the buttons from the stage flags, so closing the panel returns to the
				// stage that was active.
				panel.EnableCatch(panel.isOpenCatchPanel);
				panel.EnablePutMoney(panel.isOpenMoneyPanel);
			}
		}
	}

	private void msgEvaluate(Object obj)
	{
		Debug.Log("SceneRace::msgEvaluate");

		Adunion4Unity.Instance.showInterstitialAd("gamescore");
	}

	private void msgUpdate(Object obj)
	{
		Debug.Log("SceneRace::msgUpdate");

		if(PaymentSDK.getInstance.haveMoreGame())
			PaymentSDK.getInstance.startMoreGame();
	}

	/// <summary>
	/// Opens the count panel and freezes input; if every kind is caught, the all-catch bonus is
	/// added to GD.mMoney and saved.
	/// </summary>
	private void msgCount()
	{
		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				panel.isOpenCountPanel = true;
				EnableTouch(false);
				panel.EnableExitBtn(false);
				panel.EnableCatch(false);
				panel.EnablePutMoney(false);
			}

			if (GD.IsAllKindCatch())
			{
				GD.mMoney += GD.mAllCatchMoney;
				GD.UpdateRecords();
				mGamePanel.SendMessage("msgUpdateResults", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void msgExitCount(GameObject obj)
	{
		UIImageButtonEnabler.EnableImageButton(obj, false);

		// After an all-kinds count, the emitter and results are reset for a fresh set.
		if (GD.IsAllKindCatch())
		{
			ResetEmitter();
		}

		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				panel.isOpenCountPanel = false;
				EnableTouch(true);
				panel.EnableExitBtn(true);
				panel.EnableCatch(panel.isOpenCatchPanel);
				panel.EnablePutMoney(panel.isOpenMoneyPanel);
			}
		}
	}

	private void _Swing(bool bSwing)
	{
		if (mPlayer != null)
		{
			mPlayer.SetSwing(bSwing);
		}
	}

	/// <summary>
	/// Maps a screen left/right input onto the player's axes for the camera's view, e.g. CAMS_RIGHT
	/// with fDir 1 calls FBMove(1) and CAMS_LEFT calls FBMove(-1); other camera states do nothing.
	/// </summary>
	private void _LRMove(float fDir)
	{
		if (mPlayer == null)
		{
			return;
		}

		switch (mCamera.cameraState)
		{
			case CAMERA_STATE.CAMS_CENTER:
				mPlayer.LRMove(fDir);
				break;
			case CAMERA_STATE.CAMS_RIGHT:
				mPlayer.FBMove(fDir);
				break;
			case CAMERA_STATE.CAMS_LEFT:
				mPlayer.FBMove(-fDir);
				break;
		}
	}
	
	
	private void msgLeftMove()  
	{
		_Swing(true);
		_LRMove(-1.0f); 

		// Zeroing the other axis keeps the catcher moving along a single axis.
		_FBMove(0.0f);
	}

	private void msgRightMove() 
	{
		_Swing(true);
		_LRMove(1.0f);

		_FBMove(0.0f);
	}

	private void msgLRMoveStop()
	{
		_Swing(false);
		_LRMove(0.0f);
	}

	/// <summary>
	/// Mirror of _LRMove: at CAMS_RIGHT a forward input of 1 becomes LRMove(-1), and at CAMS_LEFT
	/// it becomes LRMove(1).
	/// </summary>
	private void _FBMove(float fDir)
	{
		if (mPlayer == null)
		{
			return;
		}

		switch (mCamera.cameraState)
		{
		case CAMERA_STATE.CAMS_CENTER:
			mPlayer.FBMove(fDir);
			break;
		case CAMERA_STATE.CAMS_RIGHT:
			mPlayer.LRMove(-fDir);
			break;
		case CAMERA_STATE.CAMS_LEFT:
			mPlayer.LRMove(fDir);
			break;
		}
	}

	private void msgBackMove()
	{
		_Swing(true);
		_FBMove(-1.0f);

		_LRMove(0.0f);
	}

	private void msgForwardMove()
	{
		_Swing(true);
		_FBMove(1.0f);

		_LRMove(0.0f);
	}

	private void msgFBMoveStop()
	{
		_Swing(false);
		_FBMove(0.0f);
	}

	private void msgEnterFallFailRegion(Collider other)
	{
		if (other.tag == mCatcherPlayerTagName)
		{
			if (mPlayer != null)
			{
				mPlayer.EnterFallFailRegion();
			}
		}
	}

	/// <summary>
	/// Shows the won toy: it is credited to GD, parked and spun at the success anchor, lit by the
	/// moved light, and the panel is told the game succeeded.
	/// </summary>
	private void PlaySuccessEffect()
	{
		if (mFallObj == null)
		{
			return;
		}
		
		GD.Successed(mFallObj);

		if (mFallObj.rigidbody != null)
		{
			// The rigidbody is removed so physics cannot pull the toy away from the anchor it is
			// parented to.
			Destroy(mFallObj.rigidbody);
		}
		
		if (mSuccessPos != null)
		{
			mFallObj.transform.parent = mSuccessPos;
			mFallObj.transform.localPosition = Vector3.zero;
			mFallObj.transform.localRotation = Quaternion.identity;

			Tween_Rotation tr = mFallObj.AddComponent<Tween_Rotation>();
			tr.axis = Vector3.up;
			tr.angle = 360.0f;
			tr.duration = 2.0f;
			// One full turn about the up axis every 2 seconds, repeating.
			tr.style = Object_Tweener.Style.Loop;
		}
		
		if (mLight != null)
		{
			if (mSuccessLightPos != null)
			{
				mLight.transform.parent = mSuccessLightPos;
				mLight.transform.localPosition = Vector3.zero;
				mLight.transform.localRotation = Quaternion.identity;
			}
		}

		// Touch is re-enabled so that a tap can dismiss the effect through msgClickTouch.
		EnableTouch(true);

		if (mSuccessEffect != null)
		{
			mSuccessEffect.PlayAnimation(-1.0f);
		}

		if (mGamePanel != null)
		{
			mGamePanel.SendMessage("msgSuccessGame", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Keeps only the first toy arriving while mStartCatch is set; every other toy entering the
	/// region goes back to the emitter.
	/// </summary>
	private void msgEnterFallSuccessRegion(Collider other)
	{
		if (other.tag == mToyTagName)
		{
			bool isDestroy = true;
			// The tagged collider sits on a child, so the toy is its parent object.
			GameObject toy = other.gameObject.transform.parent.gameObject;
			if (mStartCatch && toy != null)
			{
				Debug.Log("Success");

				if (mFallObj != null)
				{
					msgDestroyToy(mFallObj);
				}

				mFallObj = toy;
				mStartCatch = false;

				// If the countdown is already running, success is shown now; otherwise mFallObj
				// waits until Update sees the timer expire.
				if (mWaitFallTime > 0.0f)
				{
					mWaitFallTime = 0.0f;

					PlaySuccessEffect();
				}
				isDestroy = false;
			}

			if (isDestroy)
			{
				msgDestroyToy(toy);
			}
		}
	}

	private void msgDestroyToy(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}

		if (mEmitter != null)
		{
			mEmitter.Remove(obj);
		}
	}

	private void msgMoveGoBack()
	{
		_Swing(true);
		if (mPlayer != null)
		{
			mPlayer.MoveToInitPosition();
		}
	}

	private void msgWaitFallToy( float time )
	{
		mWaitFallTime = time;
	}

	/// <summary>
	/// Ignored while the camera is animating; otherwise it stops emitting, locks input, starts the
	/// catch and counts one play.
	/// </summary>
	private void msgClickCatch(GameObject obj)
	{
		if (mCamera != null && mCamera.IsPlaying())
		{
			return;
		}

		EnableEmitter(false);
		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				panel.EnableCatch(false);
				EnableTouch(false);
			}
		}

		if (mPlayer != null)
		{
			mPlayer.StartCatch();
		}

		GD.mPlayCnt++;
		GD.UpdateRecords();
	}

	/// <summary>
	/// Switches from the money stage to the catch stage and lets the player start moving.
	/// </summary>
	private void msgEnableCatch()
	{
		if (mGamePanel != null)
		{
			GamePanel panel = mGamePanel.GetComponent<GamePanel>();
			if (panel != null)
			{
				panel.isOpenMoneyPanel = false;
				panel.isOpenCatchPanel = true;
				EnableTouch(true);
				panel.EnableCatch(true);
			}
		}

		if (mPlayer != null)
		{
			mPlayer.MoveStart();
		}
	}

	public bool isPlayTouchAnimation()
	{
		if (mCamera != null && mCamera.IsPlaying())
		{
			return true;
		}

		return false;
	}

	private void msgLeftTouch()
	{
		// While the success effect plays, a side tap acts as the dismiss click instead of turning
		// the camera.
		if (mSuccessEffect && mSuccessEffect.IsPlaying())
		{    
			msgClickTouch();
		}	
		else
		{
			if( !mCamera.IsPlaying() ) mCamera.SendMessage("msgMoveToLeft", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void msgRightTouch() 
	{
		if (mSuccessEffect && mSuccessEffect.IsPlaying())
		{
			msgClickTouch();
		}	
		else
		{
			if( !mCamera.IsPlaying() ) mCamera.SendMessage("msgMoveToRight", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void msgDragTouch( float drag_length ) 
	{
		if( !mCamera.IsPlaying() ) mCamera.SendMessage("msgMove", drag_length, SendMessageOptions.DontRequireReceiver);
	}

	private void msgReleaseTouch( float drag_length ) 
	{
		if( !mCamera.IsPlaying() ) mCamera.SendMessage("msgMoveRelease", drag_length, SendMessageOptions.DontRequireReceiver);
	}

	private void msgEndTouch( float drag_length ) 
	{
		if( !mCamera.IsPlaying() ) mCamera.SendMessage("msgMoveEnd", drag_length, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Only acts during the success effect: the toy is unparented and shrinks to 0.2 scale over 1
	/// second, then msgFinishScale is called.
	/// </summary>
	private void msgClickTouch()
	{
		if (mSuccessEffect != null && mSuccessEffect.IsPlaying())
		{
			if (mFallObj != null)
			{
				mFallObj.transform.parent = null;
				Tween_Scale ts = mFallObj.AddComponent<Tween_Scale>();
				ts.from = Vector3.one;
				ts.to = new Vector3(0.2f, 0.2f, 0.2f);
				ts.duration = 1.0f;
				ts.eventReceiver = this.gameObject;
				ts.callWhenFinished = "msgFinishScale";

				// The toy flies to its result slot only when GD.mToyResultPos indexes a set entry;
				// otherwise it just shrinks in place.
				if (GD.mToyResultPos >= 0 && GD.mToyResultPos < mToyResults.Length)
				{
					if (mToyResults[GD.mToyResultPos] != null)
					{
						Tween_Position tp = mFallObj.AddComponent<Tween_Position>();
						tp.from = mFallObj.transform.position;
						tp.to = mToyResults[GD.mToyResultPos].position;
						tp.duration = 1.0f;
					}
				}
			}

			mSuccessEffect.StopAnimation();

			if (mGamePanel != null)
			{
				mGamePanel.SendMessage("msgStopSound", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Marks the toy's kind as caught, refreshes the results, resets for the next round, and goes
	/// to the count panel when all kinds are caught or money is gone.
	/// </summary>
	private void msgFinishScale()
	{
		GD.mCatchToyKindState[GD.mToyResultPos] = true;

		if (mGamePanel)
		{
			mGamePanel.SendMessage("msgUpdateResults", true, SendMessageOptions.DontRequireReceiver);
		}

		ResetController();

		if (GD.IsAllKindCatch() || GD.mMoney <= 0)
		{
			msgCount();
		}
	}

	private void msgCameraCloseToObj()
	{
		// Arms the catch window before the camera closes in on the catcher.
		mStartCatch = true;
		mCamera.SendMessage("msgCloseToObj", mPlayer.gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void msgCameraBackTo()
	{
		mCamera.SendMessage("msgBackTo", SendMessageOptions.DontRequireReceiver);
	}
#endregion
}
