/*
 * Handles social sign-in, leaderboard and achievement calls through Unity's Social API, with
 * Initialize delegating platform setup to GooglePlayGameManager. When the user is not signed in,
 * the UI methods log in first and retry on success, while the report methods do nothing.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LoginManager : MonoSingleton<LoginManager>
{
	public delegate void OnLoginCallback (bool success);
	private OnLoginCallback _onLoginCallback;

	public void Initialize ()
	{
		MonoSingleton<GooglePlayGameManager>.Instance.Initialize();
	}

	public void Login (OnLoginCallback callback)
	{
		// The callback is stored in one field, so a second Login before the first one completes
		// redirects both results to the newer callback.
		this._onLoginCallback = callback;
		
		Social.localUser.Authenticate((bool success) => {
			if(success) {
				Debug.Log("Login Success");
				this._onLoginCallback(true);
			}
			else
			{
				Debug.Log("Login Fail");
				this._onLoginCallback(false);
			}
		});
	}

	public void ShowLeaderboardUI ()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			// On success the method calls itself again and now passes the authentication check. On
			// failure nothing is shown.
			Login((bool success) => {
				if(success)
				{
					ShowLeaderboardUI();
				}
			});
		}
	}

	public void SetLeaderboard (long score)
	{
		if(Social.localUser.authenticated)
		{
			// The score goes to the single leaderboard in Constants.SOCIAL_LEADERBOARD_ID.
			Social.ReportScore(score, Constants.SOCIAL_LEADERBOARD_ID, (success) => {
				if(success)
				{
					Debug.Log("SetLeaderboard : " + score);
				}
			});
		}
	}

	public void ShowAchievementUI ()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Login((bool success) => {
				if(success)
				{
					ShowAchievementUI();
				}
			});
		}
	}

	public void SetAchievement (string achievementId)
	{
		if(Social.localUser.authenticated)
		{
			// A progress of 100.0 marks the achievement fully complete in one report.
			Social.ReportProgress(achievementId, 100.0, (success) => {
				if(success)
				{
					Debug.Log("SetAchievement : " + achievementId);
				}
			});
		}
	}
}
