/*
 * Initializes the Facebook SDK on Awake and logs an app activation, either right away or once
 * initialization succeeds.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour
{
	void Awake ()
	{
		if (!FB.IsInitialized)
		{
			// ActivateApp is called from InitCallback because it needs the SDK to be initialized
			// first.
			FB.Init(this.InitCallback, this.OnHideUnity);
		}
		else
		{
			FB.ActivateApp();
		}
	}

	private void InitCallback()
	{
		if(FB.IsInitialized)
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
	}
}
