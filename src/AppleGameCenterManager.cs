/*
 * Signs in the local user through Unity's Social API when Login is called, writing a log line only
 * on success; Initialize does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AppleGameCenterManager : MonoSingleton<AppleGameCenterManager>
{
	private static Action<bool> _callback;

	public void Initialize ()
	{
	
	}

	public void Login ()
	{
		Social.localUser.Authenticate((bool success) => {
			if(success) {
				Debug.Log("Login Success");
			}
		});
	}
}
