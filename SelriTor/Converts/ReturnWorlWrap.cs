/*
 * Chooses how text breaks from a bool: true truncates the end of the text, and false wraps by
 * word.
 */
using System;
using System.Globalization;
using Xamarin.Forms;


namespace SelriTor.Converts
{
    public class ReturnWorlWrap : IValueConverter
    {
        public ReturnWorlWrap()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var returnVal = LineBreakMode.TailTruncation;
            // Both branches assign, so the result depends only on the bool. A null or non-bool
            // value throws on the cast.
            if ((bool)value == true)
            {
                returnVal = LineBreakMode.TailTruncation;
            }
            else
            {
                returnVal = LineBreakMode.WordWrap;
            }

            return (returnVal);
        }

        /// <summary>
        /// Only one-way binding is supported, and converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
