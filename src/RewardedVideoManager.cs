/*
 * Plays the "rewardedVideo" Unity Ads placement and grants its reward from the result callback:
 * 100 diamonds by default, or one life when _forLives is true. A finished ad also plays the
 * purchase sound if a SoundManager is in the scene. Skipped or failed ads only log and grant
 * nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardedVideoManager : MonoBehaviour 
{
	public static RewardedVideoManager _instance;
	void Awake()
	{
		_instance = this;
	}

	public void ShowRewardedAd(bool _forLives = false)
	{
		if (_forLives)
		{
			// If the placement is not ready, nothing is shown and no callback runs.
			if (Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions { resultCallback = HandleLivesShowResult };
				Advertisement.Show("rewardedVideo", options);
			}
		}
		else
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions { resultCallback = HandleCoinsShowResult };
				Advertisement.Show("rewardedVideo", options);
			}		
		}
	}

	private void HandleCoinsShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			GameCore._instance.AddDiamonds(100);
			SoundManager _sm = FindObjectOfType<SoundManager>();
			if(_sm != null)
			{
				_sm.PlayPurchaseFX();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	private void HandleLivesShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// Goes through AddLives, so the new count is saved at once; no upper limit on lives is
			// applied here.
			GameCore._instance.AddLives(1);
			SoundManager _sm = FindObjectOfType<SoundManager>();
			if(_sm != null)
			{
				_sm.PlayPurchaseFX();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
