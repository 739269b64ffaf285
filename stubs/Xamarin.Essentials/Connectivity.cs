// Stand-in for Xamarin.Essentials' Connectivity: online unless the phone is in airplane mode.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Internet
    }

    public static class Connectivity
    {
        /// <summary>
        /// Set by the phone: true while it is offline.
        /// </summary>
        public static bool Offline { get; set; }

        public static NetworkAccess NetworkAccess => Offline ? NetworkAccess.None : NetworkAccess.Internet;
    }
}
