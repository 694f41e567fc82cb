/*
 * Configures Google Play Games without a server auth code, enables its debug log and activates it
 * as Unity's Social platform. Initialize must run before Login for the login to reach Play Games.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayGameManager : MonoSingleton<GooglePlayGameManager>
{
	private static Action<bool> _callback;

	public void Initialize ()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.RequestServerAuthCode(false)
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		// After Activate, Social.localUser and the other Social calls go to Play Games.
		PlayGamesPlatform.Activate();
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
