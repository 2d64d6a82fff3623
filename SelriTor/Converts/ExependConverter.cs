/*
 * Inverts a bool for binding, so true gives false and false gives true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class ExependConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool val = false;
            // Because of the cast, a null or non-bool value throws instead of converting.
            if ((bool)value == true)
            {
                val = false;

            }
            else
            {
                val = true;
            }

            return (val);
        }



        /// <summary>
        /// Only one-way bindings are supported, and converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
