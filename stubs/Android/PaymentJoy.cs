// Stand-in for the Android payment service com.aldenia.PaymentSdkV2.PaymentJoy. It answers as a
// store where nothing is paid: no charge ever succeeds. It logs what the service would show.
using System.Collections.Generic;
using UnityEngine;

namespace com.aldenia.PaymentSdkV2
{
	public class PaymentJoy
	{
		// The service's result codes: 2 is a failed charge, -1 no result yet.
		const int FAILED = 2;
		const int NORESULT = -1;
		static string mHandleName;
		static readonly Dictionary<int, int> mResults = new Dictionary<int, int>();

		public static void onCreate(object activity) { Debug.Log("PaymentJoy::onCreate"); }

		public static void setHandleName(string name) { mHandleName = name; }

		/// <summary>The charge fails, and the failure is reported to the handler object.</summary>
		public static void doCharge(int chargeIndex)
		{
			mResults[chargeIndex] = FAILED;
			GameObject handler = mHandleName == null ? null : GameObject.Find(mHandleName);
			if (handler != null)
			{
				handler.SendMessage("handleResult", FAILED + "," + chargeIndex + ",not paid");
			}
		}

		public static int getResult(int chargeIndex)
		{
			return mResults.TryGetValue(chargeIndex, out int result) ? result : NORESULT;
		}

		public static void exitGame(object activity) { Application.Quit(); }

		public static bool haveMoreGame() { return false; }

		public static bool haveGift() { return false; }

		public static bool isMusicon() { return true; }

		public static void pause(object activity) { Debug.Log("PaymentJoy::pause"); }

		public static void startMoreGame(object activity) { Debug.Log("PaymentJoy::startMoreGame"); }

		public static void startShare(object activity, string title, string content, string imgPath, object callback) { Debug.Log("PaymentJoy::startShare " + title); }

		public static void startExchangeGift(object activity, int chargeIndex) { Debug.Log("PaymentJoy::startExchangeGift " + chargeIndex); }

		public static void startGetFreeKey(object activity, int chargeIndex) { Debug.Log("PaymentJoy::startGetFreeKey " + chargeIndex); }
	}
}
