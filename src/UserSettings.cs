/*
 * Exposes app preferences and session values as static properties backed by the Plugin.Settings
 * store, so values persist across app restarts. Each getter reads the store using the property's
 * own name as the key and falls back to an empty string, zero or false when the key is absent;
 * each setter writes straight through. ClearAllData wipes the stored values at once.
 */
using System.Collections.Generic;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Housing
{
    public static class UserSettings
    {
        /// <summary>
        /// Resolved on every access rather than cached, so each property goes through
        /// CrossSettings.Current.
        /// </summary>
        static ISettings AppSettings => CrossSettings.Current;

        public static string AccessToken
        {
            // Keys come from nameof, so renaming a property changes its key and leaves previously
            // stored values unreachable.
            get => AppSettings.GetValueOrDefault(nameof(AccessToken), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(AccessToken), value);
        }

        public static string HrCode
        {
            get => AppSettings.GetValueOrDefault(nameof(HrCode), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(HrCode), value);
        }
        public static string Mail
        {
            get => AppSettings.GetValueOrDefault(nameof(Mail), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(Mail), value);
        }
        public static string ManagerMail
        {
            get => AppSettings.GetValueOrDefault(nameof(ManagerMail), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ManagerMail), value);
        }
        public static string Site
        {
            get => AppSettings.GetValueOrDefault(nameof(Site), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(Site), value);
        }
        public static int RequestCount
        {
            // Returns 0 until a count has been written.
            get => AppSettings.GetValueOrDefault(nameof(RequestCount), 0);
            set => AppSettings.AddOrUpdateValue(nameof(RequestCount), value);
        }

        public static string DeviceId
        {
            get => AppSettings.GetValueOrDefault(nameof(DeviceId), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(DeviceId), value);
        }
        public static bool IsPushNotifAllowed
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPushNotifAllowed), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPushNotifAllowed), value);
        }
        public static bool IsSalesGroup
        {
            get => AppSettings.GetValueOrDefault(nameof(IsSalesGroup), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsSalesGroup), value);
        }
        public static bool IsNewNotification
        {
            get => AppSettings.GetValueOrDefault(nameof(IsNewNotification), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsNewNotification), value);
        }
        public static bool IsHSEGroup
        {
            get => AppSettings.GetValueOrDefault(nameof(IsHSEGroup), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsHSEGroup), value);
        }
        public static bool AutomaticTheme
        {
            get => AppSettings.GetValueOrDefault(nameof(AutomaticTheme), false);
            set => AppSettings.AddOrUpdateValue(nameof(AutomaticTheme), value);
        }
        public static bool DarkTheme
        {
            get => AppSettings.GetValueOrDefault(nameof(DarkTheme), false);
            set => AppSettings.AddOrUpdateValue(nameof(DarkTheme), value);
        }

        /// <summary>
        /// Stores text only; any serializing and parsing happen outside this class, and an empty
        /// string is returned when nothing is stored.
        /// </summary>
        public static string SerializedUser
        {
            get => AppSettings.GetValueOrDefault(nameof(SerializedUser), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(SerializedUser), value);
        }

        public static void ClearAllData()
        {
            // Empties the default settings store, after which every getter here returns its
            // fallback until set again.
            AppSettings.Clear();
        }
    }
}
