using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class InvertedBoolConverter : IValueConverter
    {
        /// <summary>
        /// Gives the opposite of a bool value; a value that is not a bool counts as false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

    }
}
