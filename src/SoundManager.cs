using UnityEngine;

// Plays the menu's sound effects, and mutes the music; the mute is shared by every scene and its music follows it when that scene starts.
public class SoundManager : MonoBehaviour 
{
	public static bool _musicMuted = false;

	public AudioSource _musicSource;
	public AudioSource _fxSource;

	public AudioClip _buttonFX;
	public AudioClip _purchaseFX;
	public AudioClip _selectFX;
	public AudioClip _deselectFX;

	void Start()
	{
		_musicSource.mute = _musicMuted;
	}

	public void Toggle()
	{
		_musicMuted = !_musicMuted;
		_musicSource.mute = _musicMuted;
	}

	public void PlayButtonFX()
	{
		_fxSource.PlayOneShot(_buttonFX);
	}

	public void PlayPurchaseFX()
	{
		_fxSource.PlayOneShot(_purchaseFX);
	}

	public void PlaySelectFX()
	{
		_fxSource.PlayOneShot(_selectFX);
	}

	public void PlayDeselectFX()
	{
		_fxSource.PlayOneShot(_deselectFX);
	}
}
