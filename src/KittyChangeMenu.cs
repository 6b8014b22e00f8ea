/*
 * Shows the kitty pages one at a time, keeping the shown index in _curPage, and passes purchases
 * to the right page after a price check.
 */
using UnityEngine;
using UnityEngine.UI;

public class KittyChangeMenu : MonoBehaviour 
{
	public static KittyChangeMenu _instance;
	
	public enum PageType
	{
		ADVENTURE,
		LEOPAWTO,
		HAIRY_PAWTER,
		FUZZ_FLIGHTGEAR,
		KING_PAWTHUR,
		WHISPURR,
		CATELIA_FURHART,
		AGENT_9,
		PURRSIDON,
	}
	
	public KittyChangeContentPage[] ContentPages;
	
	public int _totalPages;
	
	int _curPage;
	
	//Sound
	public SoundManager _soundManager;
	
	// Use this for initialization
	void Start () 
	{
		_instance = this;
		InitializePages();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void InitializePages()
	{
		// Set before the loop so that each page's Initialize sees the correct count for its
		// forward button.
		_totalPages = ContentPages.Length;
		
		foreach(KittyChangeContentPage _p in ContentPages)
		{
			_p.Initialize();
			
			//Hide all pages EXCEPT page 0
			if(_p._pageNum > 0)
			{
				// Pages are hidden by _pageNum while navigation indexes ContentPages by position,
				// so the array order must match the page numbers.
				_p.Hide();
			}
		}
	}
	
	public void NextPage()
	{
		if(_curPage < _totalPages - 1)
		{
			_soundManager.PlayButtonFX();
			ContentPages[_curPage].Hide();
			_curPage++;
			ContentPages[_curPage].Show();
		}		
	}

	public void PrevPage()
	{
		if(_curPage > 0)
		{
			_soundManager.PlayButtonFX();
			ContentPages[_curPage].Hide();
			_curPage--;
			ContentPages[_curPage].Show();
		}
	}

	public void ResetPages()
	{
		foreach(KittyChangeContentPage _p in ContentPages)
		{
			//Hide all pages EXCEPT page 0
			if(_p._pageNum > 0)
			{
				_p.Hide();
			}
			else
			{
				_p.Show();
			}
		}		
		
		_curPage = 0;
	}
	
	/// <summary>
	/// _page is an index into ContentPages. When diamonds are short, nothing is spent and the coin
	/// store opens instead.
	/// </summary>
	public void BuyKitteh(int _page)
	{
		int _price = ContentPages[_page]._cost;
		
		//price check
		if(_price <= GameCore._instance.GetDiamonds())
		{
			_soundManager.PlayPurchaseFX();
			ContentPages[_page].Buy();
		}
		else
		{
			//Not enough gems, go to store.
			
			Debug.Log("Not Enough");
			MainMenu._instance.TemporarilyShowCoinStore(false, false);
		}
	}
}
