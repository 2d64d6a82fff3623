/*
 * Maps an agreement status code to a color string taken from Constants.
 */
using System;
using System.Globalization;
using SelriTor.Utility.Constants;
using Xamarin.Forms;

namespace SelriTor.Converts
{
    public class ReturnAgreementColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string val = Constants.AgreementDefaultColor;
            // The value is unboxed to int, so a null value throws here instead of reaching the
            // default.
            switch ((int)value)
            {
                // NewlyCreated and Terminated fall through to the same color.
                case (int)AgreementStatus.NewlyCreated:
                case (int)AgreementStatus.Terminated:
                {
                        val = Constants.AgreementNewlyCreatedColor;
                    }
                    break;
                case (int)AgreementStatus.Accepted:
                    {
                        val = Constants.AgreementAcceptedColor;
                    }
                    break;
                // Any other code, including numbers outside AgreementStatus, gets the default
                // color, which is also the starting value.
                default:
                    val = Constants.AgreementDefaultColor;
                    break;
                    

            }

            return (val);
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
