using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class ItemAtConverter : IValueConverter
    {
        /// <summary>
        /// The index comes from an int or numeric-string parameter; a missing or unparsable one
        /// gives index 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int num = 0;
            if (parameter is int)
            {
                int num2 = (int)parameter;
                num = num2;
            }
            else
            {
                string str = parameter as string;
                if (str != null)
                {
                    int.TryParse(str, out num);
                }
            }
            IList list = value as IList;
            if (list != null)
            {
                // An index past the end returns null instead of throwing.
                if (list.Count <= num)
                {
                    return null;
                }
                return list[num];
            }
            // Values that are not lists pass through unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
