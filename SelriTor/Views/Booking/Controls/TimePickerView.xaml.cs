/*
 * A Xamarin.Forms control for picking a time in two taps: an hour from a grid of hours, then a
 * minute from the minutes that hour allows. HoursMinutesDict decides what can be tapped. Its keys
 * are the selectable hours, and each value lists that hour's allowed minutes. Taps go through
 * OnCellTappedCommand to OnCellTappedExecute, which flips the shared _isHourSelecting flag and
 * calls PopulateItemsCollection to rebuild the grid and resize its StackLayout. When a time is
 * complete, TimeSelectCommand receives it as a TimeSpan and the shown selection resets to 00:00.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmHelpers;
using SelriTor.Utility;
using SelriTor.ViewModels.Booking.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Booking.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimePickerView : ContentView
    {
        /// <summary>
        /// True while the grid shows hours, false while it shows the minutes of SelectedHour;
        /// OnCellTappedExecute and PopulateItemsCollection both read and change it.
        /// </summary>
        private bool _isHourSelecting;

        private string _selectedHourText;

        private string _selectedMinuteText;

        private int _selectedHour;

        private int _selectedMinute;

        private ObservableRangeCollection<TimePickerCellViewModel> _itemsCollection;

        public static readonly BindableProperty TimeSelectCommandProperty = BindableProperty.Create(nameof(TimeSelectCommand),
            typeof(ICommand), typeof(TimePickerView));

        /// <summary>
        /// An hour whose minute list is empty is picked by the hour tap alone, with no minute step.
        /// </summary>
        public static readonly BindableProperty HoursMinutesDictProperty = BindableProperty.Create(nameof(HoursMinutesDict),
            typeof(Dictionary<int, List<int>>), typeof(TimePickerView), propertyChanged: HoursMinutesDictPropertyChanged);

        public static readonly BindableProperty ActiveCellBackgroundColorProperty = BindableProperty.Create(nameof(ActiveCellBackgroundColor),
            typeof(Color), typeof(TimePickerView), Color.Blue);

        public static readonly BindableProperty DefaultCellBackgroundColorProperty = BindableProperty.Create(nameof(DefaultCellBackgroundColor),
            typeof(Color), typeof(TimePickerView), Color.Transparent);

        public static readonly BindableProperty CellTextColorProperty = BindableProperty.Create(nameof(CellTextColor),
            typeof(Color), typeof(TimePickerView), Color.Black);

        public static readonly BindableProperty DisableCellTextColorProperty = BindableProperty.Create(nameof(DisableCellTextColor),
            typeof(Color), typeof(TimePickerView), Color.Gray);

        public static readonly BindableProperty HeaderColorProperty = BindableProperty.Create(nameof(HeaderColor),
            typeof(Color), typeof(TimePickerView), Color.Transparent);

        /// <summary>
        /// Passed to DateTimeHelper.GetAllMinuteInHour to build the minute grid.
        /// </summary>
        public static readonly BindableProperty MinutesStepProperty = BindableProperty.Create(nameof(MinutesStep),
            typeof(int), typeof(TimePickerView), 1, propertyChanged: MinutesStepPropertyChanged);

        public TimePickerView()
        {
            InitializeComponent();
            // Starts in hour mode, so the first rebuild shows hours.
            _isHourSelecting = true;
            OnCellTappedCommand = new Command<TimePickerCellViewModel>(OnCellTappedExecute);
            ItemsCollection = new ObservableRangeCollection<TimePickerCellViewModel>();
            SelectedHourText = "00";
            SelectedMinuteText = "00";
        }

        public ICommand TimeSelectCommand
        {
            get => (ICommand)GetValue(TimeSelectCommandProperty);
            set => SetValue(TimeSelectCommandProperty, value);
        }

        public Dictionary<int, List<int>> HoursMinutesDict
        {
            get => (Dictionary<int, List<int>>)GetValue(HoursMinutesDictProperty);
            set
            {
                SetValue(HoursMinutesDictProperty, value);
                // Any assignment through this setter rebuilds the grid for the current mode.
                PopulateItemsCollection();
            }
        }

        public Color ActiveCellBackgroundColor
        {
            get => (Color)GetValue(ActiveCellBackgroundColorProperty);
            set => SetValue(ActiveCellBackgroundColorProperty, value);
        }

        public Color DefaultCellBackgroundColor
        {
            get => (Color)GetValue(DefaultCellBackgroundColorProperty);
            set => SetValue(DefaultCellBackgroundColorProperty, value);
        }

        public Color CellTextColor
        {
            get => (Color)GetValue(CellTextColorProperty);
            set => SetValue(CellTextColorProperty, value);
        }

        public Color DisableCellTextColor
        {
            get => (Color)GetValue(DisableCellTextColorProperty);
            set => SetValue(DisableCellTextColorProperty, value);
        }

        public Color HeaderColor
        {
            get => (Color)GetValue(HeaderColorProperty);
            set => SetValue(HeaderColorProperty, value);
        }

        public int MinutesStep
        {
            get => (int)GetValue(MinutesStepProperty);
            set => SetValue(MinutesStepProperty, value);
        }

        public int SelectedHour
        {
            get => _selectedHour;
            set
            {
                _selectedHour = value;
                // Pads to two digits for display, e.g. 7 becomes "07" and 12 stays "12".
                SelectedHourText = value < 10 ? $"0{value}" : value.ToString();
            }
        }

        public int SelectedMinute
        {
            get => _selectedMinute;
            set
            {
                _selectedMinute = value;
                SelectedMinuteText = value < 10 ? $"0{value}" : value.ToString();
            }
        }

        public Command<TimePickerCellViewModel> OnCellTappedCommand { get; }

        public ObservableRangeCollection<TimePickerCellViewModel> ItemsCollection
        {
            get => _itemsCollection;
            private set
            {
                _itemsCollection = value;
                // These are plain fields rather than bindable properties, so XAML bindings only
                // see changes through this notification.
                OnPropertyChanged(nameof(ItemsCollection));
            }
        }

        public string SelectedHourText
        {
            get => _selectedHourText;
            private set
            {
                _selectedHourText = value;
                OnPropertyChanged(nameof(SelectedHourText));
            }
        }
        public string SelectedMinuteText
        {
            get => _selectedMinuteText;
            private set
            {
                _selectedMinuteText = value;
                OnPropertyChanged(nameof(SelectedMinuteText));
            }
        }

        private static void HoursMinutesDictPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (newvalue == null)
                return;
            var instance = (TimePickerView)bindable;
            // Bindings set the value with SetValue directly and skip the CLR setter, so this
            // reassignment routes through it to rebuild the grid; setting the same dictionary
            // again does not raise this callback a second time.
            instance.HoursMinutesDict = (Dictionary<int, List<int>>)newvalue;
        }

        private static void MinutesStepPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (newvalue == null)
                return;
            var instance = (TimePickerView)bindable;
            instance.MinutesStep = (int)newvalue;
        }

        private void OnCellTappedExecute(TimePickerCellViewModel cellViewModel)
        {
            // Inactive cells are hours missing from the dictionary or minutes missing from the
            // hour's list, so they ignore taps.
            if (cellViewModel.IsInactive)
                return;
            // Only the tapped cell stays highlighted.
            foreach (var item in ItemsCollection)
                item.IsSelected = false;
            cellViewModel.IsSelected = true;
            if (_isHourSelecting)
            {
                SelectedHour = cellViewModel.Value;
                // The hour is a key here, because cells for absent hours are inactive and returned
                // above; a non-empty minute list switches the grid to minutes.
                if (HoursMinutesDict[SelectedHour].Count >= 1)
                {
                    _isHourSelecting = false;
                    PopulateItemsCollection();
                    return;
                }

                // With no minutes listed, the hour alone completes the time, e.g. tapping 9 sends
                // 09:00:00; the hour grid is left as it is.
                _isHourSelecting = true;
                TimeSelectCommand?.Execute(new TimeSpan(SelectedHour, 0, 0));
                SelectedHour = 0;
                SelectedMinute = 0;
                return;
            }
            // Minute tap completes the time, e.g. hour 14 then minute 30 sends 14:30:00. The hour
            // grid is rebuilt before the command runs, and the display then resets to "00".
            SelectedMinute = cellViewModel.Value;
            _isHourSelecting = true;
            PopulateItemsCollection();
            TimeSelectCommand?.Execute(new TimeSpan(SelectedHour, SelectedMinute, 0));
            SelectedHour = 0;
            SelectedMinute = 0;
        }

        private void PopulateItemsCollection()
        {
            // If the dictionary is replaced while minutes are shown and SelectedHour is no longer
            // a key, fall back to the hour grid so the indexer below cannot miss.
            if (!_isHourSelecting && !HoursMinutesDict.ContainsKey(SelectedHour))
            {
                _isHourSelecting = true;
                SelectedHour = 0;
            }
            if (_isHourSelecting)
            {
                var allHours = DateTimeHelper.GetAllHoursInDay().ToList();
                // Height is 60 plus 50 per row, where 1 + (count - 1) / Span rounds up by integer
                // division: 24 items with Span 6 give 1 + 23 / 6 = 4 rows, so 260. An empty list
                // gives 1 + (-1) / Span = 1 row.
                StackLayout.HeightRequest = 60 + 50 * (1 + ((allHours.Count - 1) / ((GridItemsLayout)CollectionView.ItemsLayout).Span));
                // Every hour starts unselected, and it is inactive when it is not a key.
                ItemsCollection = new ObservableRangeCollection<TimePickerCellViewModel>(
                    DateTimeHelper.GetAllHoursInDay().Select(item => new TimePickerCellViewModel(item, false, !HoursMinutesDict.ContainsKey(item))));
                // Lays the control out again so the new height and items are applied.
                ForceLayout();
                return;
            }
            // SelectedHour is a key here because of the fallback at the top.
            var allMinutes = DateTimeHelper.GetAllMinuteInHour(MinutesStep).ToList();
            StackLayout.HeightRequest = 60 + 50 * (1 + ((allMinutes.Count - 1) / ((GridItemsLayout)CollectionView.ItemsLayout).Span));
            ItemsCollection = new ObservableRangeCollection<TimePickerCellViewModel>(
                allMinutes.Select(item => new TimePickerCellViewModel(item, false, !HoursMinutesDict[SelectedHour].Contains(item))));
            ForceLayout();
        }
    }
}
