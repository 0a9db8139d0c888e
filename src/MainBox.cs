/*
 * Switches the box between two tween components, one per message. Each message disables the other
 * tween, assigns its texture and restarts its own tween only when it is not already running.
 */
using UnityEngine;

public class MainBox : MonoBehaviour {
	
	public Texture tweenTexture;
	public Texture tweenAlpha;
	
	private Tween_Texture mTweenTexture;
	private Tween_Alpha mTweenAlpha;
	
	// Use this for initialization
	void Start () {
		
		mTweenAlpha = GetComponent<Tween_Alpha>();	
		mTweenTexture = GetComponent<Tween_Texture>();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void msgTweenAlpha(){
		
		if (mTweenTexture != null){
			
			mTweenTexture.enabled = false;
		}
		
		if (mTweenAlpha != null && !mTweenAlpha.enabled){
			
			mTweenAlpha.material.mainTexture = tweenAlpha;
			mTweenAlpha.enabled = true;
			// The alpha is set back to the tween's start value before Reset, so the fade begins
			// from `from`.
			mTweenAlpha.alpha = mTweenAlpha.from;
			mTweenAlpha.Reset();
		}
	}
	
	void msgTweenTexture(){
		
		if (mTweenAlpha != null){
			
			// The alpha is set to 1 before the alpha tween is turned off.
			mTweenAlpha.alpha = 1.0f;
			mTweenAlpha.enabled = false;
		}
		
		if (mTweenTexture != null && !mTweenTexture.enabled){
			if (mTweenTexture.material != null){

				mTweenTexture.material.mainTexture = tweenTexture;
			}
			mTweenTexture.enabled = true;
			mTweenTexture.Reset();
		}

	}
}
