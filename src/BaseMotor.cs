/*
 * Moves and turns its GameObject from per-axis speeds and angle rates, scaled by Time.deltaTime.
 * Start caches the CharacterController, and subclasses call UpdatePosition and UpdateRotation each
 * frame. The speed setters clamp every value into the MIN_SPEED to MAX_SPEED range.
 */
using UnityEngine;

public class BaseMotor : MonoBehaviour { 

	public float MAX_SPEED = 1.0f;
	public float MIN_SPEED = 0.3f;
	
	protected  CharacterController mCtrlr;
	
	private float mXSpeed = 0.0f;
	private float mYSpeed = 0.0f;
	private float mZSpeed = 0.0f;
	
	private float mXAngle = 0.0f;
	private float mYAngle = 0.0f;
	private float mZAngle = 0.0f;
	
	// Use this for initialization
	protected virtual void Start () {

		mCtrlr = this.GetComponent<CharacterController>();
	}
	
	/// <summary>
	/// Changes only the bounds. Speeds already stored keep their values until they are set again.
	/// </summary>
	protected void SetSpeedRange( float _min, float _max )
	{
		MIN_SPEED = _min;
		MAX_SPEED = _max;
	}
	
	public float xspeed{
		get{ return mXSpeed; } 
		// Clamping means the setter can never store zero while MIN_SPEED is above zero. With the
		// defaults, 5 becomes 1.0 and 0 becomes 0.3.
		set{ mXSpeed = Mathf.Clamp( value, MIN_SPEED, MAX_SPEED ); } 
	}
	
	public float yspeed{
		get{ return mYSpeed; } 
		set{ mYSpeed = Mathf.Clamp( value, MIN_SPEED, MAX_SPEED ); } 
	}
	
	public float zspeed{
		get{ return mZSpeed; } 
		set{ mZSpeed = Mathf.Clamp( value, MIN_SPEED, MAX_SPEED ); } 
	}
	
	protected void UpdateRotation(){
		
			transform.Rotate( Time.deltaTime * mXAngle, Time.deltaTime * mYAngle, Time.deltaTime * mZAngle );
	}
	
	protected void UpdatePosition(){
		
		if( mCtrlr != null )
		{
			// CharacterController.Move takes a world-space offset and stops at colliders.
			Vector3 move = Vector3.right * mXSpeed * Time.deltaTime + 
							Vector3.forward * mZSpeed * Time.deltaTime + 
							Vector3.up * mYSpeed * Time.deltaTime;
			mCtrlr.Move( move );
		}
		else
		{
			// Without a controller, Translate defaults to the object's local axes and ignores
			// collisions.
			transform.Translate(Vector3.right * mXSpeed * Time.deltaTime);
			transform.Translate(Vector3.forward * mZSpeed * Time.deltaTime);
			transform.Translate(Vector3.up * mYSpeed * Time.deltaTime);	
		}
		
	}
}
