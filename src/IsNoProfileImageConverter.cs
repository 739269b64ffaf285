/*
 * Supplies a fallback image for bindings. A null value becomes the bundled logo's file name, and
 * anything else is cast to ImageSource. A non-image value therefore throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class IsNoProfileImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "logo.png";

            return (ImageSource)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
