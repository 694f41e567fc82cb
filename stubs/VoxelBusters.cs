// Stand-in for the VoxelBusters native plugins: RateMyApp asks its delegate once, on the frame
// after the delegate is set, and prints the settings' message; Sharing prints the sheet's text and
// answers closed. The demo scripts' types only compile.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public interface IRateMyAppDelegate
    {
        bool CanShowRateMyAppDialog();
        void OnBeforeShowingRateMyAppDialog();
    }

    public enum eShareOptions { MESSAGE, MAIL, FB, TWITTER, WHATSAPP }
    public enum eShareResult { CLOSED }
    public enum eLeaderboardTimeScope { TODAY, WEEK, ALL_TIME }
    [Flags]
    public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

    public class ShareSheet
    {
        public string Text { get; set; }
        public eShareOptions[] ExcludedShareOptions { get; set; }
    }

    public class RateMyApp
    {
        private IRateMyAppDelegate _delegate;

        public IRateMyAppDelegate Delegate
        {
            get { return _delegate; }
            set
            {
                _delegate = value;
                Engine.NextFrame(Ask);
            }
        }

        private void Ask()
        {
            if (_delegate != null && _delegate.CanShowRateMyAppDialog())
            {
                _delegate.OnBeforeShowingRateMyAppDialog();
                Debug.Log("[RateMyApp] " + NPSettings.Utility.RateMyApp.Message);
            }
        }
    }

    public class UtilityBinding
    {
        public RateMyApp RateMyApp { get; } = new RateMyApp();
    }

    public class UIBinding
    {
        public void SetPopoverPointAtLastTouchPosition() { }
    }

    public class SharingBinding
    {
        public delegate void SharingCompletion(eShareResult result);

        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion)
        {
            Debug.Log("[Share] " + sheet.Text);
            onCompletion?.Invoke(eShareResult.CLOSED);
        }
    }

    public static class NPBinding
    {
        public static UtilityBinding Utility { get; } = new UtilityBinding();
        public static UIBinding UI { get; } = new UIBinding();
        public static SharingBinding Sharing { get; } = new SharingBinding();
    }

    public class RateMyAppSettings
    {
        public string Message { get; set; } = "Rate this app";
    }

    public class UtilitySettings
    {
        public RateMyAppSettings RateMyApp { get; } = new RateMyAppSettings();
    }

    public static class NPSettings
    {
        public static UtilitySettings Utility { get; } = new UtilitySettings();
    }

    public class AddressBookContact { }
    public class Leaderboard { }

    public class NPDisabledFeatureDemo : MonoBehaviour { }
}

namespace VoxelBusters.NativePlugins.Internal
{
    public static class InternalNamespace { }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView { }

    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMaskFieldAttribute : Attribute
    {
        public EnumMaskFieldAttribute(Type enumType) { }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps the namespace that some scripts import.
    /// </summary>
    public static class UINamespace { }
}
