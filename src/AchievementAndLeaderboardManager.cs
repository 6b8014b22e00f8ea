/*
 * Wraps Play Game Services calls for one leaderboard and a list of achievement IDs set in the
 * Inspector, reached through a static instance set in Start. Each call first checks sign-in:
 * unlocks and score submissions are dropped when signed out, while the two Show methods start
 * authentication instead.
 */
using UnityEngine;

public class AchievementAndLeaderboardManager : MonoBehaviour 
{
	public enum AchievementType
	{
		UNLOCK_ALL_KITTIES
	}

	public static AchievementAndLeaderboardManager _instance;
	[SerializeField] string[] AchievementIDs;
	[SerializeField] string _leaderboardID;

	// Use this for initialization
	void Start () 
	{
		_instance = this;
	}	
		
	/// <summary>
	/// _id indexes AchievementIDs directly, so it must be within the Inspector array's length or
	/// the call throws.
	/// </summary>
	public void UnlockAchievement(int _id)
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
			Prime31.PlayGameServices.unlockAchievement (AchievementIDs [_id], true);
		}
	}
	
	public void SubmitHighScore(int _score)
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
			Prime31.PlayGameServices.submitScore (_leaderboardID, _score, "Jumps");
		}
	}

	public void ShowAchievements()
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
			Prime31.PlayGameServices.showAchievements ();
		}
		else
		{
			Prime31.PlayGameServices.authenticate ();
		}
	}

	public void ShowLeaderboard()
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
			Prime31.PlayGameServices.showLeaderboard (_leaderboardID);
		}
		else
		{
			Prime31.PlayGameServices.authenticate ();
		}
	}

	public string[] GetAchievementIDs()
	{
		return AchievementIDs;
	}

	public string GetLeaderboardID()
	{
		return _leaderboardID;
	}
}
