/*
 * Button handlers for a closing screen: two open web pages, one resets the level index to 0 and
 * returns through the title screen's back action, and one quits the application.
 */
using UnityEngine;

public class ThankYouBehaviour : MonoBehaviour {

	void Start () {
	}

	public void OnSteamGreenlightClick()
	{
		Application.OpenURL( "http://steamcommunity.com/sharedfiles/filedetails/?id=500277747" );
	}

	public void OnHomepageClick()
	{
		Application.OpenURL( "http://studio.example/CyberSentinel/" );
	}

	public void OnBackToMenuClick()
	{
		GameBehaviour.currentLevelIndex = 0;
		TitleScreenBehaviour.instance.OnBackButtonClick();
	}

	public void OnExitGameClick()
	{
		Application.Quit();
	}
}
