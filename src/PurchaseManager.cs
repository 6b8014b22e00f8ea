/*
 * Starts Google in-app billing and carries out store purchases: coin packs through billing, and
 * lives through diamonds or a rewarded video.
 */
using UnityEngine;
using Prime31;

public class PurchaseManager : MonoBehaviour 
{
	public static PurchaseManager _instance;

	public string[]		SKUs;

	// Use this for initialization
	void Start () 
	{
		// Set in Start, so callers must not use _instance before this Start has run.
		_instance = this;
		
		GoogleIAB.init( "YOUR_GOOGLE_PLAY_LICENSE_KEY" );
	}
	
	public void AttemptCoinPurchase(CoinStoreButton.PurchaseType _pt)
	{
		if (PlayGameServices.isSignedIn())
		{
			// SKUs is indexed one below the purchase type's int value, so value 1 buys SKUs[0].
			// Without a Play Games sign-in, only authentication starts and nothing is bought.
			GoogleIAB.purchaseProduct( SKUs[(int)_pt - 1]);
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}
	
	public void AttemptLivesPurchase(LiveStoreMenu.PurchaseType _pt)
	{
		SoundManager _sm = FindObjectOfType<SoundManager>();

		switch (_pt)
		{
		case LiveStoreMenu.PurchaseType.VIDEO:
			if (_sm != null)
			{
				_sm.PlayButtonFX();
			}

			AdManager.instance.ShowRewardedAd (true);
			break;

		case LiveStoreMenu.PurchaseType.LIVES_1:
			if (_sm != null)
			{
				_sm.PlayPurchaseFX();
			}
            
			// No balance check happens here. LivesStoreButton.Press compares the same prices (500,
			// 750, 1250) before calling, so the two must stay in step.
			GameCore._instance.SpendDiamonds(500);
			GameCore._instance.AddLives(1);
			break;
			
		case LiveStoreMenu.PurchaseType.LIVES_2:
			if (_sm != null)
			{
				_sm.PlayPurchaseFX();
			}
            
			GameCore._instance.SpendDiamonds(750);
			GameCore._instance.AddLives(2);
			break;
			
		case LiveStoreMenu.PurchaseType.LIVES_3:
			if (_sm != null)
			{
				_sm.PlayPurchaseFX();
			}
            
			GameCore._instance.SpendDiamonds(1250);
			GameCore._instance.AddLives(3);
			break;
		}
	}
}
