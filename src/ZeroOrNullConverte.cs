/*
 * Returns true when the bound value is null or an int of zero or less, and false for positive
 * ints.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class ZeroOrNullConverte : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return true;
            }

            // This unboxes directly to int, so any other boxed type, such as long or string,
            // throws InvalidCastException.
            if ((int)value <= 0)
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
