/*
 * Holds app-wide values: fixed link constants, plus name, bundle id, leaderboard id and store
 * links kept as static strings that code can reassign at run time.
 */
using UnityEngine;

public class Constants
{

    /// <summary>
    /// 앱 정보
    /// </summary>

    public static string APP_NAME = string.Empty;
    public static string CLIENT_BUNDLE_ID = string.Empty;
    public const string APP_URL_FACEBOOK = "https://www.facebook.com/ExampleGames/";
    public const string URL_OTHER_GAMES = "http://games.example/";

    public static string SOCIAL_LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public static string APP_URL_MARKET = "https://play.google.com/store/apps/details?id=com.example.jump";
    public static string APP_URL_MARKET_REVIEW = "https://play.google.com/store/apps/details?id=com.example.jump";

}
