/*
 * Reports whether a bound string has visible content. The result is false for null, empty or
 * whitespace-only strings and true otherwise.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class StringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The explicit cast means a non-string value throws instead of converting.
            if (string.IsNullOrEmpty((string)value) || string.IsNullOrWhiteSpace((string)value))
            {
                return false;
            }

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
