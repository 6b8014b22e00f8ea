	using UnityEngine;
using UnityEngine.UI;

public class InGame_LivesStoreButton : MonoBehaviour 
{
	public LiveStoreMenu.PurchaseType _pType;
	int _cost;
	public Button _btn;
	
	// Update is called once per frame
	void Update () 
	{
		
		// Runs every frame. It sets each pack's diamond cost and enables a pack only if it keeps
		// lives at 3 or fewer, e.g. at 2 lives only the 1-life pack.
		switch(_pType)
		{		
		
		case LiveStoreMenu.PurchaseType.VIDEO:
		case LiveStoreMenu.PurchaseType.LIVES_1:
			if(_cost != 500)
			{
				_cost = 500;
			}
			
			if(GameCore._instance.GetLives() >= 3)
			{
				if(_btn.interactable)
				{
					_btn.interactable = false;
				}	
			}
			else
			{
				_btn.interactable = true;
			}
			
			break; 
		case LiveStoreMenu.PurchaseType.LIVES_2:
			if(_cost != 750)
			{
				_cost = 750;
			}
			
			if(GameCore._instance.GetLives() > 1)
			{
				if(_btn.interactable)
				{
					_btn.interactable = false;
				}	
			}
			else
			{
				_btn.interactable = true;
			}
			
			break;  
		case LiveStoreMenu.PurchaseType.LIVES_3:
			if(_cost != 1250)
			{
				_cost = 1250;
			}
			if(GameCore._instance.GetLives() > 0)
			{
				if(_btn.interactable)
				{
					_btn.interactable = false;
				}	
			}
			else
			{
				_btn.interactable = true;
			}
			break;
		}
		
		
	}
	
	public void Press()
	{
		// _cost is 0 until the first Update, so a press before then goes straight to the purchase
		// attempt.
		if(_cost > GameCore._instance.GetDiamonds())
		{
			//Your coins vs price. IF not enough, then show purchase
			//store menu.
			MainMenu._instance.TemporarilyShowCoinStore(true, false);
		}
		else
		{
			//If you can buy it with coins, then buy it 
			PurchaseManager._instance.AttemptLivesPurchase(_pType);
		}
	}
}
