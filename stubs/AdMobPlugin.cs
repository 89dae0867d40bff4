// Stand-in for the ad plugin: no network and no ads. It keeps whether a banner was made and is shown
// and whether an interstitial was requested, and writes each call as one line through Debug.Log.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour {

	public enum AdSize { SMART_BANNER }

	public bool bannerCreated;
	public bool bannerShown;
	public bool interstitialRequested;

	public void CreateBanner(string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice){
		bannerCreated = true;
		Debug.Log("ad: CreateBanner " + adUnitId + " " + adSize);
	}
	public void RequestAd(){
		Debug.Log("ad: RequestAd");
	}
	public void ShowBanner(){
		bannerShown = bannerCreated;
		Debug.Log("ad: ShowBanner");
	}
	public void HideBanner(){
		bannerShown = false;
		Debug.Log("ad: HideBanner");
	}
	public void RequestInterstitial(){
		interstitialRequested = true;
		Debug.Log("ad: RequestInterstitial");
	}
	/// <summary>Shows an interstitial only when one was requested, then forgets it.</summary>
	public void ShowInterstitial(){
		Debug.Log(interstitialRequested ? "ad: ShowInterstitial shown" : "ad: ShowInterstitial none requested");
		interstitialRequested = false;
	}
}
