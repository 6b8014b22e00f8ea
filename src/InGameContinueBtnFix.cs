/*
 * Re-enables the button at full CanvasGroup opacity once lives are above zero; it never disables
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameContinueBtnFix : MonoBehaviour 
{
	public Button _btn;
	
	// Update is called once per frame
	void Update () 
	{
		if(GameCore._instance.GetLives() > 0)
		{
			if(!_btn.interactable)
			{
				_btn.interactable = true;
				GetComponent<CanvasGroup>().alpha = 1;
			}
		}
	}
}
