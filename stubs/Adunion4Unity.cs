// Stand-in for the ad service Adunion4Unity: no ad is fetched or shown; it logs what it would
// show and keeps whether a banner is up.
using UnityEngine;

public class Adunion4Unity
{
	static Adunion4Unity mInstance;

	public static Adunion4Unity Instance { get { return mInstance ?? (mInstance = new Adunion4Unity()); } }

	public bool bannerShown { get; private set; }

	public void showInterstitialAd(string placement) { Debug.Log("Ad: interstitial " + placement); }

	public void showBannerAd(int position)
	{
		bannerShown = true;
		Debug.Log("Ad: banner " + position);
	}

	public void closeBannerAd()
	{
		bannerShown = false;
		Debug.Log("Ad: banner closed");
	}

	public void destroy()
	{
		bannerShown = false;
		Debug.Log("Ad: destroyed");
	}

	public void linkTo(string placement) { Debug.Log("Ad: link " + placement); }
}
