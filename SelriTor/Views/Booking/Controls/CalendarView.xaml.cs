/*
 * A month calendar control builds a grid of CalendarCellViewModel cells, pads it with trailing
 * days of the previous month and leading days of the next, and publishes the cells as
 * DaysCollection for the XAML to show. Changes to MinDate, MaxDate, BannedDates or SelectedDate go
 * through their CLR setters, each of which rebuilds the grid with SetUpCalendar. The cells outside
 * the allowed range or listed as banned are marked inactive. The previous and next buttons move
 * the shown month without changing the selection. Tapping an active cell sets SelectedDate and
 * executes DateSelectCommand with the tapped date.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Utility;
using SelriTor.ViewModels.Booking.Controls;
using System.Windows.Input;

namespace SelriTor.Views.Booking.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : ContentView
    {
        private ObservableRangeCollection<CalendarCellViewModel> _daysCollection;
        private string _selectedMonth;
        /// <summary>
        /// The month the previous and next buttons step from. SelectedDate's setter resets it to
        /// the selected date, and it stays null until a date is selected.
        /// </summary>
        private DateTime? _showingMonth;

        /// <summary>
        /// Executed with the tapped cell's DateTime as its parameter after SelectedDate has been
        /// updated; it may be null, and then the tap only updates the view.
        /// </summary>
        public static readonly BindableProperty DateSelectCommandProperty = BindableProperty.Create(
            "DateSelectCommand",
            typeof(ICommand),
            typeof(CalendarView),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// The change callback for this property and for MaxDate and BannedDates reassigns through
        /// the CLR setter, because bindings and XAML call SetValue directly and would otherwise
        /// skip the rebuild in the setter.
        /// </summary>
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(
            "MinDate",
            typeof(DateTime?),
            typeof(CalendarView),
            null,
            BindingMode.TwoWay,
            null,
            MinDatePropertyChanged);
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(
            "MaxDate",
            typeof(DateTime?),
            typeof(CalendarView),
            null,
            BindingMode.TwoWay,
            null,
            MaxDatePropertyChanged);
        public static readonly BindableProperty BannedDatesProperty = BindableProperty.Create(
            "BannedDates",
            typeof(List<DateTime>),
            typeof(CalendarView),
            null,
            BindingMode.TwoWay,
            null,
            BannedDatesChanged);
        /// <summary>
        /// Unlike the three properties above, the change callback here does not ignore null, so
        /// clearing the selection also rebuilds the grid on the current month.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
            propertyName: nameof(SelectedDate),
            returnType: typeof(DateTime?),
            declaringType: typeof(CalendarView),
            defaultValue: default(DateTime?),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: SelectedDatePropertyChanged);

        /// <summary>
        /// None of the colour properties has a change callback, so setting one does not rebuild the
        /// grid.
        /// </summary>
        public static readonly BindableProperty ActiveCellBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(ActiveCellBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(CalendarView),
            defaultValue: Color.Blue,
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DefaultCellBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(DefaultCellBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(CalendarView),
            defaultValue: Color.Transparent,
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DateTextColorProperty = BindableProperty.Create(
           propertyName: nameof(DateTextColor),
           returnType: typeof(Color),
           declaringType: typeof(CalendarView),
           defaultValue: Color.Black,
           defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty DisableDateTextColorProperty = BindableProperty.Create(
            propertyName: nameof(DisableDateTextColor),
            returnType: typeof(Color),
            declaringType: typeof(CalendarView),
            defaultValue: Color.Gray,
            defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty HeaderColorProperty = BindableProperty.Create(
            propertyName: nameof(HeaderColor),
            returnType: typeof(Color),
            declaringType: typeof(CalendarView),
            defaultValue: Color.Transparent,
            defaultBindingMode: BindingMode.TwoWay);
        public ICommand DateSelectCommand
        {
            get { return (ICommand)GetValue(DateSelectCommandProperty); }
            set { SetValue(DateSelectCommandProperty, value); }
        }

        public DateTime? MinDate
        {
            get
            {
                return (DateTime?)GetValue(MinDateProperty);
            }
            // Setting MinDate also moves the selection onto it, and that SelectedDate assignment
            // is what rebuilds the grid and resets the shown month.
            set
            {
                SetValue(MinDateProperty, value);
                SelectedDate = value;
            }
        }
        public DateTime? MaxDate
        {
            get
            {
                return (DateTime?)GetValue(MaxDateProperty);
            }
            // Rebuilds the month of SelectedDate, or of today when nothing is selected, with the
            // new upper limit applied.
            set
            {
                SetValue(MaxDateProperty, value);
                SetUpCalendar();
            }
        }

        public List<DateTime> BannedDates
        {
            get
            {
                return (List<DateTime>)GetValue(BannedDatesProperty);
            }
            set
            {
                SetValue(BannedDatesProperty, value);
                SetUpCalendar();
            }
        }

        public DateTime? SelectedDate
        {
            get
            {
                return (DateTime?)GetValue(SelectedDateProperty);
            }
            // The grid is rebuilt from SelectedDate, not from _showingMonth, so assigning the
            // shown month afterwards does not change what the rebuild shows.
            set
            {
                SetValue(SelectedDateProperty, value);
                SetUpCalendar();
                _showingMonth = value?.Date;
            }
        }

        public Color ActiveCellBackgroundColor
        {
            get
            {
                return (Color)GetValue(ActiveCellBackgroundColorProperty);
            }
            set
            {
                SetValue(ActiveCellBackgroundColorProperty, value);
            }
        }

        public Color DefaultCellBackgroundColor
        {
            get
            {
                return (Color)GetValue(DefaultCellBackgroundColorProperty);
            }
            set
            {
                SetValue(DefaultCellBackgroundColorProperty, value);
            }
        }

        public Color DateTextColor
        {
            get
            {
                return (Color)GetValue(DateTextColorProperty);
            }
            set
            {
                SetValue(DateTextColorProperty, value);
            }
        }
        public Color DisableDateTextColor
        {
            get
            {
                return (Color)GetValue(DisableDateTextColorProperty);
            }
            set
            {
                SetValue(DisableDateTextColorProperty, value);
            }
        }
        public Color HeaderColor
        {
            get
            {
                return (Color)GetValue(HeaderColorProperty);
            }
            set
            {
                SetValue(HeaderColorProperty, value);
            }
        }

        /// <summary>
        /// A null value returns before reaching the setter, so clearing MinDate, MaxDate or
        /// BannedDates leaves the current grid and its inactive cells as they are.
        /// </summary>
        private static void MinDatePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (newvalue == null) return;
            ((CalendarView)bindable).MinDate = (DateTime?)newvalue;
        }
        private static void MaxDatePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (newvalue == null) return;
            ((CalendarView)bindable).MaxDate = (DateTime?)newvalue;
        }
        private static void BannedDatesChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (newvalue == null) return;
            ((CalendarView)bindable).BannedDates = (List<DateTime>)newvalue;
        }
        private static void SelectedDatePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ((CalendarView)bindable).SelectedDate = (DateTime?)newvalue;
        }

        public Command<CalendarCellViewModel> OnCellTappedCommand { get; }
        public CalendarView()
        {
            InitializeComponent();
            // The headers start on Monday, which matches the padding in SetUpCalendar that puts
            // every Monday in the first column.
            BindableLayout.SetItemsSource(DaysStackLayout, new List<string>()
            {
                SelriTorResource.CalendarMonday,
                SelriTorResource.CalendarTuesday,
                SelriTorResource.CalendarWednesday,
                SelriTorResource.CalendarThursday,
                SelriTorResource.CalendarFriday,
                SelriTorResource.CalendarSaturday,
                SelriTorResource.CalendarSunday
            });
            // Starts empty, so no cells show until a property change first runs SetUpCalendar.
            DaysCollection = new ObservableRangeCollection<CalendarCellViewModel>();
            OnCellTappedCommand = new Command<CalendarCellViewModel>(OnCellTappedExecute);
        }

        private void SetUpCalendar()
        {
            var dateTime = SelectedDate ?? DateTime.Now;
            SetUpCalendar(dateTime);
        }
        /// <summary>
        /// Builds the cells for the month that contains dateTime; only its month and year matter. A
        /// default DateTime is treated as today.
        /// </summary>
        private void SetUpCalendar(DateTime dateTime)
        {
            if (dateTime == default(DateTime))
            {
                dateTime = DateTime.Now;
            }
            // The header text uses the culture from LocalizationResourceManager, so month names
            // follow the app language.
            SelectedMonth = dateTime.ToString("MMMM yyyy", LocalizationResourceManager.Instance.CurrentCulture);
            var days = DateTimeHelper.GetAllDaysInMonth(dateTime).Select(dt =>
            {
                // A cell is selected when its date matches SelectedDate, ignoring the time of day;
                // with no selection, no cell matches.
                var cell = new CalendarCellViewModel(dt, dt.Date == SelectedDate?.Date, false);
                return cell;
            }).ToList();
            days.ForEach(item =>
            {
                // Contains compares whole DateTime values, so a banned entry matches only if its
                // time of day equals that of the generated day, while the Min and Max checks
                // compare dates only.
                var isBanned = BannedDates?.Contains(item.DateTime) ?? false;
                var minDate = MinDate == null ? false : item.DateTime.Date < MinDate.Value.Date;
                var maxDate = MaxDate == null ? false : item.DateTime.Date > MaxDate.Value.Date;
                item.IsInactive = minDate || maxDate || isBanned;
            });
            // Cells of the previous month are never selected, but they get the same inactive
            // rules, so a banned or out-of-range padding day cannot be tapped.
            var previousDays = DateTimeHelper.GetAllDaysInMonth(dateTime.AddMonths(-1)).Select(dt =>
            {
                var isBanned = BannedDates?.Contains(dt) ?? false;
                var minDate = MinDate == null ? false : dt < MinDate.Value.Date;
                var maxDate = MaxDate == null ? false : dt > MaxDate.Value.Date;
                var cell = new CalendarCellViewModel(dt, false, isBanned || minDate || maxDate);
                return cell;
            }).ToList();
            var previousDaysItemsCount = previousDays.Count;

            // A month starting on Monday needs no padding and falls through the switch. Otherwise
            // the last n days of the previous month go in front, n being the day's distance from
            // Monday: a month starting on Wednesday gets the previous month's last two days.
            switch (days[0].DateTime.DayOfWeek)
            {
                case DayOfWeek.Tuesday:
                    days.InsertRange(0, new[] { previousDays[previousDaysItemsCount - 1] });
                    break;
                case DayOfWeek.Wednesday:
                    days.InsertRange(0, new[] { previousDays[previousDaysItemsCount - 2], previousDays[previousDaysItemsCount - 1] });
                    break;
                case DayOfWeek.Thursday:
                    days.InsertRange(0, new[] { previousDays[previousDaysItemsCount - 3], previousDays[previousDaysItemsCount - 2], previousDays[previousDaysItemsCount - 1] });
                    break;
                case DayOfWeek.Friday:
                    days.InsertRange(0, new[] { previousDays[previousDaysItemsCount - 4], previousDays[previousDaysItemsCount - 3], previousDays[previousDaysItemsCount - 2], previousDays[previousDaysItemsCount - 1] });
                    break;
                case DayOfWeek.Saturday:
                    days.InsertRange(0, new[] { previousDays[previousDaysItemsCount - 5], previousDays[previousDaysItemsCount - 4], previousDays[previousDaysItemsCount - 3], previousDays[previousDaysItemsCount - 2], previousDays[previousDaysItemsCount - 1] });
                    break;
                case DayOfWeek.Sunday:
                    days.InsertRange(0, new[] { previousDays[previousDaysItemsCount - 6], previousDays[previousDaysItemsCount - 5], previousDays[previousDaysItemsCount - 4], previousDays[previousDaysItemsCount - 3], previousDays[previousDaysItemsCount - 2], previousDays[previousDaysItemsCount - 1] });
                    break;
            }


            // The next month's cells are built the same way as the previous month's, and only its
            // first few are used.
            var nextMonthDays = DateTimeHelper.GetAllDaysInMonth(dateTime.AddMonths(1)).Select(dt =>
            {
                var isBanned = BannedDates?.Contains(dt) ?? false;
                var minDate = MinDate == null ? false : dt < MinDate.Value.Date;
                var maxDate = MaxDate == null ? false : dt > MaxDate.Value.Date;
                var cell = new CalendarCellViewModel(dt, false, isBanned || maxDate || minDate);
                return cell;
            }).ToList();
            // Fills the last row up to Sunday. A last day on Sunday adds nothing, and a Monday
            // adds six cells. For example, a month ending on Thursday gets the next month's first
            // three days.
            switch (days.Last().DateTime.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    days.AddRange(new[] { nextMonthDays[0], nextMonthDays[1], nextMonthDays[2], nextMonthDays[3], nextMonthDays[4], nextMonthDays[5] });
                    break;
                case DayOfWeek.Tuesday:
                    days.AddRange(new[] { nextMonthDays[0], nextMonthDays[1], nextMonthDays[2], nextMonthDays[3], nextMonthDays[4] });
                    break;
                case DayOfWeek.Wednesday:
                    days.AddRange(new[] { nextMonthDays[0], nextMonthDays[1], nextMonthDays[2], nextMonthDays[3] });
                    break;
                case DayOfWeek.Thursday:
                    days.AddRange(new[] { nextMonthDays[0], nextMonthDays[1], nextMonthDays[2] });
                    break;
                case DayOfWeek.Friday:
                    days.AddRange(new[] { nextMonthDays[0], nextMonthDays[1] });
                    break;
                case DayOfWeek.Saturday:
                    days.AddRange(new[] { nextMonthDays[0] });
                    break;
            }
            // The number of rows is the ceiling of cells over the layout's Span, computed as 1 +
            // (count - 1) / Span, with 60 units per row plus one more 60-unit band. With 35 cells
            // and Span 7: 1 + 34 / 7 = 5 rows, giving 60 + 300 = 360.
            StackLayout.HeightRequest = 60 + 60 * ((1 + (int)((days.Count - 1) / ((GridItemsLayout)CollectionView.ItemsLayout).Span)));
            ForceLayout();
            // A new collection is assigned rather than refilling the old one, and the setter's
            // PropertyChanged makes the bound view pick it up.
            DaysCollection = new ObservableRangeCollection<CalendarCellViewModel>(days);
        }

        public ObservableRangeCollection<CalendarCellViewModel> DaysCollection
        {
            get
            {
                return _daysCollection;
            }
            // Only SetUpCalendar and the constructor replace the collection, so the cells tapped
            // in OnCellTappedExecute are always the current ones.
            private set
            {
                _daysCollection = value;
                OnPropertyChanged(nameof(DaysCollection));
            }
        }
        public string SelectedMonth
        {
            get
            {
                return _selectedMonth;
            }
            set
            {
                _selectedMonth = value;
                OnPropertyChanged(nameof(SelectedMonth));
            }
        }
        /// <summary>
        /// Does nothing until a date has been selected, because _showingMonth is still null.
        /// AddMonths clamps the day: 31 January goes back to 31 December, but 31 March goes to 28
        /// or 29 February.
        /// </summary>
        private void PrevMonthButtonTapped(object sender, EventArgs e)
        {
            if (!_showingMonth.HasValue) return;
            _showingMonth = _showingMonth.Value.AddMonths(-1);
            SetUpCalendar(_showingMonth.Value);
        }

        /// <summary>
        /// Moving forward changes only the displayed month. SelectedDate, and so the selected cell,
        /// stays where it was.
        /// </summary>
        private void NextMonthButtonTapped(object sender, EventArgs e)
        {
            if (!_showingMonth.HasValue) return;
            _showingMonth = _showingMonth.Value.AddMonths(1);
            SetUpCalendar(_showingMonth.Value);
        }

        /// <summary>
        /// Taps on inactive cells are ignored, so disabled dates cannot be selected or passed to
        /// DateSelectCommand.
        /// </summary>
        private void OnCellTappedExecute(CalendarCellViewModel cellViewModel)
        {
            if (cellViewModel.IsInactive) return;
            // The flags are cleared on the current cells first, so only the tapped cell shows as
            // selected until the rebuild replaces them all.
            foreach (var item in DaysCollection)
            {
                item.IsSelected = false;
            }
            cellViewModel.IsSelected = true;
            // This rebuilds the grid around the new date. An active padding day from a
            // neighbouring month therefore switches the view to that month.
            SelectedDate = cellViewModel.DateTime;
            // Runs after SelectedDate is updated, so the command sees the new selection when it
            // reads the bound property.
            DateSelectCommand?.Execute(cellViewModel.DateTime);
        }
    }
}
