/*
 * Shows a retry counter only when the chosen kitty is FUZZ_FLIGHTGEAR or CATELIA_FURHART, using
 * the matching sprite. For any other kitty the panel deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FreebiePanel : MonoBehaviour 
{
	public Text _amtText;
	public Image _image;
	public Sprite _cateliaSprite;
	public Sprite _fuzzSprite;
	// Use this for initialization
	void Start () 
	{
		if(GameCore._instance._kittyManager.GetKittyType() == KittyManager.KittyType.FUZZ_FLIGHTGEAR)
		{
			_image.sprite = _fuzzSprite;
			StartCoroutine(ManageContent());
		}
		else if(GameCore._instance._kittyManager.GetKittyType() == KittyManager.KittyType.CATELIA_FURHART)
		{
			_image.sprite = _cateliaSprite;
			StartCoroutine(ManageContent());
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator ManageContent()
	{
		while(true)
		{
			// Reads GameCore's _freeRetries every 0.1 seconds, so the shown count can lag a change
			// by up to that long.
			yield return new WaitForSeconds(0.1f);
			_amtText.text = "x " + GameCore._instance._freeRetries.ToString();
		}
	}
}
