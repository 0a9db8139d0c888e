/*
 * Shows the record screen. On start it plays random background music if a BGMManager is on the
 * same object, then writes the play and success counts held in GD into their labels. Back, and the
 * escape key through OnEscape, loads the station scene. The other handlers exit through
 * PaymentSDK, open more games when PaymentSDK reports some, or show an interstitial ad.
 */
using UnityEngine;

public class SceneRecord : Scene {

	public UILabel mPlayCnt;
	public UILabel mSuccessCnt;
	public UILabel mFailureCnt;
	public UILabel mSuccessRate;
	public UILabel mItemKindCnt;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		BGMManager bgm = GetComponent<BGMManager> ();
		if (bgm != null) {
			bgm.PlayRandom (true);
		}
		UpdateContents();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}
	
	protected override void OnEscape() {
		msgBack (null);
	}
	
	private void msgBack(UnityEngine.Object obj) {
		Debug.Log ("SceneRecord::msgBack");
		// The pressing button, if any, is disabled so it cannot be clicked again while the level
		// loads.
		UIImageButtonEnabler.EnableImageButton(obj, false);
		LoadLevel (GD.SCN_STATION);
	}
	
	private void msgExitGame(UnityEngine.Object obj) {
		Debug.Log ("SceneRecord::msgExitGame");
		UIImageButtonEnabler.EnableImageButton(obj, false);
		PaymentSDK.getInstance.exitGame();
	}
	
	/// <summary>
	/// Any label left unassigned is skipped. Prepending an empty string turns the count into text,
	/// so 7 shows as "7".
	/// </summary>
	public void UpdateContents() {
		if (mPlayCnt != null) {
			mPlayCnt.text = "" + GD.mPlayCnt;
		}
		if (mSuccessCnt != null) {
			mSuccessCnt.text = "" + GD.mSuccessCnt;
		}
	}
	
	private void msgUpdate(UnityEngine.Object obj) {
		Debug.Log ("SceneRecord::msgUpdate");
		if(PaymentSDK.getInstance.haveMoreGame())
			PaymentSDK.getInstance.startMoreGame();
	}
	
	private void msgEvaluate(UnityEngine.Object obj) {
		Debug.Log ("SceneRecord::msgEvaluate");
		Adunion4Unity.Instance.showInterstitialAd("gamescore");
	}
}
