/*
 * Drives a step-by-step parking booking for one zone and agreement. The user picks a start date
 * and time, then an end date and time, then enters personal details, and the booking is reserved
 * and passed on to card selection. CurrentStage holds the current step. ProcessToNextStage
 * advances one step, and ProcessToStage jumps to any step, filling in the calendar limits, blocked
 * days and hour-to-minute choices that the view binds to. All slot arithmetic uses the agreement's
 * granularity in minutes and the server's list of full times, each rounded down to that step. The
 * Init step must run first because it loads those full times, which every later step reads; the
 * constructor starts it and the error popup's close command reruns it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmHelpers.Commands;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Booking;
using SelriTor.APIServices;
using SelriTor.Models.Booking;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels.Booking.Controls;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels.Booking
{
    public class BookingDetailPageViewModel : BaseViewModel
    {
	    private readonly Zone _zone;
	    private readonly Agreement _agreement;
	    private string _nameTitle;
	    private string _agreementTitle;
		private string _fromDateText;
		private DateTime? _fromDate;
        private string _fromTimeText;
        private TimeSpan _fromTime;
        private string _tillDateText;
		private DateTime? _tillDate;
        private string _tillTimeText;
        private TimeSpan _tillTime;
        private string _priceText;
        private decimal _price;
        private string _parkingFeeText;
        private decimal _parkingFee;
        private string _transactionFeeText;
        private decimal _transactionFee;
        private string _questionText;
		private bool _isDateSelection;
		private bool _isTimeSelection;
		private bool _isPersonalInfoEntering;
        private BookingStage _currentStage;
		private DateTime _calendarMinDate;
		private DateTime _calendarMaxDate;
		private List<DateTime> _bannedDates;

		/// <summary>
		/// Full times from SelriTorService for this zone and agreement, loaded in the Init step;
		/// every slot calculation rounds each entry down to the granularity step before comparing.
		/// </summary>
		private List<DateTime> _bannedDateTimes;
        /// <summary>
        /// Maps each hour of the day to the minutes offered in the time picker; ProcessToStage
        /// rebuilds it separately for the start time and for the end time.
        /// </summary>
        private Dictionary<int, List<int>> _hoursMinutesDict;
        private PersonalInfoViewModel _personalInfoVm;
        private ICommand _closeErrorPopupCmd;
        /// <summary>
        /// Slot length in minutes from GetGranularityInMinutes, set once in the Init step for the
        /// view.
        /// </summary>
        private int _granularityInMinutes;

        #region Properties

        /// <summary>
        /// CurrentStage must be Init before ProcessToNextStage runs so that it takes the loading
        /// branch. The call is fire-and-forget because a constructor cannot await, so both dates
        /// show DateTime.Now until loading reaches the start-date step.
        /// </summary>
        public BookingDetailPageViewModel(BookingDetailsNavigationParameters parameters, INavigation navigation) : base(navigation)
        {
            _zone = parameters.Zone;
            _agreement = parameters.Agreement;
            NameTitle = parameters.Zone.Name;
            AgreementTitle = parameters.Agreement.Description;
            CurrentStage = BookingStage.Init;
			FromDate = DateTime.Now;
			TillDate = DateTime.Now;
            IsErrorPopupView = false;
            FromFrameTappedCommand = new AsyncCommand(FromFrameTappedAsync);
            TillFrameTappedCommand = new AsyncCommand(TillFrameTappedAsync);
            NavigateBackCommand = new AsyncCommand(NavigateBackAsync);
            DateSelectCommand = new AsyncCommand<DateTime>(DateSelectExecute);
            TimeSelectedCommand = new Xamarin.Forms.Command<TimeSpan>(TimeSelectedExecute);
            CloseErrorPopupCmd = new AsyncCommand(CloseErrorPopupExecute);
            ProcessToNextStage().SafeFireAndForget();
        }

		public string AgreementTitle 
        {
	        get => _agreementTitle;
	        set
	        {
		        _agreementTitle = value;
		        OnPropertyChanged(nameof(AgreementTitle));
	        }
        }

		public string NameTitle 
        {
	        get => _nameTitle;
	        set
	        {
		        _nameTitle = value;
		        OnPropertyChanged(nameof(NameTitle));
	        }
        }

		public DateTime? FromDate 
        {
	        get => _fromDate;
	        set
	        {
		        _fromDate = value;
		        OnPropertyChanged(nameof(FromDate));
                // A null date clears the text instead of throwing; the format gives the day and
                // the month name in the app's chosen culture.
                FromDateText = value?.ToString("dd. MMMM", LocalizationResourceManager.Instance.CurrentCulture) ?? string.Empty;
            }
        }

		public TimeSpan FromTime 
        {
	        get => _fromTime;
	        set
	        {
		        _fromTime = value;
		        OnPropertyChanged(nameof(FromTime));
                // The hh\:mm format on a TimeSpan gives two-digit hours and minutes, so 9.5 hours
                // shows as 09:30.
                FromTimeText = value.ToString(@"hh\:mm", LocalizationResourceManager.Instance.CurrentCulture);
            }
        }

		public string FromDateText 
        {
	        get => _fromDateText;
	        set
	        {
		        _fromDateText = value;
		        OnPropertyChanged(nameof(FromDateText));
	        }
        }

		public string FromTimeText 
        {
	        get => _fromTimeText;
	        set
	        {
		        _fromTimeText = value;
		        OnPropertyChanged(nameof(FromTimeText));
	        }
        }

		public DateTime? TillDate 
        {
	        get => _tillDate;
	        set
	        {
		        _tillDate = value;
		        OnPropertyChanged(nameof(TillDate));
                TillDateText = value?.ToString("dd. MMMM", LocalizationResourceManager.Instance.CurrentCulture) ?? string.Empty;
			}
        }

		public TimeSpan TillTime 
        {
	        get => _tillTime;
	        set
	        {
		        _tillTime = value;
		        OnPropertyChanged(nameof(TillDate));
                TillTimeText = value.ToString(@"hh\:mm", LocalizationResourceManager.Instance.CurrentCulture);
            }
        }

		public BookingStage CurrentStage 
        {
	        get => _currentStage;
	        set
	        {
		        _currentStage = value;
		        OnPropertyChanged(nameof(CurrentStage));
	        }
        }

		public string TillDateText 
        {
	        get => _tillDateText;
	        set
	        {
		        _tillDateText = value;
		        OnPropertyChanged(nameof(TillDateText));
	        }
        }

		public string TillTimeText 
        {
	        get => _tillTimeText;
	        set
	        {
		        _tillTimeText = value;
		        OnPropertyChanged(nameof(TillTimeText));
	        }
        }

		public string PriceText 
        {
	        get => _priceText;
	        set
	        {
		        _priceText = value;
		        OnPropertyChanged(nameof(PriceText));
	        }
        }

		public decimal Price 
        {
	        get => _price;
	        set
	        {
		        _price = value;
		        OnPropertyChanged(nameof(Price));
                // Setting Price also rewrites PriceText, so the number and its label stay in step;
                // N2 gives two decimals, so 125.5 shows as 125.50.
                PriceText = _price.ToString("N2") + " kr " + SelriTorResource.BookParkingIncudingVAT;
	        }
        }

		public string ParkingFeeText 
        {
	        get => _parkingFeeText;
	        set
	        {
		        _parkingFeeText = value;
		        OnPropertyChanged(nameof(ParkingFeeText));
	        }
        }

		public decimal ParkingFee 
        {
	        get => _parkingFee;
	        set
	        {
		        _parkingFee = value;
		        OnPropertyChanged(nameof(ParkingFee));
		        ParkingFeeText = _parkingFee.ToString("N2") + " kr " + SelriTorResource.BookParkingIncudingVAT;
	        }
        }

		public string TransactionFeeText 
        {
	        get => _transactionFeeText;
	        set
	        {
		        _transactionFeeText = value;
		        OnPropertyChanged(nameof(TransactionFeeText));
	        }
        }

		public decimal TransactionFee 
        {
	        get => _transactionFee;
	        set
	        {
		        _transactionFee = value;
		        OnPropertyChanged(nameof(TransactionFee));
		        TransactionFeeText = _transactionFee.ToString("N2") + " kr " + SelriTorResource.BookParkingIncudingVAT;
	        }
        }

		public string QuestionText 
        {
	        get => _questionText;
	        set
	        {
		        _questionText = value;
		        OnPropertyChanged(nameof(QuestionText));
	        }
        }

		public Dictionary<int, List<int>> HoursMinutesDict
		{
			get => _hoursMinutesDict;
			set
			{
				_hoursMinutesDict = value;
				OnPropertyChanged(nameof(HoursMinutesDict));
			}
		}

		public DateTime CalendarMinDate 
        {
	        get => _calendarMinDate;
	        set
	        {
		        _calendarMinDate = value;
		        OnPropertyChanged(nameof(CalendarMinDate));
	        }
        }

		public DateTime CalendarMaxDate 
        {
	        get => _calendarMaxDate;
	        set
	        {
		        _calendarMaxDate = value;
		        OnPropertyChanged(nameof(CalendarMaxDate));
	        }
        }

		public List<DateTime> BannedDates 
        {
	        get => _bannedDates;
	        set
	        {
		        _bannedDates = value;
		        OnPropertyChanged(nameof(BannedDates));
	        }
        }

		public PersonalInfoViewModel PersonalInfoVm 
        {
	        get => _personalInfoVm;
	        set
	        {
		        _personalInfoVm = value;
		        OnPropertyChanged(nameof(PersonalInfoVm));
	        }
        }

		public int GranularityInMinutes 
        {
	        get => _granularityInMinutes;
	        set
	        {
		        _granularityInMinutes = value;
		        OnPropertyChanged(nameof(GranularityInMinutes));
	        }
        }

        #endregion Properties

        #region Commands
        public ICommand FromFrameTappedCommand { get; }
		public ICommand TillFrameTappedCommand { get; }
		public ICommand NavigateBackCommand { get; }
		public ICommand DateSelectCommand { get; }
		public ICommand TimeSelectedCommand { get; }
		public ICommand CloseErrorPopupCmd
		{
            get => _closeErrorPopupCmd;
            set
            {
	            _closeErrorPopupCmd = value;
	            OnPropertyChanged(nameof(CloseErrorPopupCmd));
            }
        }
        #endregion Commands

        #region Execute methods

        private async Task NavigateBackAsync()
        {
            await this.Navigation.PopModalAsync();
        }

        async Task TillFrameTappedAsync()
        {
	        // Ignored while a step is loading, and also unless the current stage compares greater
	        // than TillDateSelecting, so the end date can only be reopened after that step has
	        // been passed.
	        if (this.IsBusy || CurrentStage <= BookingStage.TillDateSelecting) return;
			// One-day agreements never let the user reopen the end date.
			if (_agreement.Granularity == Granularity.OneDay) return;
			await ProcessToStage(BookingStage.TillDateSelecting);
        }

		private async Task FromFrameTappedAsync()
		{
			// Ignored while a step is loading or before the start-date step has been passed.
			if (this.IsBusy || CurrentStage <= BookingStage.FromDateSelecting) return;
			await ProcessToStage(BookingStage.FromDateSelecting);
		}

		/// <summary>
		/// Calendar taps count only in the two date stages; a tap in any other stage is dropped.
		/// </summary>
		private async Task DateSelectExecute(DateTime dateTime)
		{
			switch (CurrentStage)
			{
				case BookingStage.FromDateSelecting:
					FromDate = dateTime;
					await ProcessToNextStage();
					break;
				case BookingStage.TillDateSelecting:
					TillDate = dateTime;
					await ProcessToNextStage();
					break;
			}
		}

		/// <summary>
		/// The time picker follows the same rule. The advance runs fire-and-forget because this
		/// command is synchronous.
		/// </summary>
		private void TimeSelectedExecute(TimeSpan time)
		{
			switch (CurrentStage)
			{
				case BookingStage.FromTimeSelecting:
					FromTime = time;
					ProcessToNextStage().SafeFireAndForget();
					break;
				case BookingStage.TillTimeSelecting:
					TillTime = time;
					ProcessToNextStage().SafeFireAndForget();
					break;
			}
		}
		#endregion Execute methods

		#region Methods

		/// <summary>
		/// Advances one step from CurrentStage. IsBusy is raised here and lowered at the end of
		/// ProcessToStage; the BookingInfoFilling case makes no call.
		/// </summary>
		private async Task ProcessToNextStage()
        {
            IsBusy = true;

            switch (CurrentStage)
            {
                case BookingStage.Init:
                    // Init builds the personal-info view model and loads the full times that every
                    // later step reads. It then resets the shown texts before opening the
                    // start-date step.
                    InitPersonalInfoViewModel();
                    _bannedDateTimes = await SelriTorService.Booking.GetFullTimes(_zone.Id, _agreement.Id);
                    GranularityInMinutes = GetGranularityInMinutes();
                    TillTimeText = string.Empty;
                    FromTimeText = string.Empty;
                    ParkingFeeText = "0 kr";
                    TransactionFeeText = "0 kr";
                    PriceText = "0 kr";
                    await ProcessToStage(BookingStage.FromDateSelecting);
                    break;
                case BookingStage.FromDateSelecting:
		            await ProcessToStage(BookingStage.FromTimeSelecting);
                    break;
	            case BookingStage.FromTimeSelecting:
		            await ProcessToStage(BookingStage.TillDateSelecting);
                    break;
	            case BookingStage.TillDateSelecting:
					await ProcessToStage(BookingStage.TillTimeSelecting);
                    break;
                case BookingStage.TillTimeSelecting:
					await ProcessToStage(BookingStage.BookingInfoFilling);
                    break;
                case BookingStage.BookingInfoFilling:
		            break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Prepares the view for the given stage, then sets CurrentStage. Some stages set up
        /// nothing and forward by calling this method again, so one call can land several stages
        /// further on. IsBusy is cleared when the outer call ends.
        /// </summary>
        private async Task ProcessToStage(BookingStage stage)
        {
            IsBusy = true;
            switch (stage)
			{
                case BookingStage.Init:
                    CurrentStage = stage;
                    break;
				case BookingStage.FromDateSelecting:
					FromDate = GetFirstAvailableDate();
					// TillDate starts out equal to the start date so the end calendar opens there.
					TillDate = FromDate;
					QuestionText = SelriTorResource.BookParkingFromQuestion;
					FromTimeText = string.Empty;
					TillTimeText = string.Empty;
					CalendarMinDate = FromDate ?? DateTime.Now;
					// The upper limit counts from today's midnight, not from now: with
					// CanBookHoursInFuture set to 72 and today being the 10th, the last date is
					// the 13th.
					CalendarMaxDate = DateTime.Now.Date.AddHours((double)_agreement.CanBookHoursInFuture);
					BannedDates = GetBannedDates(CalendarMaxDate);
					CurrentStage = stage;
					break;
				case BookingStage.FromTimeSelecting:
					// One-day agreements have no time picker, so the start is midnight. If the
					// maximum length is more than 0 and at most 24 hours, the end is fixed to
					// 23:59 on the same day and the flow goes straight to personal info.
					if(_agreement.Granularity == Granularity.OneDay)
					{
						FromTime = new TimeSpan(0, 0, 0, 0);
						if (_agreement.MaxLengthInHours <= 24 && _agreement.MaxLengthInHours > 0)
						{
							TillDate = FromDate;
							TillTime = new TimeSpan(0, 23, 59, 0);
							await ProcessToStage(BookingStage.BookingInfoFilling);
						}
						else
						{
							await ProcessToStage(BookingStage.TillDateSelecting);
						}
					}
					else
					{
						// For today the picker starts from the current time; for a later day it
						// starts from that day's midnight.
						var fromDate = FromDate!.Value.Date > DateTime.Now ? FromDate.Value.Date : DateTime.Now;
						HoursMinutesDict = GetFromHoursMinutes(fromDate, DateTime.Now.AddHours((double)_agreement.CanBookHoursInFuture));
						TillDate = FromDate;
						CurrentStage = stage;
					}
					break;
				case BookingStage.TillDateSelecting:
					QuestionText = SelriTorResource.BookParkingTillQuestion;
					// The end calendar's bounds come from the full start moment. GetTillMinDate
					// moves to the next day when one slot would pass midnight, and GetTillMaxDate
					// stops at the first full slot or at the allowed maximum.
					CalendarMinDate = GetTillMinDate(FromDate!.Value + FromTime);
					CalendarMaxDate = GetTillMaxDate(FromDate!.Value + FromTime,
						GetMaxAllowedDate(FromDate!.Value.Date + FromTime));
					TillTimeText = string.Empty;
					// With only one possible end day there is nothing to choose, so the end-time
					// step opens directly.
					if (CalendarMinDate == CalendarMaxDate)
					{
						await ProcessToStage(BookingStage.TillTimeSelecting);
						TillDate = CalendarMinDate;
					}
					else
						CurrentStage = stage;
					break;
				case BookingStage.TillTimeSelecting:
					if(_agreement.Granularity == Granularity.OneDay)
					{
						TillTime = new TimeSpan(0, 23, 59, 0);
						await ProcessToStage(BookingStage.BookingInfoFilling);
					}
					else
					{
						// The end-time list starts at the later of the start moment and the chosen
						// end day's midnight, so on the start day only times after the start
						// appear.
						var fromDate = (FromDate!.Value.Date + FromTime > TillDate!.Value) ? FromDate!.Value.Date + FromTime : TillDate!.Value.Date;
						HoursMinutesDict = GetTillHoursMinutes(fromDate, GetMaxAllowedDate(FromDate.Value.Date + FromTime));
						CurrentStage = stage;
					}
					break;
				case BookingStage.BookingInfoFilling:
					await BookingInfoSetup();
					CurrentStage = stage;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(stage), stage, null);
			}

			IsBusy = false;
		}

        #region Time-related methods
		/// <summary>
		/// Builds the end-time choices from one step after fromDate up to the earlier of maxDate
		/// (rounded down) and the end of fromDate's day. item is the first full time, in list
		/// order, after fromDate; when there is none it is default(DateTime), which no slot equals.
		/// Example, step 60, start 10:00, full time 13:20: item is 13:00 and the result is 11:[0],
		/// 12:[0], 13:[0].
		/// </summary>
		private Dictionary<int, List<int>> GetTillHoursMinutes(DateTime fromDate, DateTime maxDate)
        {
            var step = GetGranularityInMinutes();
            var item = _bannedDateTimes.Select(item => item.RoundDownToMinutes(step))
                .FirstOrDefault(item => item > fromDate);
            var result = new Dictionary<int, List<int>>();
            // Adding one step before rounding up enforces a minimum length of one slot: 10:07 with
            // step 5 becomes 10:12, then 10:15.
            fromDate = fromDate.AddMinutes(step);
            fromDate = fromDate.RoundUpToMinutes(step);
            var lastSecondOfDay = fromDate.Date.AddDays(1).AddSeconds(-1);
            maxDate = maxDate.RoundDownToMinutes(step);
            var maxTime = lastSecondOfDay > maxDate ? maxDate : lastSecondOfDay;
            foreach (var time in DateTimeHelper.TimesBetween(fromDate, maxTime, step))
            {
	            // If the full slot falls in an hour already listed, the scan stops before adding
	            // it. If it opens a new hour, that hour is added with its minute and then the scan
	            // stops.
	            if (result.ContainsKey(time.Hour))
	            {
		            if (time == item)
			            return result;
                    result[time.Hour].Add(time.Minute);
	            }
                else
                {
                    result.Add(time.Hour, new List<int> { time.Minute });
	                if (time == item)
		                return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the start-time choices on fromDate's day, up to one step before the earlier of
        /// maxDateTime and the next midnight. index walks itemList, the full slots of that day, and
        /// moves on only when a slot equals its next entry. A free slot right before a full one is
        /// skipped when the slot before it was offered (chosenFlag). Example, step 60, range 08:00
        /// to 12:00, full at 10:00: 08:00 is offered, 09:00 is skipped, 10:00 is full and 11:00 is
        /// offered.
        /// </summary>
        private Dictionary<int, List<int>> GetFromHoursMinutes(DateTime fromDate, DateTime maxDateTime)
        {
            var step = GetGranularityInMinutes();
            var itemList = _bannedDateTimes.Select(item => item.RoundDownToMinutes(step))
                .Where(item => item >= fromDate && item.Date == fromDate.Date).ToList();
            var result = new Dictionary<int, List<int>>();
            var lastSecondOfDay = fromDate.Date.AddDays(1);
            var maxTime = maxDateTime > lastSecondOfDay ? lastSecondOfDay : maxDateTime;
            fromDate = fromDate.RoundUpToMinutes(step);
            maxTime = maxTime.RoundDownToMinutes(step);
            int index = 0;
            bool chosenFlag = false;
            // The last slot is one step before maxTime, so every offered start leaves room for at
            // least one slot.
            foreach (var time in DateTimeHelper.TimesBetween(fromDate, maxTime.AddMinutes(-step), step))
            {
                if (index < itemList.Count && chosenFlag && time.AddMinutes(step) == itemList[index])
					continue;
                if (index < itemList.Count && time == itemList[index])
                {
                    chosenFlag = false;
                    index++;
                }
				else
                {
					chosenFlag = true;
	                if (result.ContainsKey(time.Hour))
                    {
                        result[time.Hour].Add(time.Minute);
                    }
                    else
                    {
                        result.Add(time.Hour, new List<int> { time.Minute });
                    }
                }
            }
	        return result;
        }

        /// <summary>
        /// Hours offered before full times are removed: every hour for steps shorter than a day,
        /// none for OneDay; other values give null.
        /// </summary>
        private List<int> GetHoursList()
        {
            switch (_agreement.Granularity)
            {
                case Granularity.None:
                    return DateTimeHelper.GetAllHoursInDay().ToList();
                case Granularity.FiveMinutes:
                    return DateTimeHelper.GetAllHoursInDay().ToList();
                case Granularity.OneHour:
                    return DateTimeHelper.GetAllHoursInDay().ToList();
                case Granularity.OneDay:
                    return new List<int>();
                default:
                    return null;
            }
        }

        /// <summary>
        /// An empty list marks hour-level or day-level steps, which GetFirstAvailableDate handles
        /// by whole hours.
        /// </summary>
        private List<int> GetMinutesList()
        {
            switch (_agreement.Granularity)
            {
                case Granularity.None:
                    return DateTimeHelper.GetAllMinuteInHour(5).ToList();
                case Granularity.FiveMinutes:
                    return DateTimeHelper.GetAllMinuteInHour(5).ToList();
                case Granularity.OneHour:
                    return new List<int>();
                case Granularity.OneDay:
                    return new List<int>();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Slot length used by all the time arithmetic here. Granularity.None is treated like five
        /// minutes, and unknown values give 0.
        /// </summary>
        private int GetGranularityInMinutes()
        {
            switch (_agreement.Granularity)
            {
                case Granularity.None:
                    return 5;
                case Granularity.FiveMinutes:
                    return 5;
                case Granularity.OneHour:
                    return 60;
                case Granularity.OneDay:
                    return 1440;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Finds the first moment with a free slot, checking today from now and each later day from
        /// its midnight, until CanBookHoursInFuture hours from now. Example, OneHour, now 22:10,
        /// full times at 22:00 and 23:00 today: no hour of 22 or later remains, so tomorrow 00:00
        /// is tried and returned if any hour is free. With OneDay the hour list is empty, so the
        /// loop finds nothing and DateTime.Now is returned.
        /// </summary>
        private DateTime GetFirstAvailableDate()
        {
            var result = DateTime.Now;
            var canBookUntil = result.AddHours((double)_agreement.CanBookHoursInFuture);
            var granularityInMinutes = GetGranularityInMinutes();
            while (result < canBookUntil)
			{
                // On a later day result is exactly midnight, so this is true and no hours are
                // dropped for being in the past.
                var isDateEqualsNow = result.Date == result;
                var timeList = _bannedDateTimes.Select(item => item.RoundDownToMinutes(granularityInMinutes))
                    .Where(item => item.Date == result.Date);
                var hourMinutesTupleList = new Dictionary<int, List<int>>();
                // Each hour gets a fresh minutes list, because the removals below change each list
                // in place.
                foreach (int hour in GetHoursList())
                {
                    hourMinutesTupleList.Add(hour,GetMinutesList());
                }

                // Minute-level steps: drop the full minutes, then, for today, the minutes up to
                // now in the current hour, and keep only hours that still hold a minute.
                if (GetMinutesList().Count != 0)
                {
                    foreach (var time in timeList)
                    {
                        if (hourMinutesTupleList.TryGetValue(time.Hour, out var minutes))
                        {
                            minutes.Remove(time.Minute);
                        }
                    }

                    if (!isDateEqualsNow && hourMinutesTupleList.TryGetValue(result.Hour, out var currentHourMinutes))
                    {
                        currentHourMinutes.RemoveAll(minute => minute <= result.Minute);
                    }

                    hourMinutesTupleList = hourMinutesTupleList.Where(pair => pair.Value.Count != 0 && (isDateEqualsNow || pair.Key >= result.Hour)).ToDictionary(pair => pair.Key, pair => pair.Value);
                    if(hourMinutesTupleList.Count != 0) 
                        return result;
                    result = result.Date.AddDays(1);
                }
                else
                {
                    // Hour-level steps: an hour is free unless a full time falls in it, and for
                    // today only the current and later hours count.
                    foreach (var hour in timeList)
                    {
                        hourMinutesTupleList.Remove(hour.Hour);
                    }

                    if (!isDateEqualsNow)
                    {
                        if (hourMinutesTupleList.TryGetValue(result.Hour, out var minutes))
                        {
                            minutes.RemoveAll(minute => minute <= result.Minute);
                        }

                        hourMinutesTupleList = hourMinutesTupleList.Where(pair => pair.Key >= result.Hour).ToDictionary(pair => pair.Key, pair => pair.Value);
                    }

                    if (hourMinutesTupleList.Count != 0) 
                        return result;
                    result = result.Date.AddDays(1);
                }
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Returns the last day the end calendar allows. That is the date of the first full slot,
        /// in list order, at or after fromDate that lies on the step grid from fromDate to maxDate;
        /// otherwise it is maxDate's date.
        /// </summary>
        private DateTime GetTillMaxDate(DateTime fromDate, DateTime maxDate)
        {
            var granularityInMinutes = GetGranularityInMinutes();
            var bannedDateTimes = _bannedDateTimes.Select(item => item.RoundDownToMinutes(granularityInMinutes)).Where(item => item >= fromDate)
                .ToList();
            if (bannedDateTimes.Count == 0)
                return maxDate.Date;
            foreach (var time in DateTimeHelper.TimesBetween(fromDate, maxDate, granularityInMinutes))
            {
                if(time == bannedDateTimes[0])
                    return time.Date;
            }
            return maxDate.Date;
        }

        /// <summary>
        /// Example, step 60: a start of 23:30 plus 60 minutes passes midnight, so the earliest end
        /// day is the next day; a start of 14:00 keeps the same day.
        /// </summary>
        private DateTime GetTillMinDate(DateTime fromDate)
        {
            var granularityInMinutes = GetGranularityInMinutes();
            var tempTime = fromDate + TimeSpan.FromMinutes(granularityInMinutes);
            return tempTime < fromDate.Date.AddDays(1) ? fromDate.Date : fromDate.Date.AddDays(1);
        }

        /// <summary>
        /// Latest allowed end: the earlier of now plus CanBookHoursInFuture and fromDate plus
        /// MaxLengthInHours; a negative length means only the first limit applies. Example, now
        /// Monday 10:00, 48 hours ahead, start Tuesday 09:00, length 12: the result is Tuesday
        /// 21:00.
        /// </summary>
        private DateTime GetMaxAllowedDate(DateTime fromDate)
        {
            var allowedMax = DateTime.Now.AddHours((double)_agreement.CanBookHoursInFuture);
            if (_agreement.MaxLengthInHours < 0) return allowedMax;
            var fromDatePlusMax = fromDate.AddHours((double)(double)_agreement.MaxLengthInHours);
            return allowedMax > fromDatePlusMax ? fromDatePlusMax : allowedMax;
        }
        #endregion

        /// <summary>
        /// Requests the price, the default plate and, when the agreement enforces spaces, the free
        /// spaces concurrently. The fees are filled in only after all the requests have completed.
        /// </summary>
        private async Task BookingInfoSetup()
        {
            PersonalInfoVm.Start();
            var priceTask = SelriTorService.Booking.GetPrice(_zone.Id, _agreement.Id,
                FromDate!.Value + FromTime,
                TillDate!.Value + TillTime);
			var licensePlateTask = SelriTorService.Booking.GetDefaultLicensePlate();
			if (_agreement.EnforceParkingSpaces)
			{
				var parkingSpacesTask = SelriTorService.Booking.GetAvailableParkingSpaces(_zone.Id, _agreement.Id,
					FromDate!.Value + FromTime,
					TillDate!.Value + TillTime);
				await Task.WhenAll(priceTask, parkingSpacesTask, licensePlateTask);
				ParkingFee = priceTask.Result.Amount;
				TransactionFee = priceTask.Result.TransactionFee;
				// Price sums the two fee properties, so both must be set first; for example, 40.00
				// plus 2.50 gives 42.50.
				Price = TransactionFee + ParkingFee;
				// Replaces the zone's full space list, given at construction, with the spaces free
				// for the chosen period.
				PersonalInfoVm.ParkingSpaces = new ReadOnlyCollection<ParkingSpace>(parkingSpacesTask.Result);
				PersonalInfoVm.LicensePlateInput = licensePlateTask.Result ?? string.Empty;
			}
            else
			{
				await Task.WhenAll(priceTask, licensePlateTask);
				ParkingFee = priceTask.Result.Amount;
				TransactionFee = priceTask.Result.TransactionFee;
				Price = TransactionFee + ParkingFee;
				PersonalInfoVm.LicensePlateInput = licensePlateTask.Result ?? string.Empty;
			}
        }

        /// <summary>
        /// Prefills personal info from the stored user data; unreadable JSON falls back to an empty
        /// LoginResponse. The callbacks route submit, title changes and back navigation to this
        /// view model.
        /// </summary>
        private void InitPersonalInfoViewModel()
        {
            LoginResponse userData;
            try
            {
                userData = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
            }
            catch (JsonException)
            {
                userData = new LoginResponse();
            }

            PersonalInfoVm = new PersonalInfoViewModel(userData,
				new ReadOnlyCollection<ParkingSpace>(_agreement.ZoneParkingSpaces),
                new AsyncCommand<PersonalInfo>(OnPersonalInfoEntered),
                new Xamarin.Forms.Command<string>(OnTitleNeedChangeExecute),
                new AsyncCommand(GoBackFromPersonalInfoExecute));
        }
        
        private void OnTitleNeedChangeExecute(string newTitle)
        {
            QuestionText = newTitle;
        }

        /// <summary>
        /// Reserves the chosen period. On success the booking id and the shown Price go to card
        /// selection; otherwise the error popup is raised with a message.
        /// </summary>
        private async Task OnPersonalInfoEntered(PersonalInfo personalInfo)
        {
            var response = await SelriTorService.Booking.ReserveBooking(
                _zone.Id, _agreement.Id,
                FromDate!.Value + FromTime,
                TillDate!.Value + TillTime, personalInfo);
            if (response.Success)
            {
                await NavigateToCardSelection(new PayBookParkingInfo()
                {
                    Amount = Price, 
                    ParkingId = response.BookingId
                });
            }
            else
            {
                IsErrorPopupView = true;
                AlertMessage = SelriTorResource.BookParkingSomethinWentWrong;
            }
        }

        private async Task NavigateToCardSelection(PayBookParkingInfo info)
        {
            await Application.Current.MainPage.Navigation.PushModalAsync(new CardSelectionPage(info));
        }
        
        /// <summary>
        /// Closing the error restarts the whole flow: it goes back to Init, which reloads the full
        /// times and builds a new personal-info view model.
        /// </summary>
        private async Task CloseErrorPopupExecute()
        {
            IsErrorPopupView = false;
            CurrentStage = BookingStage.Init;
            await ProcessToNextStage();
        }

        /// <summary>
        /// Days the calendar blocks; no full times means no blocked days.
        /// </summary>
        private List<DateTime> GetBannedDates(DateTime maxDateTime)
        {
	        if (_bannedDateTimes == null || _bannedDateTimes.Count == 0)
		        return new List<DateTime>();

            return _agreement.Granularity != Granularity.OneDay ? GetBannedDateTimesPerHourMinutes(maxDateTime) : GetBannedDateTimesPerDay(maxDateTime);
        }

		/// <summary>
		/// A day is blocked only if every slot on the step grid from its midnight to 23:59 is full.
		/// This is checked for each day from today to maxDateTime's date; with step 60 it means all
		/// 24 hourly slots.
		/// </summary>
		private List<DateTime> GetBannedDateTimesPerHourMinutes(DateTime maxDateTime)
        {
	        var bannedDates = new List<DateTime>();
	        var bannedDateTimes = _bannedDateTimes.Select(item => item.RoundDownToMinutes(GetGranularityInMinutes()))
		        .ToList();
	        var iterator = DateTime.Now.Date;
	        while (iterator <= maxDateTime.Date)
	        {
		        if (DateTimeHelper.TimesBetween(iterator, iterator.AddDays(1).AddMinutes(-1), GetGranularityInMinutes())
			        .All(item => bannedDateTimes.Contains(item)))
	        		bannedDates.Add(iterator.Date);
		        iterator = iterator.AddDays(1);
	        }
	        return bannedDates;
		}

		/// <summary>
		/// Walks the days from today alongside _bannedDateTimes, which is expected in ascending
		/// order. index moves only on a match and skips further entries on the same date, and the
		/// walk ends once all entries are used.
		/// </summary>
		private List<DateTime> GetBannedDateTimesPerDay(DateTime maxDateTime)
		{
            var bannedDates = new List<DateTime>();
            var iterator = DateTime.Now.Date;
            int index = 0;
            while (iterator <= maxDateTime.Date)
            {
                if (iterator.Date == _bannedDateTimes[index].Date)
                {
                    bannedDates.Add(iterator.Date);
                    index++;
                    int tempText = index - 1;
                    for (; index < _bannedDateTimes.Count; index++)
                    {
                        if (_bannedDateTimes[tempText].Date != _bannedDateTimes[index].Date)
                            break;
                    }
                }
                if (index >= _bannedDateTimes.Count)
                    break;
                iterator = iterator.AddDays(1);
            }
            return bannedDates;
        }

        /// <summary>
        /// Back from personal info: one-day agreements return to the start date, which resets both
        /// dates; other agreements reopen the end date.
        /// </summary>
        private async Task GoBackFromPersonalInfoExecute()
        {
	        if (_agreement.Granularity == Granularity.OneDay)
	        {
		        await ProcessToStage(BookingStage.FromDateSelecting);
	        }
	        else
	        {
		        await ProcessToStage(BookingStage.TillDateSelecting);
	        }
        }

		#endregion Methods
	}
}
