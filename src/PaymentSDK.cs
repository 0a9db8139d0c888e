/*
 * Wraps an Android Java payment class through AndroidJavaClass behind a single instance.
 * initPaymentSDK must run first, because it creates mJavaClass and every other method calls
 * through it. Most calls also pass the current Unity activity, read from
 * UnityPlayer.currentActivity. PaymentResultCode holds integer result codes and string charge
 * codes.
 */
using UnityEngine;

public class PaymentResultCode{
	
	public const int PAYMENT_SUCCESS = 1;
	
	public const int PAYMENT_FAILED = 2;
	
	/// <summary>
	/// -1 is the code for no result.
	/// </summary>
	public const int PAYMENT_NORESULT = -1;
	
	public const string CHARGE_SUCCESS = "1";
	public const string CHARGE_FAILED = "2";
	
	
	
	
}

public class PaymentSDK
{
	/// <summary>
	/// The private constructor means instances come only from getInstance.
	/// </summary>
	private PaymentSDK ()
	{
	}

	private static PaymentSDK mInstance = null;

	/// <summary>
	/// The instance is created on first read and reused after that.
	/// </summary>
	public static PaymentSDK getInstance {

		get {

			if (mInstance == null) {

				mInstance = new PaymentSDK ();
			}

			return mInstance;


		}


	}
	
	private AndroidJavaClass mJavaClass;
	/// <summary>
	/// Makes a second initPaymentSDK call only log instead of creating the Java class again.
	/// </summary>
	private bool isCreated;
	

	public void initPaymentSDK ()
	{
		
		if(isCreated){
			
			Debug.Log("already created");
			
		}else{
			
			isCreated = true;
			
			mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
			
			// The using blocks dispose the Java references for UnityPlayer and the activity after
			// onCreate.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				
					mJavaClass.CallStatic("onCreate",jo);
				
					}
			}
		
		}

	}
	
	
	public void doCharge(int chargeIndex){
		
		// Calls through mJavaClass, so it needs initPaymentSDK to have run first.
		mJavaClass.CallStatic("doCharge", chargeIndex);
	}
	
	
	public int getResult(int chargeIndex){
		
		
		return mJavaClass.CallStatic<int>("getResult", chargeIndex);
		
		
		
	}
	
	public void exitGame(){
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				
				mJavaClass.CallStatic("exitGame",jo);
				
			}
		}
		
	}
	
	public bool haveMoreGame(){
		
		// An empty object array calls the static method with no arguments.
		return mJavaClass.CallStatic<bool>("haveMoreGame", new object[0]);

	}

	public bool haveGift(){
		
		return mJavaClass.CallStatic<bool>("haveGift", new object[0]);
		
	}

	public void pause(){
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				
				mJavaClass.CallStatic("pause",jo);
				
			}
		}

	}

	public void startMoreGame(){

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				
				mJavaClass.CallStatic("startMoreGame",jo);
				
			}
		}

	}
	
	public bool isMusic(){
		
		// The Java-side method is named isMusicon.
		return mJavaClass.CallStatic<bool>("isMusicon", new object[0]);
		
	}
	
	public void setHandleName(string name)
	{
		// JoyUnitySdkDemo passes the GameObject name "Main Camera" here.
		mJavaClass.CallStatic("setHandleName", name);

	}
	
	public void startShare(string title, string content, string imgPath){
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				
				// The fifth argument is passed as null.
				mJavaClass.CallStatic("startShare",new object[]{jo, title, content, imgPath, null});
				
			}
		}
		
	}
	
	public void startExchangeGift(int chargeIndex){

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {

				mJavaClass.CallStatic("startExchangeGift", new object[]{jo, chargeIndex});

			}
		}

	}
	
	public void startGetFreeKey(int chargeIndex)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				
				mJavaClass.CallStatic("startGetFreeKey", new object[]{jo, chargeIndex});

			}
		}
	}
	

}
