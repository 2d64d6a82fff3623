/*
 * Maps a bool binding to one of two opacity values set through properties; both default to 0 when
 * not set.
 */
using System;

using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class BoolToOpacityConverter : IValueConverter
    {
        public double TrueValue { get; set; }
        public double FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The input must be a bool, or the cast throws.
            return (bool)value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
