// Stand-in for Plugin.LatestVersion: compares the app's version with the one the store publishes.
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        /// <summary>
        /// Set by the phone: the store's address; it publishes the latest version at api/app/version.
        /// </summary>
        public static string StoreUrl { get; set; }

        public static LatestVersionChecker Current { get; } = new LatestVersionChecker();
    }

    public class LatestVersionChecker
    {
        static readonly HttpClient http = new HttpClient();

        /// <summary>
        /// True when the app (the Housing assembly) is at least the store's version.
        /// </summary>
        public async Task<bool> IsUsingLatestVersion()
        {
            string text = await http.GetStringAsync(CrossLatestVersion.StoreUrl.TrimEnd('/') + "/api/app/version");
            Version store = Normalize(Version.Parse(text.Trim().Trim('"')));
            Version installed = Normalize(Assembly.Load(new AssemblyName("Housing")).GetName().Version);
            return installed >= store;
        }

        /// <summary>
        /// Shows the store's page in the phone's browser.
        /// </summary>
        public Task OpenAppInStore() => Browser.OpenAsync(CrossLatestVersion.StoreUrl);

        static Version Normalize(Version v) =>
            new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
    }
}
