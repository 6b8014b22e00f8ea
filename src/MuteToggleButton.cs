/*
 * Keeps a mute button's icon in step with SoundManager's static muted flag, both at load and after
 * each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteToggleButton : MonoBehaviour 
{
	public Sprite 	_mutedSprite;
	public Sprite	_unmutedSprite;

	public Image 	_img;
	
	void Awake()
	{
		if (_img == null)
		{
			// With no Image assigned, the first child's Image is used, so the object needs at
			// least one child.
			_img = transform.GetChild (0).GetComponent<Image>();
		}

		if (SoundManager._musicMuted)
		{
			_img.sprite = _mutedSprite;
		}
		else
		{
			_img.sprite = _unmutedSprite;
		}
	}

	public void Toggle()
	{
		SoundManager _sm = FindObjectOfType<SoundManager>();
		
		// With no SoundManager in the scene, a press changes neither the sound nor the icon.
		if (_sm != null)
		{
			_sm.Toggle ();
			
			if (SoundManager._musicMuted)
			{
				_img.sprite = _mutedSprite;
			}
			else
			{
				_img.sprite = _unmutedSprite;
			}
		}
	
	}
}
