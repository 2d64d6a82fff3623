/*
 * Picks one of two colors from a bool in a multi-binding whose values are, in order, the bool, the
 * color for true and the color for false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelriTor.Converts.BoolToColorPair
{
    public class BoolToColorPairConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 3)
            {
                throw new ArgumentException($"Invalid number of parameters: expected 3(bool, color, color) got {values.Length}");
            }

            // A null first value counts as false, so the false color shows before the bool binding
            // has a value.
            bool value = (values[0] != null) && (bool)values[0];

            // If either color slot holds anything other than a Color, the method ends in an
            // InvalidCastException.
            if ((values[1] is Color) && (values[2] is Color))
            {
                Color onTrue = (Color)values[1];
                Color onFalse = (Color)values[2];

                return value ? onTrue : onFalse;
            }

            throw new InvalidCastException(
                $"Expected params: {typeof(bool)} {typeof(Color)} {typeof(Color)}\n " +
                $"got: {values[0].GetType()} {values[1].GetType()} {values[2].GetType()}");
        }

        /// <summary>
        /// Only one-way use is supported, and writing back yields an empty array.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return Array.Empty<object>();
        }
    }
}
