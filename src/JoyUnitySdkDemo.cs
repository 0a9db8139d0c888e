/*
 * Persistent startup object. It initializes the PaymentSDK wrapper, shows the start interstitial
 * and a banner ad, quits on Escape or Home, and formats comma-separated payment results.
 */
using UnityEngine;

public class JoyUnitySdkDemo : MonoBehaviour {

	private bool isMusic = true;
	private string resultStr = string.Empty;
	// Use this for initialization

	void Awake() {

		// Kept across scene loads so the SDK setup runs once.
		DontDestroyOnLoad(gameObject);

		Debug.LogError("HH");
		PaymentSDK.getInstance.initPaymentSDK();

		PaymentSDK.getInstance.setHandleName("Main Camera");

		isMusic = PaymentSDK.getInstance.isMusic();

	}

	void Start () {
	
			Adunion4Unity.Instance.showInterstitialAd ("gamestart");

			Adunion4Unity.Instance.showBannerAd (1);

	}

	void Pause(){
		
		PaymentSDK.getInstance.pause();
		
	}
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)){
			

				Adunion4Unity.Instance.destroy();
				Application.Quit();

		}

	}
	
	void OnGUI(){
		
	}
	
	public void handleResult(string result){
		
		Debug.Log (result);
		
		
		// Reads the first three comma-separated fields, so the result string needs at least three.
		string[] resultStr =result.Split (',');
		
		this.resultStr = "  resultCode:"+resultStr [0] +"  charge_index:"+resultStr [1] + "  result:"+resultStr[2];
		
	}
	
}
