/*
 * Tracks which kitties the player has unlocked and which one is selected, and keeps both in
 * PlayerPrefs. Awake loads every flag and the saved selection. UnlockKitty sets a flag and saves
 * at once. SetKittyType changes the selection, plays a select sound and stores the choice.
 * IsKittyUnlocked answers from the flags held in memory. The saved selection is its own 0–8
 * number, not the enum value, so Initialize and SetKittyType must keep the same table.
 */
using UnityEngine;

public class KittyManager : MonoBehaviour 
{
	/// <summary>
	/// Declaration order differs from the saved selection numbers: AGENT_9 is 7 as an int but is
	/// saved as 1. Reordering members leaves saved data intact, but casting the enum to int would
	/// not match it.
	/// </summary>
	public enum KittyType
	{
		ADVENTURE,
		LEOPAWTO,
		HAIRY_PAWTER,
		FUZZ_FLIGHTGEAR,
		KING_PAWTHUR,
		WHISPURR,
		CATELIA_FURHART,
		AGENT_9,
		PURRSIDON
	}
	
	/// <summary>
	/// Unlock flags read from PlayerPrefs: 1 means unlocked and any other value counts as locked.
	/// ADVENTURE has no flag.
	/// </summary>
	private int _hasAgent9;
	private int _hasWhispurr;
	private int _hasPurrsidon;
	private int _hasHairy;
	private int _hasLeopawto;
	private int _hasFuzz;
	private int _hasKing;
	private int _hasCatelia;

	/// <summary>
	/// Saved selection number, 0–8, mapped to _kType by the table in Initialize and SetKittyType.
	/// </summary>
	private int _curKitty;
	
	private string 	_agent9Key 			= "#gotAgent9";
	private string 	_whispurrKey 		= "#gotWhispurr";
	private string 	_purrsidonKey 		= "#gotPurrsidon";
	private string 	_hairyPawterKey 	= "#gotHairyPawter";
	private string 	_leopawtoKey 		= "#gotLeopawto";
	private string 	_fuzzKey 			= "#gotFuzz";
	private string 	_kingKey 			= "#gotKing";
	private string 	_cateliaKey 		= "#gotCatelia";
	private string 	_curKittyKey 				= "#curKitty";

	private KittyType _kType;
	
	public SoundManager	_soundManager;

	/// <summary>
	/// Loading in Awake means the flags and the selection are ready before any other component's
	/// Start asks for them.
	/// </summary>
	void Awake()
	{
		Initialize();
	}

	void Update() 
	{
	
	}
	
	void Initialize()
	{
		_hasAgent9 = PlayerPrefs.GetInt (_agent9Key, 0);
		_hasWhispurr = PlayerPrefs.GetInt (_whispurrKey, 0);
		_hasPurrsidon = PlayerPrefs.GetInt (_purrsidonKey, 0);
		_hasHairy = PlayerPrefs.GetInt (_hairyPawterKey, 0);
		_hasLeopawto = PlayerPrefs.GetInt (_leopawtoKey, 0);
		_hasFuzz = PlayerPrefs.GetInt (_fuzzKey, 0);
		_hasKing = PlayerPrefs.GetInt (_kingKey, 0);
		_hasCatelia = PlayerPrefs.GetInt (_cateliaKey, 0);
		
		_curKitty = PlayerPrefs.GetInt (_curKittyKey, 0);

		// A saved value outside 0–8 matches no branch and leaves _kType at its default, ADVENTURE.
		if (_curKitty == 0)
		{
			_kType = KittyType.ADVENTURE;
		}
		else if (_curKitty == 1)
		{
			_kType = KittyType.AGENT_9;
		}
		else if (_curKitty == 2)
		{
			_kType = KittyType.WHISPURR;
		}
		else if (_curKitty == 3)
		{
			_kType = KittyType.PURRSIDON;
		}
		else if (_curKitty == 4)
		{
			_kType = KittyType.HAIRY_PAWTER;
		}
		else if (_curKitty == 5)
		{
			_kType = KittyType.LEOPAWTO;
		}
		else if (_curKitty == 6)
		{
			_kType = KittyType.FUZZ_FLIGHTGEAR;
		}
		else if (_curKitty == 7)
		{
			_kType = KittyType.KING_PAWTHUR;
		}
		else if (_curKitty == 8)
		{
			_kType = KittyType.CATELIA_FURHART;
		}
	}
	
