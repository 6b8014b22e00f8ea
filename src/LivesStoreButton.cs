/*
 * Gives a lives store button its diamond price. When pressed, it either buys lives or opens the
 * coin store over the lives panel.
 */
using UnityEngine;

public class LivesStoreButton : MonoBehaviour 
{
	public LiveStoreMenu.PurchaseType _pType;
	private int _cost;

	void Awake()
	{
		switch (_pType)
		{
		// VIDEO has no case and keeps a cost of 0, so Press always passes it on to
		// AttemptLivesPurchase.
		case LiveStoreMenu.PurchaseType.LIVES_1:	_cost = 500;	break;
		case LiveStoreMenu.PurchaseType.LIVES_2:	_cost = 750;	break;
		case LiveStoreMenu.PurchaseType.LIVES_3:	_cost = 1250;	break;
		}
	}

	public void Press()
	{
		if (_cost > GameCore._instance.GetDiamonds())
		{
			MainMenu._instance.TemporarilyShowCoinStore(true);
		}
		else
		{
			PurchaseManager._instance.AttemptLivesPurchase(_pType);
		}
	}
}
