/*
 * Maps an agreement status code to the label text held in Constants. There is one label each for
 * newly created, accepted, terminated, expanded and reduced agreements, and a default label for
 * any other code.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using SelriTor.Utility.Constants;

namespace SelriTor.Converts
{
    public class ReturnAgreementStatus : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            string val = Constants.AgreementDefaultStatusForLable;

            // The status arrives as an int and is compared with the AgreementStatus members cast
            // to int, so a null value throws on the unboxing.
            switch ((int)value)
            {
                case (int)AgreementStatus.NewlyCreated:
                    {
                        val = Constants.AgreementNewlyCreatedStatusForLable;
                    }
                    break;
                case (int)AgreementStatus.Accepted:
                    {
                        val = Constants.AgreementAcceptedStatusForLable;
                    }
                    break;

                case (int)AgreementStatus.Terminated:
                    {
                        val = Constants.AgreementTerminatedStatusForLable;
                    }
                    break;

                // Expanded and reduced are matched through the ExpandedMid and ReducedMid members,
                // so other expanded or reduced members of the enum fall to the default label.
                case (int)AgreementStatus.ExpandedMid:
                    {
                        val = Constants.AgreementExpandedStatusForLable;
                    }
                    break;

                case (int)AgreementStatus.ReducedMid:
                    {
                        val = Constants.AgreementReduceStatusForLable;
                    }
                    break;

                // Codes not listed here get the same default label the variable starts with.
                default:
                    {
                        val = Constants.AgreementDefaultStatusForLable;
                    }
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
