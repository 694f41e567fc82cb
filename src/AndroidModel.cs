using UnityEngine;

/// <summary>
/// The game's bridge to its Android side, the Java class com.example.jump.AndroidModel.
/// </summary>
public class AndroidModel : AndroidJavaClass
{
    public AndroidModel() : base("com.example.jump.AndroidModel") { }

    public static void InitAndroidCustomAPI()
    {
        Singleton<AndroidModel>.Instance.CallStatic("InitAndroidCustomAPI");
    }

    public static void AdShowFailed()
    {
        Singleton<AndroidModel>.Instance.CallStatic("AdShowFailed");
    }

    public static void AdShowVideoAd()
    {
        Singleton<AndroidModel>.Instance.CallStatic("AdShowVideoAd");
    }

    /// <summary>
    /// The Android side answers with UnitySendMessage to UnityAdsManager.OnRewardAdResult.
    /// </summary>
    public static void AdShowReward(string type)
    {
        Singleton<AndroidModel>.Instance.CallStatic("AdShowReward", type);
    }
}
