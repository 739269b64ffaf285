/*
 * Passes the bound value through unchanged for display. ConvertBack throws, so only one-way
 * bindings work with it.
 */
using System;
using Xamarin.Forms;

namespace Housing
{
    public class VacationRequestConcateDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
