/*
 * Holds one number for a time picker cell, with two-digit display text and selected and inactive
 * flags. Each property raises a change notification when set.
 */
using Xamarin.Forms;

namespace SelriTor.ViewModels.Booking.Controls
{
    public class TimePickerCellViewModel : BindableObject
    {
        private int _value;

        private string _text;

        private bool _isSelected;

        private bool _isInactive;

        /// <summary>
        /// Both flags default to false, so a new cell is active and unselected unless told
        /// otherwise.
        /// </summary>
        public TimePickerCellViewModel(int value, bool isSelected = false, bool isInactive = false)
        {
            Value = value;
            IsSelected = isSelected;
            IsInactive = isInactive;
        }

        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                // Text is derived each time Value is set, padding single digits so 7 gives "07"
                // and 12 gives "12". Setting Text directly lasts only until Value changes.
                Text = value < 10 ? "0" + value.ToString() : value.ToString();
                OnPropertyChanged();
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged();
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public bool IsInactive
        {
            get => _isInactive;
            set
            {
                _isInactive = value;
                OnPropertyChanged();
            }
        }
    }
}
