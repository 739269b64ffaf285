/*
 * Turns a single bound value into an array of anonymous entries pairing that value with an index.
 * This lets a repeated template show the same item several times.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class OneToManyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int count = 0;
            if (parameter is int)
            {
                count = (int)parameter;
            }
            else
            {
                string str = parameter as string;
                if (str != null)
                {
                    int.TryParse(str, out count);
                }
            }
            // Parameter "3" gives three entries with indices 0, 1 and 2, each holding the same
            // value. A missing, unparseable or non-positive count yields one entry with index 0.
            if (count > 0)
            {
                object[] items = new object[count];
                for (int i = 0; i < count; i++)
                {
                    items[i] = new { item = value, index = i };
                }
                return items;
            }
            return new[] { new { item = value, index = 0 } };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
