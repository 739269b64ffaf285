/*
 * Splits a bound sequence into fixed-size rows for grid-like layouts. The group size comes from
 * the parameter as an int or a numeric string. A size of zero or below, or a value that is not
 * enumerable, passes through unchanged. GetElements fills arrays in order and wraps each one in a
 * Group, whose Items property the bindings read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Xamarin.Forms;

namespace Housing
{
    public class ListToGroupsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int groupSize = 0;
            if (parameter is int)
            {
                groupSize = (int)parameter;
            }
            else
            {
                string str = parameter as string;
                if (str != null)
                {
                    int.TryParse(str, out groupSize);
                }
            }
            if (groupSize > 0)
            {
                IEnumerable enumerable = value as IEnumerable;
                if (enumerable != null)
                {
                    return this.GetElements(groupSize, enumerable);
                }
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private Collection<object> GetElements(int groupSize, IEnumerable elements)
        {
            Collection<object> collection = new Collection<object>();
            int position = 0;
            object[] result = null;
            foreach (object element in elements)
            {
                // A fresh array is allocated at the start of every group, so groups never share
                // storage.
                if (position == 0)
                {
                    result = new object[groupSize];
                }
                result[position] = element;
                // The position wraps to 0 when a group fills, which triggers adding it. With five
                // items and size 2, groups [a,b] and [c,d] are added here.
                position = (position + 1) % groupSize;
                if (position == 0)
                {
                    collection.Add(new Group<object[]>(result));
                }
            }
            // Leftover items form a trimmed final group. In the five-item example, this adds a
            // one-element array [e]. An empty input yields an empty collection.
            if (position > 0)
            {
                if (position < groupSize)
                {
                    object[] partialGroup = result;
                    result = new object[position];
                    Array.Copy(partialGroup, result, position);
                }
                collection.Add(new Group<object[]>(result));
            }
            return collection;
        }

        /// <summary>
        /// Wraps a group's array so a data template can bind to Items.
        /// </summary>
        protected class Group<T>
        {
            public Group(T items)
            {
                this.Items = items;
            }

            public T Items { get; set; }
        }
    }
}
