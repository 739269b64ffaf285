/*
 * Picks one element out of a bound list, taking the index from the converter parameter. The
 * parameter may be an int or a numeric string, and otherwise 0 is used.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class ItemAtConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = 0;
            if (parameter is int)
            {
                index = (int)parameter;
            }
            else
            {
                string str = parameter as string;
                if (str != null)
                {
                    int.TryParse(str, out index);
                }
            }
            // For example, parameter "2" on a three-item list returns the third item, while "5"
            // returns null. A value that is not an IList is returned unchanged.
            IList list = value as IList;
            if (list != null)
            {
                if (list.Count <= index)
                {
                    return null;
                }
                return list[index];
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
