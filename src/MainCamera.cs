/*
 * Orbits the camera around the world Y axis between three stops: LEFT at 90 degrees, CENTER at 0
 * and RIGHT at -90. Each frame it rotates the start position by mAngle. Drag messages preview and
 * commit partial turns, and msgMoveEnd snaps to a stop through StartRotate and PlayAnimation,
 * which Update then animates. msgCloseToObj adds a Tween_Position to move closer. msgBackTo
 * reverses it and chains to msgMoveToCenter, which removes the tween and turns back to center.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	
	/// <summary>
	/// Holds the stop that the camera is at or heading toward. StartRotate updates it when an
	/// animation starts.
	/// </summary>
	private CAMERA_STATE mCameraState;
	private bool mPlaying;
	private float mAngle;
	private float mSpeed;
	private float mMinAngle;
	private Vector3 mFirstPos = Vector3.zero;
	
	public float mAniTime = 1.0f;
	/// <summary>
	/// mMinAngle and mMaxAngle are the bounds of the current animation, set by PlayAnimation.
	/// </summary>
	private float mMaxAngle = 90.0f;

	void Start () {		
		mFirstPos = transform.position;
		mAngle = transform.eulerAngles.y;
	}
	
	void Update () {
		
		if (!mPlaying){
			return;
		}
		mAngle += mSpeed * Time.deltaTime;
		// The animation ends when either bound is reached. With PlayAnimation(0, 90) and mAniTime
		// 1, the speed is 90 degrees per second, which reaches 90 after about a second of frames.
		if(mAngle >= mMaxAngle || mAngle <= mMinAngle){
			
			mPlaying = false;
		}
		
		mAngle = Util.ClampAngle(mAngle, mMinAngle,mMaxAngle);
		
		Quaternion newQ = Quaternion.Euler(0,mAngle,0);
				
		transform.rotation = newQ;
		// Rotating the start position, rather than the current one, keeps the camera on a fixed
		// circle about the origin.
		transform.position = newQ * mFirstPos;
	}
	
	public CAMERA_STATE cameraState{
		
		get{
			return mCameraState;
		}
		set{
			mCameraState = value;
		}
	}
	
	
	public bool IsPlaying(){
		
		return mPlaying;
	}
	
	void msgCloseToObj( GameObject obj ){
		
		if( obj != null )
		{
			// Adds a new tween on every call. msgBackTo and msgMoveToCenter find it with
			// GetComponent.
			Tween_Position twc = gameObject.AddComponent<Tween_Position>();
			
			twc.from = transform.localPosition;
			twc.to = obj.transform.localPosition;
			twc.to.y = twc.from.y;
			// The target is moved 60% of the way there with the height kept, then lowered. From
			// (0,2,-10) toward (4,0,0), this gives (2.4,1.7,-6).
			twc.to = (twc.from + twc.to) * 0.6f;
			twc.to.y = twc.from.y - 0.3f;
			twc.duration = 1.0f;
			
			twc.Reset();	
		}
	}
	
	void msgBackTo(){
		
		Tween_Position twp = gameObject.GetComponent<Tween_Position>();
		
		if( twp != null )
		{
			// Swapping the endpoints returns the camera to where the close-up started. When it
			// finishes, the tween calls msgMoveToCenter.
			twp.to = twp.from;
			twp.from = transform.localPosition;
			twp.eventReceiver = gameObject;
			twp.callWhenFinished = "msgMoveToCenter";
			twp.duration = mAniTime;
			twp.enabled = true;	
			
			twp.Reset();
		}
	
	}
	
	void msgMoveToCenter(){
		
		Tween_Position twp = gameObject.GetComponent<Tween_Position>();
		
		if( twp != null )
		{
			Object.Destroy( twp );	
		}
		
		// From LEFT or RIGHT, the camera rotates back to CENTER after the return move.
		switch( mCameraState ){
		case CAMERA_STATE.CAMS_RIGHT:
			StartRotate(mCameraState, true);
			break;
		case CAMERA_STATE.CAMS_LEFT:
			StartRotate(mCameraState, false);
			break;
		}
	}
	
	void msgMoveToLeft(){
		
		StartRotate(mCameraState, false);
	}
	
	void msgMoveToRight(){
		
		StartRotate(mCameraState, true);
	}
	
	/// <summary>
	/// Previews a drag without changing mAngle. One screen width equals 90 degrees, so a 240-pixel
	/// drag on a 960-pixel screen shows mAngle - 22.5. A positive drag at RIGHT or a negative one
	/// at LEFT is ignored.
	/// </summary>
	void msgMove( float drag_length ){
		if( drag_length >= 0 )
		{
			if( mCameraState == CAMERA_STATE.CAMS_RIGHT )	
			{	
				return;
			}
		}
		else
		{
			if( mCameraState == CAMERA_STATE.CAMS_LEFT )	
			{	
				return;
			}
		}
		
		float percent = drag_length / Screen.width;
		
		percent = Mathf.Clamp( percent, -1.0f, 1.0f );
		
		float angle = mAngle - 90.0f * percent;
		
		Quaternion newQ = Quaternion.Euler( 0, angle, 0 );
		
		transform.rotation = newQ;
		transform.position = newQ * mFirstPos;

	}
	
	void msgMoveRelease( float drag_length ){
		
		if( drag_length >= 0 )
		{
			if( mCameraState == CAMERA_STATE.CAMS_RIGHT )	
			{	
				return;
			}
		}
		else
		{
			if( mCameraState == CAMERA_STATE.CAMS_LEFT )	
			{	
				return;
			}
		}
		
		float percent = drag_length / Screen.width;
		
		percent = Mathf.Clamp( percent, -1.0f, 1.0f );
		
		// Commits the dragged angle into mAngle.
		mAngle -= 90.0f * percent;
	}
	
	void msgMoveEnd( float drag_length ){
		
		
		if( drag_length >= 0 )
		{
			if( mCameraState == CAMERA_STATE.CAMS_RIGHT )	
			{	
				return;
			}
		}
		else
		{
			if( mCameraState == CAMERA_STATE.CAMS_LEFT )	
			{	
				return;
			}
		}
		
		float percent = drag_length / Screen.width;
		
		percent = Mathf.Clamp( percent, -1.0f, 1.0f );
		
		mAngle -= 90.0f * percent;
	
		// With half a screen width or more, the camera turns on to the next stop. With less, it
		// passes the neighboring stop to StartRotate, so the animation bounds include the partial
		// angle and the camera snaps back. For example, a quarter drag from CENTER leaves mAngle
		// at -22.5, then plays from -90 to 0 and ends at 0 with the state still CENTER.
		if( percent >= 0.5f )
		{
			StartRotate( mCameraState, false );
		}
		else if( percent >= 0 )
		{
			if( mCameraState == CAMERA_STATE.CAMS_CENTER )		
			{	
				StartRotate( CAMERA_STATE.CAMS_RIGHT, true );
			}
			else if( mCameraState == CAMERA_STATE.CAMS_LEFT )	
			{	
				StartRotate( CAMERA_STATE.CAMS_CENTER, true );
			}
		}
		else if( percent >= -0.5f )
		{
			if( mCameraState == CAMERA_STATE.CAMS_CENTER )	
			{	
				StartRotate( CAMERA_STATE.CAMS_LEFT, false );
			}
			else if( mCameraState == CAMERA_STATE.CAMS_RIGHT )	
			{	
				StartRotate( CAMERA_STATE.CAMS_CENTER, false );
			}
			
		}
		else
		{
			StartRotate( mCameraState, true );
		}
	}
	
	/// <summary>
	/// When left is true the angle moves toward +90. A move past LEFT or RIGHT does nothing.
	/// </summary>
	void StartRotate( CAMERA_STATE from, bool left )
	{
		switch( from )
		{
		case CAMERA_STATE.CAMS_CENTER:
			if( left )
			{
				PlayAnimation(0, 90.0f);	
				mCameraState = CAMERA_STATE.CAMS_LEFT;
			}
			else
			{
				PlayAnimation(0, -90.0f);
				mCameraState = CAMERA_STATE.CAMS_RIGHT;	
			}
			break;
		case CAMERA_STATE.CAMS_LEFT:
			if( !left )
			{
				PlayAnimation(90.0f, 0);
				mCameraState = CAMERA_STATE.CAMS_CENTER;
			}
			break;
		case CAMERA_STATE.CAMS_RIGHT:
			if( left )
			{
				PlayAnimation(-90.0f,0);
				mCameraState = CAMERA_STATE.CAMS_CENTER;
			}
			break;
		}
			
	}
	void PlayAnimation( float start_angle, float end_angle ){
		mPlaying = true;	
		if( start_angle > end_angle )
		{
			mMinAngle = end_angle;	
			mMaxAngle = start_angle;
		}
		else
		{
			mMinAngle = start_angle;
			mMaxAngle = end_angle;
		}

		// The speed is signed, so a move from 90 to 0 runs at -90/mAniTime degrees per second.
		mSpeed = (end_angle - start_angle) / mAniTime;
	}
	
   
}
