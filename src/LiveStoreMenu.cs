/*
 * Polls the player's lives ten times a second and enables only the lives store buttons whose
 * purchase still fits under three lives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LiveStoreMenu : MonoBehaviour 
{
	public enum PurchaseType
	{
		VIDEO,
		LIVES_1,
		LIVES_2,
		LIVES_3,
	};

	public Button[] _buttons;

	void Start () 
	{
		StartCoroutine (ManageButtons());
	}
	
	/// <summary>
	/// Needs at least four buttons and a live GameCore._instance. Button 0 is on whenever lives are
	/// below 3. Button n (1–3) is on only while lives plus n is at most 3; at 1 life, buttons 0–2
	/// are on and button 3 is off. Any other lives count leaves the buttons as they were.
	/// </summary>
	IEnumerator ManageButtons()
	{
		while (true)
		{
			yield return new WaitForSeconds (0.1f);
			
			if (GameCore._instance.GetLives() == 3)
			{
				// Each flag is written only when it differs from the wanted value, so an unchanged
				// poll touches no button.
				if (_buttons[0].interactable) 	_buttons[0].interactable = false;
				if (_buttons[1].interactable) 	_buttons[1].interactable = false;
				if (_buttons[2].interactable) 	_buttons[2].interactable = false;
				if (_buttons[3].interactable) 	_buttons[3].interactable = false;
			}
			else if (GameCore._instance.GetLives() == 2)
			{
				if (!_buttons[0].interactable) 	_buttons[0].interactable = true;
				if (!_buttons[1].interactable) 	_buttons[1].interactable = true;
				if (_buttons[2].interactable) 	_buttons[2].interactable = false;
				if (_buttons[3].interactable) 	_buttons[3].interactable = false;
			}
			else if (GameCore._instance.GetLives() == 1)
			{
				if (!_buttons[0].interactable) 	_buttons[0].interactable = true;
				if (!_buttons[1].interactable) 	_buttons[1].interactable = true;
				if (!_buttons[2].interactable) 	_buttons[2].interactable = true;
				if (_buttons[3].interactable) 	_buttons[3].interactable = false;
			}
			else if (GameCore._instance.GetLives() == 0)
			{
				if (!_buttons[0].interactable) 	_buttons[0].interactable = true;
				if (!_buttons[1].interactable) 	_buttons[1].interactable = true;
				if (!_buttons[2].interactable) 	_buttons[2].interactable = true;
				if (!_buttons[3].interactable) 	_buttons[3].interactable = true;
			}

		}
	}
}
