/*
 * Holds one calendar day for binding: its date and whether it is selected or inactive. Each
 * property raises a change notification when set, so the cell redraws.
 */
using System;
using Xamarin.Forms;

namespace SelriTor.ViewModels.Booking.Controls
{
    public class CalendarCellViewModel : BindableObject
    {
        private DateTime _dateTime;

        private bool _isSelected;

        private bool _isInactive;

        /// <summary>
        /// Both flags default to false, so new CalendarCellViewModel(date) gives an active,
        /// unselected day.
        /// </summary>
        public CalendarCellViewModel(DateTime dateTime, bool isSelected = false, bool isInactive = false)
        {
            DateTime = dateTime;
            IsSelected = isSelected;
            IsInactive = isInactive;
        }

        public DateTime DateTime
        {
            get => _dateTime;
            set
            {
                _dateTime = value;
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
