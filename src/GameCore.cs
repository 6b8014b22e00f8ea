/*
 * Keeps the player's diamonds, lives, world unlocks, current world and kitty manager in one
 * singleton that lives across scene loads. Start reads diamonds, lives and unlocks from
 * PlayerPrefs. Diamonds and lives are read again whenever MainMenu loads. Each change is written
 * back and saved at once. GetWallAccelRate combines the current world with the selected kitty into
 * one rate.
 */
using UnityEngine;

public class GameCore : MonoBehaviour 
{
	public enum WorldType
	{
		FURRY_FIELDS,
		PAWESOME_CLOUDS,
		TEMPLE_OF_MEOW
	}

	public static GameCore _instance;

	//MANAGERS
	public KittyManager _kittyManager;

	//RESOURCES
	int _diamonds;
	int _lives;
	float _baseWallAccel = 1;
	public int _freeRetries;

	int _unlockedPawesomeClouds;
	int _unlockedTempleOfMeow;

	string PawesomeCloudsKey = "#PawesomeClouds";
	string TempleOfMeowKey = "#TempleOfMeow";

	//LEVELS
	WorldType _worldType;
	// Use this for initialization
	void Awake()
	{
		_instance = this;
		// Without this, loading a stage would destroy the object and leave _instance pointing at a
		// destroyed component.
		DontDestroyOnLoad(this);
	}

	void Start () 
	{	
		_instance = this;
		_diamonds = PlayerPrefs.GetInt("DIAMOND", 0);
		// Lives default to 3 when nothing has been saved yet; before Start runs, both counts read
		// as 0.
		_lives = PlayerPrefs.GetInt(ItemType.LIFE.ToString(), 3);
		_unlockedPawesomeClouds = PlayerPrefs.GetInt(PawesomeCloudsKey, 0);
		_unlockedTempleOfMeow = PlayerPrefs.GetInt(TempleOfMeowKey, 0);

		Prime31.PlayGameServices.attemptSilentAuthentication();
	}	

	void OnLevelWasLoaded(int level)
	{		
		if(Application.loadedLevelName == "MainMenu")
		{
			//A level was loaded. Place sets here that should only perform under situation.
			_diamonds = PlayerPrefs.GetInt("DIAMOND", 0);
			_lives = PlayerPrefs.GetInt(ItemType.LIFE.ToString(), 3);
		}
	}

	//ACCESSOR METHODS
	public int GetDiamonds()
	{
		return _diamonds;
	}

	public void AddDiamonds(int _amt)
	{
		_diamonds += _amt;
		PlayerPrefs.SetInt("DIAMOND", _diamonds);
		PlayerPrefs.Save();
	}

	public void SpendDiamonds(int amt)
	{
		// No lower bound is applied here, so callers compare the cost with GetDiamonds first, as
		// BuyKitteh does.
		_diamonds -= amt;
		PlayerPrefs.SetInt("DIAMOND", _diamonds);
		PlayerPrefs.Save();
	}  

	public int GetLives()
	{
		return _lives;
	}

	public void AddLives(int _amt)
	{
		_lives += _amt;
		PlayerPrefs.SetInt(ItemType.LIFE.ToString(), _lives);
		PlayerPrefs.Save();
	}

	public float GetWallAccelRate()
	{
		float _rate = _baseWallAccel;
		switch(_worldType)
		{
		case WorldType.FURRY_FIELDS:
			_rate = 10;
			break;
		case WorldType.TEMPLE_OF_MEOW:
			_rate = 25;
			break;
		case WorldType.PAWESOME_CLOUDS:
			_rate = 35;
			break;
		}

		// The world's base rate is multiplied by a kitty factor: PAWESOME_CLOUDS gives 35 and
		// AGENT_9 multiplies by 2.2, so the result is 77. Kitties not listed keep the base
		// unchanged.
		switch(_instance._kittyManager.GetKittyType())
		{
		case KittyManager.KittyType.ADVENTURE:
			_rate *= 1.0f;
			break;	
		case KittyManager.KittyType.AGENT_9:
			_rate *= 2.2f;
			break;
		case KittyManager.KittyType.WHISPURR:
			_rate *= 0.8f;
			break;	
		case KittyManager.KittyType.PURRSIDON:
			_rate *= 2.3f;
			break;
		case KittyManager.KittyType.HAIRY_PAWTER:
			_rate *= 2.5f;
			break;	
		case KittyManager.KittyType.LEOPAWTO:
			_rate *= 2.6f;
			break;
		case KittyManager.KittyType.FUZZ_FLIGHTGEAR:
			_rate *= 2.5f;
			break;	
		case KittyManager.KittyType.KING_PAWTHUR:
			_rate *= 2.8f;
			break;
		case KittyManager.KittyType.CATELIA_FURHART:
			_rate *= 3.0f;
			break;
		}
		
		return _rate;
	}

	public void SetWorldType(WorldType _wt)
	{
		_worldType = _wt;
	}

	public WorldType GetWorldType()
	{
		return _worldType;
	}

	public bool IsWorldUnlocked(WorldType _wt)
	{
		bool _isUnlocked = false;

		switch(_wt)
		{
		case WorldType.FURRY_FIELDS:
			_isUnlocked = true;
			break;
		case WorldType.PAWESOME_CLOUDS:
			// Only a stored value of exactly 1 counts as unlocked; any other value reads as
			// locked.
			if(_unlockedPawesomeClouds == 1)
			{
				_isUnlocked = true;
			}
			break;
		case WorldType.TEMPLE_OF_MEOW:
			if(_unlockedTempleOfMeow == 1)
			{
				_isUnlocked = true;
			}
			break;
		}

		return _isUnlocked;
	}

	public void UnlockWorld(WorldType _wt)
	{
		switch(_wt)
		{
		case WorldType.TEMPLE_OF_MEOW:
			_unlockedTempleOfMeow = 1;
			PlayerPrefs.SetInt(TempleOfMeowKey, 1);
			break;
		case WorldType.PAWESOME_CLOUDS:
			_unlockedPawesomeClouds = 1;
			PlayerPrefs.SetInt(PawesomeCloudsKey, 1);
			AchievementAndLeaderboardManager._instance.UnlockAchievement(3);
			break;
		}

		// Runs for every world type, including FURRY_FIELDS, which has no stored flag because
		// IsWorldUnlocked treats it as always unlocked.
		PlayerPrefs.Save();
	}
}
