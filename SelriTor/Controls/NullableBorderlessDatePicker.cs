/*
 * Lets a date picker show no date. While NullableDate is null, UpdateDate saves the current
 * format, shows the Select resource text as the format and greys the text. Once a date is set,
 * UpdateDate restores the saved format, copies the value into Date and turns the text black. Sync
 * runs both ways: any Date change is copied back into NullableDate. A change of binding context
 * reruns UpdateDate.
 */
using System;
using SelriTor.Resources;
using Xamarin.Forms;

namespace SelriTor.Controls
{

    public class BorderlessDatePicker : DatePicker
    {
        public BorderlessDatePicker()
        {
        }
    }

    public class NullableBorderLessDatePicker : BorderlessDatePicker
    {
        public static readonly BindableProperty NullableDateProperty =
            BindableProperty.Create(
                propertyName: "NullableDate",
                returnType: typeof(DateTime?),
                declaringType: typeof(NullableBorderLessDatePicker),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((NullableBorderLessDatePicker)bindable).UpdateDate());

        private string _format;

        /// <summary>
        /// Every change of the bindable property calls UpdateDate, including values set by a binding.
        /// </summary>
        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set
            {
                SetValue(NullableDateProperty, value);
                UpdateDate();
            }
        }

        private void UpdateDate()
        {
            if (NullableDate.HasValue)
            {
                // _format stays null until the placeholder has been shown once, so the first real
                // date keeps whatever Format the control already had.
                if (_format != null)
                {
                    Format = _format;
                }

                Date = NullableDate.Value;
                TextColor = Color.Black;
            }
            else
            {

                // This check stops the placeholder itself from being saved as the real format when
                // the null state is applied twice in a row.
                if (Format != SelriTorResource.Select)
                {
                    _format = Format;
                }
                Format = SelriTorResource.Select;
                TextColor = Color.SlateGray;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            UpdateDate();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Date))
            {
                NullableDate = Date;
            }
        }
    }
}
