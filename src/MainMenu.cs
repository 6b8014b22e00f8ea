/*
 * Drives the main menu as animated panels, one shown at a time. A Show or Hide call records the
 * target in _nextGUIState, plays the current panel's hide animation and sets _movingGUI. When that
 * animation ends, MainMenu_GuiAnimEvents calls ShowNextGUI to play the target's show animation.
 * When that one ends, DoneShowingNextGUI commits _guiState and clears _movingGUI. The coin store
 * can open over the kitty, lives or world panel, and three flags record which one Back and
 * HideCoins return to.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using ChartboostSDK;

public class MainMenu : MonoBehaviour 
{
	public enum GUIState
	{
		NONE,
		MAIN_MENU,
		CHANGE_KITTEH,
		LIVES,
		COINS,
		WORLD_SELECT
	}
	
	/// <summary>
	/// Set in Start rather than Awake, so other scripts see null until this Start has run.
	/// </summary>
	public static MainMenu 	_instance;
	
	public Animator			_guiAnimator;
	public Animator 		_kittehGUIAnimator;
	public Animator 		_coinGUIAnimator;
	public Animator 		_livesGUIAnimator;
	public Animator 		_worldGUIAnimator;
	
	public UnityEngine.UI.Text	_coinText;
	public UnityEngine.UI.Text 	_livesText;
	
	public SoundManager		_soundManager;

	GUIState 				_guiState;
	GUIState 				_nextGUIState;
	
	/// <summary>
	/// True from the start of a hide animation until DoneShowingNextGUI. Back is ignored while it
	/// is set.
	/// </summary>
	bool					_movingGUI;
	
	/// <summary>
	/// Shared by every Show and Hide method. While _movingGUI is set, calls are dropped until the
	/// fifth one, which goes through and resets the count, so a transition that never reports
	/// finishing cannot lock the menu.
	/// </summary>
	int 					_movingGUIFixCount			= 0;
	int 					_movingGUIFixCountMax 		= 5;
	/// <summary>
	/// TemporarilyShowCoinStore sets one of these three to mark which panel the coin store covers.
	/// ShowNextGUI clears it when that panel is shown again.
	/// </summary>
	public bool				_temporarilyShowCoinStore 	= false;
	public bool				_temporarilyShowCoinStoreFromLivesMenu 	= false;
	public bool				_temporarilyShowCoinStoreFromWorldMenu 	= false;

	// Use this for initialization
	void Start () 
	{
		_instance = this;
		
		_guiState = GUIState.MAIN_MENU;
		
		StartCoroutine (WaitAndShowButtons());
		
		// draw coin & lives #
		StartCoroutine (ManageUI());

		// Preloads an interstitial at the default location so a later show does not have to wait
		// for it.
		Chartboost.cacheInterstitial(CBLocation.Default);

		// stop banner show
		AdManager.instance.HideBannerAd ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// On Android the back key arrives as Escape. It is ignored during a transition so Back
		// cannot start a second one.
		if (!_movingGUI && Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}
	}
	
	IEnumerator WaitAndShowButtons()
	{

		yield return new WaitForSeconds (0.3f);

		_guiAnimator.Play ("MainContent_Show");
		
		StopCoroutine (WaitAndShowButtons ());
	}
	
	IEnumerator ManageUI()
	{
		while (true)
		{
			// Text is refreshed from GameCore every 0.1 s rather than on change, so a change made
			// by any script shows up.
			yield return new WaitForSeconds (0.1f);
			
			_coinText.text = "x " + GameCore._instance.GetDiamonds().ToString();
			_livesText.text = "x " + GameCore._instance.GetLives().ToString();
			
		}
	}
	
	// overides the main Ad screen and shows the coin store
	public void TemporarilyShowCoinStore(bool _fromLivesMenu = false, bool _fromWorldMenu = false)
	{
		if (_fromLivesMenu)
		{
			_temporarilyShowCoinStoreFromLivesMenu = true;
		}
		else if (_fromWorldMenu)
		{
			_temporarilyShowCoinStoreFromWorldMenu = true;
		}
		else
		{
			_temporarilyShowCoinStore = true;
		}

		// The source panel's Hide method sees its flag and keeps COINS as the next state instead
		// of MAIN_MENU. For example, from the lives panel HideLives skips its MAIN_MENU assignment
		// and the coin panel opens next.
		_nextGUIState = GUIState.COINS;
		// hide kitteh stage, or the lives or world stage when coming from it
		if (_fromLivesMenu)
		{
			HideLives ();
		}
		else if (_fromWorldMenu)
		{
			HideWorldSelect ();
		}
		else
		{
			HideKittehChange ();
		}
	}

	void Back()
	{
		_soundManager.PlayDeselectFX ();

		// When the coin store covers another panel, Back returns to that panel instead of the main
		// menu.
		if (_temporarilyShowCoinStore)
		{
			_nextGUIState = GUIState.CHANGE_KITTEH;
			HideCoins ();
		}
		else if (_temporarilyShowCoinStoreFromLivesMenu)
		{
			_nextGUIState = GUIState.LIVES;
			HideCoins ();
		}
		else if (_temporarilyShowCoinStoreFromWorldMenu)
		{
			_nextGUIState = GUIState.WORLD_SELECT;
			HideCoins ();
		}
		else
		{
			
			// MAIN_MENU has nothing to hide, so Back does nothing there.
			switch (_guiState)
			{
			case GUIState.MAIN_MENU:
				break;
				
			case GUIState.CHANGE_KITTEH:
				HideKittehChange ();
				break;
				
			case GUIState.COINS:
				HideCoins ();
				break;

			case GUIState.LIVES:
				HideLives ();
				break;

			case GUIState.WORLD_SELECT:
				HideWorldSelect ();
				break;
			}

		}
	}

	/////////////////////////////
	// Kitteh Stage ( main menu )

	public void ShowNextGUI()
	{
		switch (_nextGUIState)
		{
		case GUIState.MAIN_MENU:
			_guiAnimator.Play ("MainContent_Show");
			break;
			
		case GUIState.CHANGE_KITTEH:
			_kittehGUIAnimator.Play ("LargePanel_Show");
			_temporarilyShowCoinStore = false;
			break;
			
		case GUIState.COINS:
			_coinGUIAnimator.Play ("LargePanel_Show");
			break;

		case GUIState.LIVES:
			_livesGUIAnimator.Play ("LargePanel_Show");
			_temporarilyShowCoinStoreFromLivesMenu = false;
			break;

		case GUIState.WORLD_SELECT:
			_worldGUIAnimator.Play ("LargePanel_Show");
			_temporarilyShowCoinStoreFromWorldMenu = false;
			break;
		}
	}
	
	/// <summary>
	/// Commits the transition. Afterwards _nextGUIState stays NONE until the next Show or Hide
	/// call.
	/// </summary>
	public void DoneShowingNextGUI()
	{
		_guiState = _nextGUIState;
		_nextGUIState = GUIState.NONE;
		
		_movingGUI = false;
	}
	
	public void ShowKittehChange()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayButtonFX ();
		
		_nextGUIState = GUIState.CHANGE_KITTEH;
		
		_guiAnimator.Play ("MainContent_Hide");
		
		_movingGUI = true;
	}
	
	public void HideKittehChange()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayDeselectFX ();
		
		// When going on to the coin store, _nextGUIState is left as COINS and the kitty pages are
		// not reset.
		if (!_temporarilyShowCoinStore)
		{
			_nextGUIState = GUIState.MAIN_MENU;

			// reset
			KittyChangeMenu._instance.ResetPages ();
		}
		
		_kittehGUIAnimator.Play ("LargePanel_Hide");
		
		_movingGUI = true;
	}
	
	public void ShowCoins()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayButtonFX ();
		
		_nextGUIState = GUIState.COINS;
		
		_guiAnimator.Play ("MainContent_Hide");
		
		_movingGUI = true;
	}
	
	public void HideCoins()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayDeselectFX ();
		
		// Returns to the panel the coin store was opened over, or to the main menu when none is
		// flagged.
		if (_temporarilyShowCoinStore)
		{
			_nextGUIState = GUIState.CHANGE_KITTEH;
		}
		else if (_temporarilyShowCoinStoreFromLivesMenu)
		{
			_nextGUIState = GUIState.LIVES;
		}
		else if (_temporarilyShowCoinStoreFromWorldMenu)
		{
			_nextGUIState = GUIState.WORLD_SELECT;
		}
		else
		{
			_nextGUIState = GUIState.MAIN_MENU;
		}
		
		_coinGUIAnimator.Play ("LargePanel_Hide");
		
		_movingGUI = true;
	}
	
	public void ShowLives()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayButtonFX ();
		
		_nextGUIState = GUIState.LIVES;
		
		_guiAnimator.Play ("MainContent_Hide");
		
		_movingGUI = true;
	}
	
	public void HideLives()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayDeselectFX ();
		
		if (!_temporarilyShowCoinStoreFromLivesMenu)
		{
			_nextGUIState = GUIState.MAIN_MENU;
		}
		
		_livesGUIAnimator.Play ("LargePanel_Hide");
		
		_movingGUI = true;
	}

	///////////////////////////////////////
	// world select instead of start button
	
	public void ShowWorldSelect()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayButtonFX ();
		
		_nextGUIState = GUIState.WORLD_SELECT;
		
		_guiAnimator.Play ("MainContent_Hide");
		
		_movingGUI = true;
	}

	public void HideWorldSelect()
	{
		if (_movingGUI)
		{
			_movingGUIFixCount++;
			
			if (_movingGUIFixCount < _movingGUIFixCountMax)
			{
				return;
			}
		}
		
		_movingGUIFixCount = 0;
		
		_soundManager.PlayDeselectFX ();
		
		if (!_temporarilyShowCoinStoreFromWorldMenu)
		{
			_nextGUIState = GUIState.MAIN_MENU;
		}
		
		_worldGUIAnimator.Play ("LargePanel_Hide");
		
		_movingGUI = true;
	}

	/// <summary>
	/// Shows the banner hidden in Start, then loads the first stage scene by name.
	/// </summary>
	public void StartGame()
	{
		// trigger banner show
		AdManager.instance.ShowBannerAd ();

		Application.LoadLevel ("Stage_Fields");
	}
	
	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.evrefen.gokitty" );
	}
	
	public void MoreGames()
	{
		Application.OpenURL("http://play.google.com/store/apps/dev?id=1234567890123456789" );
	}
	
	/// <summary>
	/// If the player is not signed in, only sign-in is started and they must press again to see the
	/// leaderboard. ShowAchievements works the same way.
	/// </summary>
	public void ShowLeaderboard()
	{
		if (PlayGameServices.isSignedIn())
		{
			AchievementAndLeaderboardManager._instance.ShowLeaderboard();
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}
	
	public void ShowAchievements()
	{
		if (PlayGameServices.isSignedIn())
		{
			AchievementAndLeaderboardManager._instance.ShowAchievements();
		}
		else
		{
			PlayGameServices.authenticate();
		}
	}
}
