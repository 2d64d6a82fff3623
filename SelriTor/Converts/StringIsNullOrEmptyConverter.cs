using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    /// <summary>
    /// Converts a string to a bool telling whether it is empty
    /// </summary>
    public class StringIsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // Null counts as empty; any other value that is not a string gives false.
            if (value is string v)
            {
                return string.IsNullOrEmpty(v);
            }

            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }

}
