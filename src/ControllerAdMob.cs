/*
 * Sets up ads when a scene starts. The first time, it creates the banner through the AdMobPlugin
 * on this object, stores the plugin in InicialAdMob and shows the banner. Later, it shows the
 * banner only on scene 0, sometimes requests an interstitial, and then calls ShowInterstitial.
 */
using UnityEngine;

[RequireComponent (typeof (AdMobPlugin))]
public class ControllerAdMob : MonoBehaviour {
	private const string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
	private const string INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";
	private AdMobPlugin ad;
	
	void Start () {

		if(InicialAdMob.flagCreated==false)
		{
			createAdMob();
			InicialAdMob.AdMobCreated(ad);
			InicialAdMob.admob.ShowBanner();
		}
		else
		{
			// Request chances by scene index: 1 in 9 on scene 0, 1 in 4 on scenes 1 and 2, and 1
			// in 5 on scene 3.
			switch(Application.loadedLevel)
			{
			case 0:
				InicialAdMob.admob.ShowBanner();
				if(Random.Range(1,10)==1)
				{
					InicialAdMob.admob.RequestInterstitial();
				}
				break;
			case 1:
				InicialAdMob.admob.HideBanner();
				if(Random.Range(1,5)==1)
				{
					InicialAdMob.admob.RequestInterstitial();
				}
				break;
			case 2:
				InicialAdMob.admob.HideBanner();
				if(Random.Range(1,5)==1)
				{
					InicialAdMob.admob.RequestInterstitial();
				}
				break;
			case 3:
				InicialAdMob.admob.HideBanner();
				if(Random.Range(1,6)==1)
				{
					InicialAdMob.admob.RequestInterstitial();
				}
				break;
			}
			InicialAdMob.admob.ShowInterstitial();
		}
	}
	
	void createAdMob ()
	{
		ad = GetComponent<AdMobPlugin>();
		ad.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.SMART_BANNER, false, INTERSTITIAL_ID, false);
		ad.RequestAd();
	}
}
/// <summary>
/// Static fields outlive scene loads, so the plugin is created once and then shared.
/// </summary>
public class InicialAdMob
{
	public static AdMobPlugin admob;
	public static bool flagCreated;
	public static void AdMobCreated (AdMobPlugin ad)
	{
		admob = ad;
		flagCreated=true;
	}
}
