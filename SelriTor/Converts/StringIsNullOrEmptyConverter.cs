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

            // A value that is not a string, including null, gives false. So null counts as "not
            // empty" here, unlike a plain null check.
            if (value is string v)
            {
                return string.IsNullOrEmpty(v);
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }

}
