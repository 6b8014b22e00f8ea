/*
 * Drives one page of the kitty selection screen. Initialize sets the back and forward buttons from
 * the page number, fills in the cost text, and decides whether the page offers Unlock, Select or
 * neither. Non-ADVENTURE kitties unlock in a chain where each needs the one before it owned:
 * AGENT_9, WHISPURR, PURRSIDON, HAIRY_PAWTER, LEOPAWTO, FUZZ_FLIGHTGEAR, KING_PAWTHUR,
 * CATELIA_FURHART. Show, Buy and SelectKitteh all rerun Initialize, so the buttons follow the
 * saved state.
 */
using UnityEngine;
using UnityEngine.UI;

public class KittyChangeContentPage : MonoBehaviour 
{
	public int _pageNum;
	public GameObject _pageParent;
	
	public KittyManager.KittyType _kType;
	
	public GameObject _unlockBTN;
	public GameObject _selectBTN;
	public GameObject _fwdBTN;
	public GameObject _backBTN;
	
	public int _cost;
	public Text _costText;
	
	public GameObject _info;
	public GameObject _lockedMessage;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void Initialize()
	{
		if(_pageNum == 0)
		{
			_backBTN.SetActive(false);
		}
		else
		{
			_backBTN.SetActive(true);
		}
		
		// Relies on KittyChangeMenu having set _totalPages first: with 4 pages, page 3 gives 3 + 1
		// == 4 and hides the forward button.
		if((_pageNum + 1) == KittyChangeMenu._instance._totalPages )
		{
			_fwdBTN.SetActive(false);
		}
		else
		{
			_fwdBTN.SetActive(true);
		}
		
		_costText.text = _cost.ToString();
		
		//Dont display info on adventure cat
		if(_kType != KittyManager.KittyType.ADVENTURE)
		{
			bool _locked = false;

			// A kitty with no case here, such as AGENT_9, leaves _info and _lockedMessage as they
			// are and counts as not locked.
			switch(_kType)
			{
			case KittyManager.KittyType.WHISPURR:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.AGENT_9))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			case KittyManager.KittyType.PURRSIDON:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.WHISPURR))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			case KittyManager.KittyType.HAIRY_PAWTER:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.PURRSIDON))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			case KittyManager.KittyType.LEOPAWTO:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.HAIRY_PAWTER))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			case KittyManager.KittyType.FUZZ_FLIGHTGEAR:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.LEOPAWTO))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			case KittyManager.KittyType.KING_PAWTHUR:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.FUZZ_FLIGHTGEAR))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			case KittyManager.KittyType.CATELIA_FURHART:
				if(!GameCore._instance._kittyManager.IsKittyUnlocked(KittyManager.KittyType.KING_PAWTHUR))
				{
					_info.SetActive(false);
					_lockedMessage.SetActive(true);
					_locked = true;
				}
				else
				{
					_info.SetActive(true);
					_lockedMessage.SetActive(false);
				}
				break;
			}

			// An owned kitty shows Select unless it is already chosen. For an unowned kitty,
			// Select is hidden and Unlock appears only when the previous kitty in the chain is
			// owned.
			if(GameCore._instance._kittyManager.IsKittyUnlocked(_kType))
			{
				_unlockBTN.SetActive(false);
				
				if(GameCore._instance._kittyManager.GetKittyType() == _kType)
				{
					_selectBTN.SetActive(false);
				}
				else
				{
					_selectBTN.SetActive(true);
				}
			}
			else
			{
				_selectBTN.SetActive(false);

				// When _locked is true, the Unlock button keeps whatever active state it already
				// had.
				if(!_locked)
				{
					_unlockBTN.SetActive(true);
				}				
			}
		}
		else
		{
			// ADVENTURE has no unlock step, so only the Select button is toggled.
			if(GameCore._instance._kittyManager.GetKittyType() == _kType)
			{
				_selectBTN.SetActive(false);
			}
			else
			{
				_selectBTN.SetActive(true);
			}
		}
	}
	
	public void Show()
	{
		Initialize();
		_pageParent.SetActive(true);
	}
	
	public void Hide()
	{	
		_pageParent.SetActive(false);
	}
	
	/// <summary>
	/// Spends without checking the balance; KittyChangeMenu.BuyKitteh makes that check before
	/// calling this.
	/// </summary>
	public void Buy()
	{
		GameCore._instance.SpendDiamonds(_cost);
		GameCore._instance._kittyManager.UnlockKitty(_kType);
		_unlockBTN.SetActive(false);
		_selectBTN.SetActive(true);
		Initialize();
	}
	
	/// <summary>
	/// Rerunning Initialize hides Select on this page. Other pages keep their old buttons until
	/// they are shown again.
	/// </summary>
	public void SelectKitteh()
	{
		GameCore._instance._kittyManager.SetKittyType(_kType);
		Initialize();
	}
}
