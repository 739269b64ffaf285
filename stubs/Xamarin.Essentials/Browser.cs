// Stand-in for Xamarin.Essentials' Browser: hands the address to the phone's browser.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        /// <summary>
        /// Set by the phone: opens the address it is given.
        /// </summary>
        public static Action<string> Open;

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            Open?.Invoke(uri.AbsoluteUri);
            return Task.CompletedTask;
        }
    }
}
