using UnityEngine;

/// <summary>
/// Carries no logic; its Update body is empty.
/// </summary>
public class InGameBuyMoreLivesBtnFix : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		
	}
}
