/*
 * Returns the bound value unchanged. ConvertBack throws, so it supports only one-way bindings.
 */
using System;
using Xamarin.Forms;

namespace Housing
{
    public class RequestDateConverter: IValueConverter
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
