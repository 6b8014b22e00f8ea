/*
 * Relays the end of each panel animation to MainMenu: the end of hiding shows the next panel, and
 * the end of showing commits it.
 */
using UnityEngine;

public class MainMenu_GuiAnimEvents : MonoBehaviour 
{
	public MainMenu		_mainMenuScript;

	void FinishedShowing()
	{
		_mainMenuScript.DoneShowingNextGUI ();
	}
	
	void FinishedHiding()
	{
		_mainMenuScript.ShowNextGUI ();
	}
}
