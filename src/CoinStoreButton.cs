/*
 * Runs the store action chosen by _pType. The video option plays a rewarded ad with the default
 * coin reward. Each coin pack credits diamonds at once in the macOS editor, or goes through
 * PurchaseManager on any other platform.
 */
using UnityEngine;

public class CoinStoreButton : MonoBehaviour 
{
	public enum PurchaseType
	{
		VIDEO,
		COINS_500,
		COINS_2500,
		COINS_10000
	}

	public PurchaseType _pType;

	public void Press()
	{
		switch(_pType)
		{
		case PurchaseType.VIDEO:
			AdManager.instance.ShowRewardedAd();
			break;
		case PurchaseType.COINS_500:
			// Only the macOS editor matches here; every other editor or device takes the billing
			// path.
			if (Application.platform == RuntimePlatform.OSXEditor) 
			{
				GameCore._instance.AddDiamonds(500);	
			} 
			else 
			{
				PurchaseManager._instance.AttemptCoinPurchase(PurchaseType.COINS_500);
			}
			break;
		case PurchaseType.COINS_2500:
			if (Application.platform == RuntimePlatform.OSXEditor) 
			{
				GameCore._instance.AddDiamonds(2500);	
			} 
			else 
			{
				PurchaseManager._instance.AttemptCoinPurchase(PurchaseType.COINS_2500);
			}
			break;
		case PurchaseType.COINS_10000:
			if (Application.platform == RuntimePlatform.OSXEditor) 
			{
				GameCore._instance.AddDiamonds(10000);	
			} 
			else 
			{
				PurchaseManager._instance.AttemptCoinPurchase(PurchaseType.COINS_10000);
			}
			break;
		}
	}
}
