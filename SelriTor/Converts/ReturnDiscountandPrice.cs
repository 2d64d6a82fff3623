/*
 * Builds one text from three bound values: an int discount, a double price and a string. The text
 * shows the string and the product of discount and price.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    class ReturnDiscountandPrice : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The casts need exactly these types in this order. For example, discount 2 and price
            // 7.5 put 15 in the text.
            var discount = (Int32)values[0];
            var price = (double)values[1];
            var color = (string)values[2];
            return "You said " + color + ", but it's rather " + (discount * price).ToString();
        }

        /// <summary>
        /// Writing back is not supported and returns null.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
