// Stand-in for the game's Android side (the Java class behind AndroidModel) and Unity's
// AndroidJavaClass bridge: each CallStatic is printed. AdShowReward plays the reward video and
// answers on the next frame with UnitySendMessage("@UnityAdsManager", "OnRewardAdResult", result):
// "Finished" unless a test's own call sets RewardResult to "Skipped" or "Failed".
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Engine.Print(string.Format("[Android] {0}.{1}({2})", _className, methodName, string.Join(", ", args)));
            if (methodName == "AdShowReward")
            {
                string result = AndroidSide.RewardResult;
                Engine.NextFrame(() => AndroidSide.UnitySendMessage("@UnityAdsManager", "OnRewardAdResult", result));
            }
        }
    }

    public static class AndroidSide
    {
        public static string RewardResult = "Finished";

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogError("UnitySendMessage: no object named " + objectName);
                return;
            }
            target.SendMessage(methodName, message);
        }
    }
}
