/*
 * Gives true when the bound string is null or empty and false otherwise.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class InvertedStringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool val = false;
            // Null passes the cast and gives true, while a non-string value throws. For example,
            // "" gives true and "a" gives false.
            if (String.IsNullOrEmpty((string)value))
            {
                val = true;
            }
            else
            {
                val = false;
            }

            return (val);
        }

        /// <summary>
        /// Converting back always returns false, whatever the input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }

    }
}
