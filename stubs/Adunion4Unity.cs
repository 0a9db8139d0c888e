// Stand-in for the ad service Adunion4Unity: no ad is fetched or shown; it logs what it would
// show.
using UnityEngine;

public class Adunion4Unity
{
	static Adunion4Unity mInstance;

	public static Adunion4Unity Instance { get { return mInstance ?? (mInstance = new Adunion4Unity()); } }

	public void showInterstitialAd(string placement) { Debug.Log("Ad: interstitial " + placement); }

	public void showBannerAd(int position) { Debug.Log("Ad: banner " + position); }

	public void closeBannerAd() { Debug.Log("Ad: banner closed"); }

	public void destroy() { Debug.Log("Ad: destroyed"); }

	public void linkTo(string placement) { Debug.Log("Ad: link " + placement); }
}
