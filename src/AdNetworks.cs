using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

// The ad networks behind AdManager: Chartboost's interstitial (the one MainMenu caches) and Unity Ads' banner.
public class AdNetworks : MonoBehaviour 
{
	public void ShowInterstitial()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}

	public void ShowBanner()
	{
		Advertisement.Banner.Show("banner");
	}

	public void HideBanner()
	{
		Advertisement.Banner.Hide();
	}
}
