/*
 * Gives true when the bound string has any characters and false when it is null or empty, the
 * reverse of InvertedStringToBoolConverter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class StringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool val = false;
            // A non-string value throws on the cast. Whitespace such as " " counts as text and
            // gives true.
            if (!String.IsNullOrEmpty((string)value))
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
        /// Converting back always returns false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }

    }
}
