using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour
{
	void Update ()
	{
		// Init is called each frame until the SDK reports it is initialized; afterwards
		// ActivateApp runs every frame.
		if (!FB.IsInitialized) 
		{
			FB.Init(InitCallback, OnHideUnity);
		} 
		else 
		{
			FB.ActivateApp();
		}
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) 
		{
			FB.ActivateApp();
		} 
		else 
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity (bool isGameShown)
	{
		// Freezes game time while the SDK hides the game and restores normal speed when it is
		// shown again.
		if (!isGameShown) 
		{
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} 
		else 
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
}
