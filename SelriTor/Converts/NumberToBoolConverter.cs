/*
 * Converts a numeric binding value to true only when it is greater than zero.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class NumberToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only int, long, float, double and decimal are matched. Null, other numeric types
            // such as short and any non-number fall to false. For example, 3 gives true, while 0
            // and -2.5 give false.
            switch (value)
            {
                case int i:
                    return i > 0;
                case long l:
                    return l > 0;
                case float f:
                    return f > 0;
                case double d:
                    return d > 0;
                case decimal dec:
                    return dec > 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Converting back returns 0 whatever the input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
