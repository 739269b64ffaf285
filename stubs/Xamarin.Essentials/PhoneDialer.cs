// Stand-in for Xamarin.Essentials' PhoneDialer: hands the number to the phone's dialer.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        /// <summary>
        /// Set by the phone: dials the number it is given.
        /// </summary>
        public static Action<string> Dial;

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            Dial?.Invoke(number);
        }
    }
}
