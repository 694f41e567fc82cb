using UnityEngine;

namespace Custom
{
    /// <summary>
    /// Forwards to UnityEngine.Debug; a colour wraps the text in a rich text color tag.
    /// </summary>
    public class Debug
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Log(string message, Color color)
        {
            string hex = string.Format("{0:x2}{1:x2}{2:x2}", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
            UnityEngine.Debug.Log("<color=#" + hex + ">" + message + "</color>");
        }

        public static void LogError(string message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
