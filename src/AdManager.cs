/*
 * Forwards ad requests to the AdNetworks component on the same object and rewarded videos to
 * RewardedVideoManager, and asks for the banner again every 35 seconds while it is shown.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class AdManager : MonoBehaviour 
{
	public static AdManager instance = null;
	public static int _count = 0;

	bool b_showingBannerAd = false;
	float _bannerTimer = 35f;
	void Awake ()
	{
		instance = this;
	}

	public void ShowAd()
	{
		GetComponent<AdNetworks>().ShowInterstitial();
	}

	public void ShowRewardedAd(bool _forLives = false)
	{
		if (Advertisement.IsReady()) 
		{
			RewardedVideoManager._instance.ShowRewardedAd(_forLives);
		}
	}

	public void ShowBannerAd()
	{
		GetComponent<AdNetworks>().ShowBanner();
		b_showingBannerAd = true;
	}

	public void HideBannerAd()
	{
		GetComponent<AdNetworks>().HideBanner();
		b_showingBannerAd = false;
	}

	void Update()
	{
		if(b_showingBannerAd)
		{
			// Hiding does not reset this countdown, so a banner shown again resumes from the
			// remaining time.
			_bannerTimer -= Time.deltaTime;
			if(_bannerTimer <= 0)
			{
				GetComponent<AdNetworks>().ShowBanner();
				_bannerTimer = 35f;
			}
		}
	}
}
