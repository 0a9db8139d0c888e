/*
 * Flipbook animator that cycles mTextures into the material's _MainTex at mFramePerSec.
 * PlayAnimation activates the object and plays for f_time seconds, or loops when f_time is
 * negative. StopAnimation deactivates the object and is also called from Start, so sprites begin
 * hidden.
 */
using UnityEngine;

public class Sprite : MonoBehaviour {
	
	
	public Texture[] mTextures = null;	
	public int mFramePerSec;
	
	
	private Material mMaterial = null;
	private int		 mCurrentFrame = -1;
	private float	 mUpdateTime = 0;
	private float	 mAccumTimeAfterUpdate = 0;
	private float	 mTime;
	private bool	 mPlaying = false;
	private bool	 mLoop;
	
	// Use this for initialization
	void Start () {
	
		mMaterial = this.gameObject.renderer.material;
		
		// At 10 frames per second this is 0.1 seconds per frame. With 0, the division gives
		// infinity and the frames never advance.
		mUpdateTime = 1.0f / mFramePerSec;
		
		StopAnimation();
	}
	
	// Update is called once per frame
	void Update () {	
		if (mPlaying){

			if(!mLoop){
				
				mTime -= Time.deltaTime;

				if (mTime <= 0){
					
					StopAnimation();	
				}
			}
			
			mAccumTimeAfterUpdate += Time.deltaTime;
			
			if (mAccumTimeAfterUpdate >= mUpdateTime){
				
				UpdateTexture();
				
				// The accumulator is reset to zero rather than reduced, so leftover time is
				// dropped and at most one frame advances per Update.
				mAccumTimeAfterUpdate = 0;
			}
		}
	}
	
	void UpdateTexture(){
		
		if (mTextures.Length <= 0){
			
			return;
		}
		
		mCurrentFrame++;
		
		if (mCurrentFrame >= mTextures.Length){
				
			mCurrentFrame = 0;
		}
		

		if (mMaterial != null){
			
			mMaterial.SetTexture("_MainTex", mTextures[mCurrentFrame]);
		}
		
	}
	
	public void PlayAnimation(float f_time){
		
		this.gameObject.SetActiveRecursively(true);
		mPlaying = true;
		mTime = f_time;
		mLoop = (f_time < 0);
		// -1 lets the immediate UpdateTexture call show frame 0 right away.
		mCurrentFrame = -1;
		mAccumTimeAfterUpdate = 0;
		UpdateTexture();
	}
	
	public bool IsPlaying(){
		
		return mPlaying;
	}
	
	public void StopAnimation(){
		this.gameObject.SetActiveRecursively(false);
		mPlaying = false;
	}
}