	public void UnlockKitty(KittyType _kt)
	{
		switch(_kt)
		{
		case KittyType.AGENT_9:
			_hasAgent9 = 1;
			PlayerPrefs.SetInt(_agent9Key, _hasAgent9);
			break;
			
		case KittyType.WHISPURR:
			_hasWhispurr = 1;
			PlayerPrefs.SetInt(_whispurrKey, _hasWhispurr);
			break;
			
		case KittyType.PURRSIDON:
			_hasPurrsidon = 1;
			PlayerPrefs.SetInt(_purrsidonKey, _hasPurrsidon);
			break;
			
		case KittyType.HAIRY_PAWTER:
			_hasHairy = 1;
			PlayerPrefs.SetInt(_hairyPawterKey, _hasHairy);
			break;
			
		case KittyType.LEOPAWTO:
			_hasLeopawto = 1;
			PlayerPrefs.SetInt(_leopawtoKey, _hasLeopawto);
			break;
			
		case KittyType.FUZZ_FLIGHTGEAR:
			_hasFuzz = 1;
			PlayerPrefs.SetInt(_fuzzKey, _hasFuzz);
			break;
			
		case KittyType.KING_PAWTHUR:
			_hasKing = 1;
			PlayerPrefs.SetInt(_kingKey, _hasKing);
			break;
			
		case KittyType.CATELIA_FURHART:
			_hasCatelia = 1;
			PlayerPrefs.SetInt(_cateliaKey, _hasCatelia);
			// Unlocking this kitty also reports the UNLOCK_ALL_KITTIES achievement, so
			// AchievementAndLeaderboardManager._instance must exist by then.
			AchievementAndLeaderboardManager._instance.UnlockAchievement((int)AchievementAndLeaderboardManager.AchievementType.UNLOCK_ALL_KITTIES);
			break;
		}
		
		// Runs for every call, including a type with no case such as ADVENTURE, where nothing
		// changes but PlayerPrefs is still written out.
		PlayerPrefs.Save();
	}
	
	public KittyType GetKittyType()
	{
		return _kType;
	}
	
	public void SetKittyType(KittyType _kt)
	{
		_kType = _kt;
		
		switch(_kt)
		{
		case KittyType.ADVENTURE:
			_curKitty = 0;
			break;
		case KittyType.AGENT_9:
			_curKitty = 1;
			break;
		case KittyType.WHISPURR:
			_curKitty = 2;
			break;
		case KittyType.PURRSIDON:
			_curKitty = 3;
			break;
		case KittyType.HAIRY_PAWTER:
			_curKitty = 4;
			break;
		case KittyType.LEOPAWTO:
			_curKitty = 5;
			break;
		case KittyType.FUZZ_FLIGHTGEAR:
			_curKitty = 6;
			break;
		case KittyType.KING_PAWTHUR:
			_curKitty = 7;
			break;
		case KittyType.CATELIA_FURHART:
			_curKitty = 8;
			break;
		}
		
		// Looked up once if not assigned, then cached. If no SoundManager exists, the sound is
		// skipped and the selection is still stored.
		if (_soundManager == null)
		{
			_soundManager = FindObjectOfType<SoundManager>();
		}
		
		if (_soundManager != null)
		{
			_soundManager.PlaySelectFX();
		}
		
		// Unlike UnlockKitty, no PlayerPrefs.Save follows. Unity writes PlayerPrefs to disk on
		// Save or when the application quits.
		PlayerPrefs.SetInt (_curKittyKey, _curKitty);
	}

	/// <summary>
	/// ADVENTURE, and any type without a case, returns false.
	/// </summary>
	public bool IsKittyUnlocked(KittyType _kt)
	{
		bool _unlocked = false;
		
		switch(_kt)
		{
		case KittyType.AGENT_9:
			if (_hasAgent9 == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.WHISPURR:
			if (_hasWhispurr == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.PURRSIDON:
			if (_hasPurrsidon == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.HAIRY_PAWTER:
			if (_hasHairy == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.LEOPAWTO:
			if (_hasLeopawto == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.FUZZ_FLIGHTGEAR:
			if (_hasFuzz == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.KING_PAWTHUR:
			if (_hasKing == 1)
			{
				_unlocked = true;
			}
			break;
			
		case KittyType.CATELIA_FURHART:
			if (_hasCatelia == 1)
			{
				_unlocked = true;
			}
			break;
		}
		
		return _unlocked;	
	}
}
