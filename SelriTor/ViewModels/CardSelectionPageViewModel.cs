/*
 * Drives a payment page for four kinds of session: ordinary parking, booked parking, charging
 * reservation and paid guest parking. Each constructor records its flow in _stateName, stores that
 * session, and wires PayNowCommand, BackCommand and RemovePaymentPopupCmd to the matching
 * handlers. Saved cards are loaded into Cards with the default card preselected, plus two extra
 * entries for a new card and for PayNewVipps; tapping an entry through CheckCommand replaces
 * _savedCardModel, which every pay method reads. Saved cards are charged through the service, new
 * cards go through the platform IPayment dependency, and the app-switch flow stores the session in
 * CardSessionDetailsSingleton so CheckPaymentStatus can later confirm the order. Results surface
 * through AlertMessage, IsErrorPopupView, IsRemovePopup and PaymentSuccess, and the success
 * handlers replace the detail page and empty the modal stack.
 */
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Booking;
using SelriTor.APIServices.APIModels.Charging;
using SelriTor.Dependency;
using SelriTor.Models;
using SelriTor.Models.Booking;
using SelriTor.Resources;
using SelriTor.Singleton;
using SelriTor.Utility;
using SelriTor.Utility.Constants;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views;
using SelriTor.Views.Charging;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// Every constructor assigns itself to the static Instance and sets layout flags for its flow:
    /// burger and back buttons, two-button layout, title, transaction fee and market price. The
    /// view therefore chooses its layout from these values rather than from the session type.
    /// </summary>
    public class CardSelectionPageViewModel : BaseViewModel, IReturnPaymentHandler
    {
        #region Private Field

        /// <summary>
        /// Static, so it is shared by all instances. AddCard and PayNewCard store the transaction
        /// ID received on iOS here, and ReturnSuccessStatus and ReturnPaymentSuccessStatus fall
        /// back to it when they are called with an empty ID.
        /// </summary>
        private static string _transactionId;
        /// <summary>
        /// Store page for the payment app that PayNewVipps opens when launching the app URL throws;
        /// this one is used on every platform other than iOS.
        /// </summary>
        private readonly string playstore = "https://play.google.com/store/apps/details?id=no.dnb.vipps&hl=en_US";
        /// <summary>
        /// The iOS counterpart of the store page above, opened under the same condition.
        /// </summary>
        private readonly string appstore = "https://apps.apple.com/no/app/vipps/id979803611";

        /// <summary>
        /// Each constructor sets exactly one of these four session fields and leaves the other
        /// three null; _stateName tells which one is set, and PayNewCard and PayNewVipps take their
        /// IDs and amounts from that field.
        /// </summary>
        private ParkingSessionViewModel _parkingSessionData;
        private PayBookParkingInfo _payBookParkingInfo;
        private PaidGuestParkingSession _payGuestParkingInfo;
        private ChargingSessionModel _chargingSessionModel;
        /// <summary>
        /// The payment entry chosen on the page. It starts as an empty model, receives the default
        /// card's ID in FillUserSavedCard, and is replaced by the tapped entry in CheckCommand. Its
        /// CardID is either a numeric saved-card ID or one of the markers "newcard" and "newvipps".
        /// </summary>
        private SavedCardModel _savedCardModel;
        private ICommand _payNowCommand;
        private ICommand _backCommand;
        private ICommand _removePaymentPopupCmd;

        private Command _addCard;
        private Command _payNewCard;
        private Command _payNewVipps;
        private Command _checkCommand;
        private string _payNowText;
        /// <summary>
        /// Set by each constructor to Constants.Parking, BookedParking, Charging or
        /// PaidGuestParking. It decides the flags and amounts in payment requests and whether a
        /// confirmed payment starts charging or shows the success popup.
        /// </summary>
        private String _stateName;
        private bool _paymentSuccess;
        private bool _twoButtonLayout;
        private bool _newLayout;
        private bool _hasPrice;
        private bool _localIsBusy;
        private bool _isVisiblePayNow;
        private bool _isMarketPrice;
        private bool _isVisibleAddCard;
        private bool _isTransactionFeeVisible;
        private bool _hasTitle;
        private object _isBurgerVisible;
        private object _isBackVisible;
        private string _totalAmountString;
        private PlotModel _priceData;
        private string _totalTransactionFeeString;
        private string _totalAmountWithTransactionFeeString;
        private string _title;
        private string _titleIcon;
        /// <summary>
        /// Guard for CheckPaymentStatus so the confirmation request is sent once per instance;
        /// PayNewVipps clears it before leaving the app so that a later check can run again.
        /// </summary>
        private Boolean _checkedPaymentStatus;

        private ObservableCollection<SavedCardModel> _cards;

        #endregion Private Field

        #region HelperCommands

        private Command closeErrorPopupCmd;

        public Command CloseErrorPopupCmd
        {
            get
            {
                if (closeErrorPopupCmd == null)
                {
                    // Created on the first read and reused afterwards; the command only hides the
                    // error popup.
                    closeErrorPopupCmd = new Command(
                    execute: () =>
                    {
                        try
                        {
                            IsErrorPopupView = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return closeErrorPopupCmd;
            }
        }

        #endregion HelperCommands

        #region Public Property

        /// <summary>
        /// Overwritten by every constructor, so it refers to the most recently created page model
        /// of this type.
        /// </summary>
        public static CardSelectionPageViewModel Instance { get; private set; }

        public string PayNowText
        {
            get
            {
                return _payNowText;
            }
            set
            {
                _payNowText = value;
                OnPropertyChanged("PayNowText");
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public string TitleIcon
        {
            get
            {
                return _titleIcon;
            }
            set
            {
                _titleIcon = value;
                OnPropertyChanged("TitleIcon");
            }
        }

        public string TotalAmountString
        {
            get
            {
                return _totalAmountString;
            }
            set
            {
                _totalAmountString = value;
                OnPropertyChanged("TotalAmountString");
            }
        }

        public string TotalAmountWithTransactionFeeString
        {
            get
            {
                return _totalAmountWithTransactionFeeString;
            }
            set
            {
                _totalAmountWithTransactionFeeString = value;
                OnPropertyChanged("TotalAmountWithTransactionFeeString");
            }
        }

        public PlotModel PriceData
        {
            get
            {
                return _priceData;
            }
            set
            {
                _priceData = value;
                OnPropertyChanged("PriceData");
            }
        }

        public string TotalTransactionFeeString
        {
            get
            {
                return _totalTransactionFeeString;
            }
            set
            {
                _totalTransactionFeeString = value;
                OnPropertyChanged("TotalTransactionFeeString");
            }
        }

        public bool PaymentSuccess
        {
            get { return _paymentSuccess; }
            set { _paymentSuccess = value; OnPropertyChanged("PaymentSuccess"); }
        }

        public bool TwoButtonLayout
        {
            get { return _twoButtonLayout; }
            set { _twoButtonLayout = value; OnPropertyChanged("TwoButtonLayout"); }
        }

        public bool NewLayout
        {
            get { return _newLayout; }
            set { _newLayout = value; OnPropertyChanged("NewLayout"); }
        }

        public bool HasPrice
        {
            get { return _hasPrice; }
            set { _hasPrice = value; OnPropertyChanged("HasPrice"); }
        }

        public bool HasTitle
        {
            get { return _hasTitle; }
            set { _hasTitle = value; OnPropertyChanged("HasTitle"); }
        }
        public bool IsMarketPrice
        {
            get { return _isMarketPrice; }
            set { _isMarketPrice = value; OnPropertyChanged("IsMarketPrice"); }
        }

        public bool LocalIsBusy
        {
            get { return _localIsBusy; }
            set { _localIsBusy = value; OnPropertyChanged("LocalIsBusy"); }
        }

        public bool IsTransactionFeeVisible
        {
            get { return _isTransactionFeeVisible; }
            set { _isTransactionFeeVisible = value; OnPropertyChanged("IsTransactionFeeVisible"); }
        }

        public bool IsVisiblePayNow
        {
            get
            {
                return _isVisiblePayNow;
            }
            set
            {
                _isVisiblePayNow = value;
                OnPropertyChanged("IsVisiblePayNow");
            }
        }

        public bool IsVisibleAddCard
        {
            get
            {
                return _isVisibleAddCard;
            }
            set
            {
                _isVisibleAddCard = value;
                OnPropertyChanged("IsVisibleAddCard");
            }
        }

        /// <summary>
        /// FillUserSavedCard replaces the whole collection instead of editing it in place, so this
        /// change notification is what refreshes the bound list.
        /// </summary>
        public ObservableCollection<SavedCardModel> Cards
        {
            get
            {
                return _cards;
            }
            set
            {
                _cards = value;
                OnPropertyChanged(nameof(Cards));
            }
        }

        #endregion Public Property

        #region Construtor

        /// <summary>
        /// Ordinary parking flow. Unlike the other constructors it does not call the
        /// navigation-taking base constructor, and its back command pops App.MasterDetailPage's
        /// detail stack. The Pay now caption appends the raw Amount, with no N2 formatting and no
        /// currency text. The cards load on a thread-pool task started with Task.Run.
        /// </summary>
        public CardSelectionPageViewModel(ParkingSessionViewModel parkingSession)
        {
            _savedCardModel = new SavedCardModel();
            Instance = this;
            IsVisibleAddCard = false;
            _parkingSessionData = parkingSession;
            _chargingSessionModel = null;
            _stateName = Constants.Parking;
            _payBookParkingInfo = null;
            _payGuestParkingInfo = null;
            IsBurgerVisible = true;
            IsBackVisible = true;
            TwoButtonLayout = true;
            IsTransactionFeeVisible = false;
            NewLayout = false;
            HasTitle = false;
            IsMarketPrice = false;
            BackCommand = new AsyncCommand(GoPreviousPageAsync);
            // Dismissing the success popup opens the parking session history through
            // HandleParkingPaymentSuccessAsync.
            RemovePaymentPopupCmd = new AsyncCommand(HandleParkingPaymentSuccessAsync);
            PayNowCommand = new AsyncCommand(PayAmountForParkingAsync);
            Task.Run(() => FillUserSavedCard());
            AlertMessage = SelriTorResource.PaymentSucessFull;
            PayNowText = SelriTorResource.Paynow + "   " + parkingSession.Amount;
            Console.WriteLine("Launched from vipps" + App.IsAppLaunchedFromVipps);
            // PayNewVipps raises App.IsAppLaunchedFromVipps before switching apps, and a raised
            // flag makes this constructor show the busy state and confirm the pending order.
            // CheckPaymentStatus is async void and returns at its first await, so the flag is
            // cleared before the confirmation finishes and the next constructor does not repeat
            // the check.
            if (App.IsAppLaunchedFromVipps)
            {
                LocalIsBusy = true;
                CheckPaymentStatus();
                App.IsAppLaunchedFromVipps = false;
            }
        }

        /// <summary>
        /// Booked parking flow. It hides the burger button, uses the single-button layout, and its
        /// back command pops a modal page from this page model's navigation.
        /// </summary>
        public CardSelectionPageViewModel(INavigation navigation, PayBookParkingInfo payBookParkingInfo) : base(navigation)
        {
            _savedCardModel = new SavedCardModel();
            Instance = this;
            IsVisibleAddCard = false;
            _parkingSessionData = null;
            _payGuestParkingInfo = null;
            _payBookParkingInfo = payBookParkingInfo;
            _chargingSessionModel = null;
            _stateName = Constants.BookedParking;
            IsBurgerVisible = false;
            IsBackVisible = true;
            TwoButtonLayout = false;
            HasTitle = false;
            IsMarketPrice = false;
            IsTransactionFeeVisible = false;
            NewLayout = false;
            BackCommand = new AsyncCommand(GoBackAsync);
            RemovePaymentPopupCmd = new AsyncCommand(HandleBookingPaymentSuccessAsync);

            // A zero-amount booking needs no payment. The success popup appears at once with the
            // booking message, PayNowCommand stays unset and no cards are loaded, so closing the
            // popup leads straight to HandleBookingPaymentSuccessAsync.
            if (payBookParkingInfo.Amount == Decimal.Zero)
            {
                IsRemovePopup = true;
                PaymentSuccess = true;
                AlertMessage = SelriTorResource.BookParkingSucessful;
            }
            else
            {
                PayNowCommand = new AsyncCommand(PayAmountForBookingAsync);

                AlertMessage = SelriTorResource.PaymentSucessFull;
                // N2 gives two decimals with the current culture's group separator. For example,
                // an Amount of 1250 becomes "1,250.00" in an English culture, so the button reads
                // the Paynow text, three spaces, that number and " NOK".
                PayNowText = SelriTorResource.Paynow + "   " + payBookParkingInfo.Amount.ToString("N2") + " NOK";
                (FillUserSavedCard()).SafeFireAndForget();
                Console.WriteLine("Launched from vipps" + App.IsAppLaunchedFromVipps);
                if (App.IsAppLaunchedFromVipps)
                {
                    LocalIsBusy = true;
                    CheckPaymentStatus();
                    App.IsAppLaunchedFromVipps = false;
                }
            }
        }

        /// <summary>
        /// Charging flow. The header joins ChargerGroupCode and ChargerCode with no separator, the
        /// button reserves ReservePrice instead of paying a final amount, and back replaces the
        /// detail page with the charger list for the session's zone.
        /// </summary>
        public CardSelectionPageViewModel(INavigation navigation, ChargingSessionModel chargingSessionModel) : base(navigation)
        {
            _savedCardModel = new SavedCardModel();
            Instance = this;
            _parkingSessionData = null;
            _payBookParkingInfo = null;
            _payGuestParkingInfo = null;
            _chargingSessionModel = chargingSessionModel;
            _stateName = Constants.Charging;
            IsBurgerVisible = true;
            IsBackVisible = false;
            HasTitle = true;
            IsMarketPrice = chargingSessionModel.UseMarketPrice;
            TwoButtonLayout = true;
            IsTransactionFeeVisible = true;
            NewLayout = true;
            Title = chargingSessionModel.ChargerGroupCode + chargingSessionModel.ChargerCode;
            TitleIcon = chargingSessionModel.PlugTypeIcon;
            // The reserve amount shown on the button is ReservePrice, which is independent of the
            // unit price and start fee shown above it.
            decimal finalAmount = chargingSessionModel.ReservePrice;
            // With market pricing the unit price shown is the Surcharge, otherwise PricePerKWH.
            // Both are nullable, and ToString on a nullable with no value gives an empty string.
            TotalAmountString = chargingSessionModel.UseMarketPrice ? chargingSessionModel.Surcharge.ToString() : chargingSessionModel.PricePerKWH.ToString();
            TotalTransactionFeeString = chargingSessionModel.StartFee.ToString();
            // The total adds the chosen unit price and StartFee, each read with GetValueOrDefault
            // so a missing value counts as 0. For example, PricePerKWH 3.5 and StartFee 5 give
            // "8.5 NOK" after the TotalPrice label.
            TotalAmountWithTransactionFeeString = SelriTorResource.TotalPrice + ": " + ((chargingSessionModel.UseMarketPrice ? chargingSessionModel.Surcharge : chargingSessionModel.PricePerKWH).GetValueOrDefault() + chargingSessionModel.StartFee.GetValueOrDefault()).ToString() + " NOK";
            // The price chart is built only for market pricing, from the session's PowerPrices
            // list.
            if (chargingSessionModel.UseMarketPrice)
            {
                BuildPriceChart(chargingSessionModel.PowerPrices, chargingSessionModel.Surcharge.GetValueOrDefault());
            }
            BackCommand = new AsyncCommand(GoToChargerListPage);
            RemovePaymentPopupCmd = new AsyncCommand(HandleChargingReserveSuccessAsync);
            // PaymentType 3 hides the price section; ReserveAmountChargingAsync likewise skips
            // card payment for this type and starts charging directly.
            if (chargingSessionModel.PaymentType == 3)
            {
                HasPrice = false;
            }
            else
            {
                HasPrice = true;
            }
            PayNowCommand = new AsyncCommand(ReserveAmountChargingAsync);
            AlertMessage = SelriTorResource.PaymentSucessFull;
            PayNowText = SelriTorResource.Reserve + "   " + finalAmount.ToString("N2") + " NOK";
            (FillUserSavedCard()).SafeFireAndForget();
            Console.WriteLine("Launched from vipps" + App.IsAppLaunchedFromVipps);
            if (App.IsAppLaunchedFromVipps)
            {
                LocalIsBusy = true;
                CheckPaymentStatus();
                App.IsAppLaunchedFromVipps = false;
            }
        }

        /// <summary>
        /// Paid guest parking flow. Each displayed amount adds TotalTransactionFee to TotalAmount:
        /// with 100 and 5, both the price and the total lines show "105 NOK" and the fee line shows
        /// "5 NOK".
        /// </summary>
        public CardSelectionPageViewModel(INavigation navigation, PaidGuestParkingSession payGuestParkingSession) : base(navigation)
        {
            _savedCardModel = new SavedCardModel();
            Instance = this;
            _parkingSessionData = null;
            _payBookParkingInfo = null;
            _payGuestParkingInfo = payGuestParkingSession;
            _chargingSessionModel = null;
            _stateName = Constants.PaidGuestParking;
            IsBurgerVisible = true;
            IsBackVisible = false;
            TwoButtonLayout = true;
            NewLayout = false;
            HasTitle = false;
            IsMarketPrice = false;
            IsTransactionFeeVisible = false;
            TotalAmountString = SelriTorResource.Price + " " + (payGuestParkingSession.TotalAmount + payGuestParkingSession.TotalTransactionFee).ToString() + " NOK";
            TotalTransactionFeeString = SelriTorResource.TransactionFee + ": " + payGuestParkingSession.TotalTransactionFee.ToString() + " NOK";
            TotalAmountWithTransactionFeeString = SelriTorResource.TotalPrice + ": " + (payGuestParkingSession.TotalAmount + payGuestParkingSession.TotalTransactionFee).ToString() + " NOK";
            BackCommand = new AsyncCommand(GoPreviousPageAsync);
            RemovePaymentPopupCmd = new AsyncCommand(HandleGuestParkingPaymentSuccessAsync);

            // A zero TotalAmount is treated as already paid even when a transaction fee is set.
            // The success popup shows at once and no pay command or cards are set up.
            // HandleGuestParkingPaymentSuccessAsync then asks the service to mark the sessions
            // paid before moving on.
            if (payGuestParkingSession.TotalAmount == Decimal.Zero)
            {
                IsRemovePopup = true;
                PaymentSuccess = true;
                AlertMessage = SelriTorResource.PaymentSucessFull;
            }
            else
            {
                // The button amount includes the transaction fee, matching the totals shown above.
                decimal finalAmount = payGuestParkingSession.TotalAmount + payGuestParkingSession.TotalTransactionFee;
                PayNowCommand = new AsyncCommand(PayAmountGuestParkingAsync);
                AlertMessage = SelriTorResource.PaymentSucessFull;
                PayNowText = SelriTorResource.Paynow + "   " + finalAmount.ToString("N2") + " NOK";
                (FillUserSavedCard()).SafeFireAndForget();
                Console.WriteLine("Launched from vipps" + App.IsAppLaunchedFromVipps);
                if (App.IsAppLaunchedFromVipps)
                {
                    LocalIsBusy = true;
                    CheckPaymentStatus();
                    App.IsAppLaunchedFromVipps = false;
                }
            }
        }

        #endregion Construtor

        #region Building Price Graph

        /// <summary>
        /// Build the Price Chart
        /// </summary>
        public void BuildPriceChart(List<PowerMarketPricesModel> PowerPrices, decimal Surcharge)
        {
            try
            {
                // The title and the series share one RGB colour, and the legend is switched off
                // just below, so the chart shows a single unlabelled line.
                var myModel = new PlotModel
                {
                    Title = SelriTorResource.NOKprkWh,
                    TitleColor = OxyColor.FromRgb(36, 206, 163),
                    Background = OxyColors.Transparent,
                    Legends = { new OxyPlot.Legends.Legend { LegendBorderThickness = 0 } },
                    PlotAreaBorderColor = OxyColors.Transparent
                };
                myModel.IsLegendVisible = false;

                // Sorting by FromTime first makes the first, second, fourth and last entries used
                // for the axis limits and steps below the chronological ones.
                PowerPrices = PowerPrices.OrderBy(x => x.FromTime).ToList();
                var s1 = new LineSeries()
                {
                    MarkerType = MarkerType.None
                };

                s1.ItemsSource = PowerPrices.Select(x => new DataPoint(OxyPlot.Axes.DateTimeAxis.ToDouble(x.FromTime), Convert.ToDouble(x.PriceNOK)));
                s1.Color = OxyColor.FromRgb(36, 206, 163);
                s1.StrokeThickness = 4;
                // Axis steps come from the data itself. MajorStep, MinorStep and MinimumMinorStep
                // equal the gap between the first two start times, and MinimumMajorStep equals the
                // gap from the first to the fourth, so hourly prices give labels at least three
                // hours apart. AbsoluteMinimum and AbsoluteMaximum keep panning and zooming within
                // the first and last start times.
                var dateAxis = new OxyPlot.Axes.DateTimeAxis()
                {
                    Position = OxyPlot.Axes.AxisPosition.Bottom,
                    Minimum = OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.Select(x => x.FromTime).OrderBy(x => x).FirstOrDefault()),
                    Maximum = OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.Select(x => x.FromTime).OrderByDescending(x => x).FirstOrDefault()),
                    StringFormat = "HH:mm",
                    Angle = -45,
                    MinimumMajorStep = (OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.Skip(3).FirstOrDefault().FromTime) - OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime)),
                    MajorStep = (OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.Skip(1).FirstOrDefault().FromTime) - OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime)),
                    AbsoluteMinimum = OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime),
                    AbsoluteMaximum = OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.LastOrDefault().FromTime),
                    MinimumPadding = 0,
                    MaximumPadding = 0,
                    IntervalLength = 24,
                    MinorStep = (OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.Skip(1).FirstOrDefault().FromTime) - OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime)),
                    MinimumMinorStep = (OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.Skip(1).FirstOrDefault().FromTime) - OxyPlot.Axes.DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime)),
                };

                // The highest price in the list, or 0 when the list is empty; it sets the top of
                // the y-axis.
                double maxNOK = Convert.ToDouble(PowerPrices.OrderByDescending(x => x.PriceNOK).Select(x => x.PriceNOK).FirstOrDefault());
                // The y-axis starts at 0 and ends at the highest price plus ten percent, rounded
                // up to a whole number: a top price of 2.3 gives 2.53 and so 3. Steps are 1 up to
                // a top price of 8 and 2 above it.
                var yAxis = new LinearAxis
                {
                    Position = AxisPosition.Left,
                    MinimumPadding = 0.1,
                    MaximumPadding = 0.1,
                    AxislineStyle = LineStyle.None,
                    FontWeight = 700,
                    TextColor = OxyColor.FromRgb(36, 206, 163),
                    MinimumMajorStep = 1,
                    MajorStep = (maxNOK) <= 8 ? 1 : 2,
                    Minimum = 0,

                    AbsoluteMaximum = Math.Ceiling((maxNOK) * 1.1),
                    Maximum = Math.Ceiling((maxNOK) * 1.1),
                };

                myModel.Axes.Add(dateAxis);
                myModel.Axes.Add(yAxis);
                myModel.Series.Add(s1);

                // Assigning PriceData raises the change notification, so the bound plot view
                // receives the finished model in one step.
                PriceData = myModel;
            }
            catch (Exception ex)
            {
                // If building the chart fails, PriceData keeps its previous value and the
                // exception goes to the global handler.
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        #endregion Building Price Graph

        #region ButtonCommands

        /// <summary>
        /// Implementation of Pay Amount For Parking Asynchronously
        /// </summary>
        public async Task PayAmountForParkingAsync()
        {
            try
            {
                // All three pay methods branch the same way. Without a network they show the
                // offline popup, and an empty CardID asks the user to select a card. The markers
                // "newvipps" and "newcard" hand off to PayNewVipps or PayNewCard, and any other
                // CardID is parsed as a saved-card ID and charged through the service.
                if (Helper.IsNetworkAvailablity())
                {
                    if (!string.IsNullOrEmpty(_savedCardModel.CardID))
                    {
                        if (_savedCardModel.CardID == "newvipps")
                        {
                            // PayNewVipps and PayNewCard are async void, so this call returns at
                            // their first await; their outcome reaches the page later through
                            // popups or the handler methods below.
                            PayNewVipps();
                        }
                        else if (_savedCardModel.CardID == "newcard")
                        {
                            PayNewCard();
                        }
                        else
                        {
                            // Ordinary parking pays one session with WaitCapture off; the guest
                            // parking and charging requests set it.
                            NetsPayRequest payNowRequest = new NetsPayRequest();
                            payNowRequest.ParkingIDs = new List<int>() { _parkingSessionData.ParkingId };
                            // Convert.ToInt32 throws on a non-numeric ID, and the catch below then
                            // passes the exception to the global handler.
                            payNowRequest.CardID = Convert.ToInt32(_savedCardModel.CardID);
                            payNowRequest.WaitCapture = false;
                            payNowRequest.IsBooking = false;
                            payNowRequest.IsParking = true;
                            payNowRequest.IsCharging = false;

                            // LocalIsBusy covers only the service call and is cleared before the
                            // outcome is shown.
                            LocalIsBusy = true;
                            var result = await SelriTorService.AsyncPayNow(payNowRequest);
                            LocalIsBusy = false;

                            if (result.Success && result != null)
                            {
                                // Success shows the popup whose dismissal runs
                                // HandleParkingPaymentSuccessAsync through RemovePaymentPopupCmd.
                                IsRemovePopup = true;
                                PaymentSuccess = true;
                                AlertMessage = SelriTorResource.PaymentSucessFull;
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.TransactionFailed;
                                IsErrorPopupView = true;
                            }
                        }
                    }
                    else
                    {
                        AlertMessage = SelriTorResource.Selectcard;
                        IsErrorPopupView = true;
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Booking payment uses the same card branching as parking, but it charges a saved card
        /// through the booking service using only the parking ID and the card ID.
        /// </summary>
        public async Task PayAmountForBookingAsync()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    if (!string.IsNullOrEmpty(_savedCardModel.CardID))
                    {
                        if (_savedCardModel.CardID == "newvipps")
                        {
                            PayNewVipps();
                        }
                        else if (_savedCardModel.CardID == "newcard")
                        {
                            PayNewCard();
                        }
                        else
                        {
                            int parkingId = _payBookParkingInfo.ParkingId;
                            int cardId = Convert.ToInt32(_savedCardModel.CardID);

                            LocalIsBusy = true;
                            var result = await SelriTorService.Booking.PayForBooking(parkingId, cardId);
                            LocalIsBusy = false;

                            if (result != null && result.Success)
                            {
                                IsRemovePopup = true;
                                PaymentSuccess = true;
                                // The success text here is the booking message, not the payment
                                // message used by the other flows.
                                AlertMessage = SelriTorResource.BookParkingSucessful;
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.TransactionFailed;
                                IsErrorPopupView = true;
                            }
                        }
                    }
                    else
                    {
                        AlertMessage = SelriTorResource.Selectcard;
                        IsErrorPopupView = true;
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Implementation of Pay Amount For Guest Parking Asynchronously
        /// </summary>
        public async Task PayAmountGuestParkingAsync()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    if (!string.IsNullOrEmpty(_savedCardModel.CardID))
                    {
                        if (_savedCardModel.CardID == "newvipps")
                        {
                            PayNewVipps();
                        }
                        else if (_savedCardModel.CardID == "newcard")
                        {
                            PayNewCard();
                        }
                        else
                        {
                            // All session IDs of the guest visit are paid in one request, with
                            // WaitCapture set.
                            NetsPayRequest payNowRequest = new NetsPayRequest();
                            payNowRequest.ParkingIDs = _payGuestParkingInfo.ParkingSessionIds;
                            payNowRequest.CardID = Convert.ToInt32(_savedCardModel.CardID);
                            payNowRequest.WaitCapture = true;
                            payNowRequest.IsBooking = false;
                            payNowRequest.IsParking = true;
                            payNowRequest.IsCharging = false;
                            LocalIsBusy = true;
                            var result = await SelriTorService.AsyncPayNow(payNowRequest);
                            LocalIsBusy = false;

                            if (result.Success && result != null)
                            {
                                IsRemovePopup = true;
                                PaymentSuccess = true;
                                AlertMessage = SelriTorResource.PaymentSucessFull;
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.TransactionFailed;
                                IsErrorPopupView = true;
                            }
                        }
                    }
                    else
                    {
                        AlertMessage = SelriTorResource.Selectcard;
                        IsErrorPopupView = true;
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// A charging reservation checks the physical charger before any payment. Only a ready
        /// status reaches the card branching, and a PaymentType 3 session starts charging without
        /// any payment.
        /// </summary>
        public async Task ReserveAmountChargingAsync()
        {
            try
            {
                // LocalIsBusy is raised before the charger check because that check is also a
                // network call; it is cleared once the branches below finish.
                LocalIsBusy = true;
                if (Helper.IsNetworkAvailablity())
                {
                    var chargingErrorStatus = await SelriTorService.Charging.IsPhysicalChargerReady(_chargingSessionModel.ChargerId);
                    if (chargingErrorStatus == 1) // charger ready
                    {
                        if (_chargingSessionModel.PaymentType == 3)
                        {
                            await HandleChargingReserveSuccessAsync();
                        }
                        else if (!string.IsNullOrEmpty(_savedCardModel.CardID))
                        {
                            if (_savedCardModel.CardID == "newvipps")
                            {
                                PayNewVipps();
                            }
                            else if (_savedCardModel.CardID == "newcard")
                            {
                                PayNewCard();
                            }
                            else
                            {
                                // The request reuses ParkingIDs to carry the charging session ID,
                                // sets IsCharging, and sends ReservePrice as the amount to hold.
                                NetsPayRequest payNowRequest = new NetsPayRequest();
                                payNowRequest.ParkingIDs = new List<int>() { _chargingSessionModel.Id };
                                payNowRequest.CardID = Convert.ToInt32(_savedCardModel.CardID);
                                payNowRequest.WaitCapture = true;
                                payNowRequest.IsBooking = false;
                                payNowRequest.IsParking = false;
                                payNowRequest.IsCharging = true;
                                payNowRequest.ReservePrice = _chargingSessionModel.ReservePrice;
                                LocalIsBusy = true;
                                var result = await SelriTorService.Charging.AsyncPayNow(payNowRequest);

                                if (result.Success && result != null)
                                {
                                    // A paid reservation goes straight to starting the charge
                                    // instead of showing the success popup first.
                                    await HandleChargingReserveSuccessAsync();
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.TransactionFailed;
                                    IsErrorPopupView = true;
                                }
                                LocalIsBusy = false;
                            }
                        }
                        else
                        {
                            AlertMessage = SelriTorResource.Selectcard;
                            IsErrorPopupView = true;
                        }
                    }
                    else
                    {
                        // The generic charging error is the default message; statuses 3 and 4
                        // replace it, and every other non-ready status keeps it.
                        AlertMessage = SelriTorResource.ChargingError;
                        switch (chargingErrorStatus)
                        {
                            case 3:
                                AlertMessage = SelriTorResource.ChargerConnectToCar;
                                break;

                            case 4:
                                AlertMessage = SelriTorResource.ChargerBusy;
                                break;
                        }
                        PaymentSuccess = false;
                        IsErrorPopupView = true;
                    }
                    LocalIsBusy = false;
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Bound to closing the success popup; each constructor points it at the handler for its
        /// own flow.
        /// </summary>
        public ICommand RemovePaymentPopupCmd
        {
            get { return _removePaymentPopupCmd; }
            set
            {
                _removePaymentPopupCmd = value;
                OnPropertyChanged("RemovePaymentPopupCmd");
            }
        }

        /// <summary>
        /// Maps a card's default flag to the YES or No resource text that is shown as the card
        /// type.
        /// </summary>
        public string ResturnDefaultCardStatus(bool status)
        {
            string cardTtype = SelriTorResource.No;
            if (status)
            {
                cardTtype = SelriTorResource.YES;
            }
            else
            {
                cardTtype = SelriTorResource.No;
            }
            return cardTtype;
        }

        /// <summary>
        /// Getting List of saved card form Nets Api
        /// </summary>
        public async Task FillUserSavedCard()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    LocalIsBusy = true;
                    ObservableCollection<SavedCardModel> saveCardCollection = new ObservableCollection<SavedCardModel>();
                    // The logged-in user's ID and role are read from the stored UserData JSON; a
                    // missing or malformed entry throws here and goes to the global handler.
                    var userData = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    LoginRequestModal loginRequestModel = new LoginRequestModal { LoginUserId = userData.data.id, LoginUserRoleId = userData.loginUserRoleId };
                    var cardResponse = await SelriTorService.AsyncRetriveSavedCard(loginRequestModel);
                    // Pay now becomes visible as soon as the card request returns, even when it
                    // returns no cards.
                    IsVisiblePayNow = true;
                    if (cardResponse != null)
                    {
                        foreach (var card in cardResponse)
                        {
                            SavedCardModel cardModal = new SavedCardModel();
                            cardModal.CardImage = GetCardLogo(card.PaymentMethod);
                            cardModal.CardID = Convert.ToString(card.Id);
                            cardModal.CardNumber = card.Usercard;
                            // The default badge is hidden on the default card itself. The default
                            // card's radio button starts checked and all others start unchecked.
                            cardModal.IsVisibleDefault = !card.IsDefault;
                            cardModal.CardBussinessCategory = card.PaymentMethod;
                            cardModal.CardExpirationDate = string.Empty;
                            cardModal.CardType = ResturnDefaultCardStatus(card.IsDefault);
                            cardModal.MyPrCardImageoperty = string.Empty;
                            cardModal.IsVisibleCheck = card.IsDefault ? true : false;
                            cardModal.IsVisibleUnCheck = card.IsDefault ? false : true;
                            cardModal.CheckCommand = CheckCommand;
                            // Copying the default card's ID into the current selection preselects
                            // it, so Pay now works without a tap; if several cards are marked
                            // default, the last one wins.
                            if (card.IsDefault)
                            {
                                _savedCardModel.CardID = Convert.ToString(card.Id);
                            }

                            saveCardCollection.Add(cardModal);
                        }
                    }
                    // These two entries are appended after the saved cards whenever the load
                    // succeeds, even with no saved cards. Their CardID values are the markers that
                    // the pay methods branch on.
                    saveCardCollection.Add(new SavedCardModel { CardImage = GetCardLogo("Visa"), CardID = "newcard", CardNumber = SelriTorResource.PayNewCard, IsVisibleCheck = false, IsVisibleUnCheck = true, CheckCommand = CheckCommand });
                    saveCardCollection.Add(new SavedCardModel { CardImage = GetCardLogo("Vipps"), CardID = "newvipps", CardNumber = SelriTorResource.VippsPay, IsVisibleCheck = false, IsVisibleUnCheck = true, CheckCommand = CheckCommand });

                    // Swapping in the whole collection replaces any earlier list, including its
                    // check states.
                    Cards = saveCardCollection;
                    LocalIsBusy = false;
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Maps a payment method name, compared case-sensitively, to an image name; an unknown or
        /// null method gets "creditcard". Only the Visa and Vipps entries carry a file extension.
        /// </summary>
        public string GetCardLogo(string paymentMethod)
        {
            string cardImage = string.Empty;
            if (paymentMethod == "Visa")
            {
                cardImage = "visaNew.png";
            }
            else if (paymentMethod == "MasterCard")
            {
                cardImage = "MasterCard";
            }
            else if (paymentMethod == "AmericanExpress")
            {
                cardImage = "AmericanExpress";
            }
            else if (paymentMethod == "Vipps")
            {
                cardImage = "vippsNew.png";
            }
            else
            {
                cardImage = "creditcard";
            }
            return cardImage;
        }

        /// <summary>
        /// Runs ReturnSuccessStatus on a thread-pool task without awaiting it, so LocalIsBusy goes
        /// back to false straight away. The busy state during the card reload comes from
        /// FillUserSavedCard.
        /// </summary>
        public void PaymentSucessHandler(string transactionID)
        {
            LocalIsBusy = true;
            Task.Run(() =>
            {
                ReturnSuccessStatus(transactionID);
            });
            LocalIsBusy = false;
        }

        /// <summary>
        /// Confirms an order started by PayNewVipps. As an async void method it returns to its
        /// caller at the first await, and the result shows only through the popups and flags it
        /// sets.
        /// </summary>
        public async void CheckPaymentStatus()
        {
            Console.WriteLine("Checking payment status");
            try
            {
                if (_checkedPaymentStatus) // only check status once to avoid conflicting error when multiple fields on this page
                {
                    return;
                }

                _checkedPaymentStatus = true;
                // The order ID is read from CardSessionDetailsSingleton, where PayNewVipps stored
                // it before leaving the app, not from this instance.
                var orderId = CardSessionDetailsSingleton.Instance.OrderId;
                // The three-second wait comes before the confirmation request. The payment counts
                // only if the response succeeds and its Message is RESERVE, CAPTURED or CAPTURE.
                await Task.Delay(3000);
                SuccessResponse response = await SelriTorService.AsyncConfirmVippsPayment(orderId);
                if (response.Success && (response.Message == "RESERVE" || response.Message == "CAPTURED" || response.Message == "CAPTURE"))
                {
                    // A confirmed charging payment starts the charge and opens the status page;
                    // the other flows show the success popup.
                    if (_stateName == Constants.Charging)
                    {
                        await HandleChargingReserveSuccessAsync();
                    }
                    else
                    {
                        LocalIsBusy = false;
                        IsRemovePopup = true;
                        PaymentSuccess = true;
                        AlertMessage = SelriTorResource.PaymentSucessFull;
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.TransactionFailed;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed confirmation request, is shown as a failed
                // transaction and also passed to the global handler.
                Console.WriteLine(ex.Message + ex.StackTrace);
                LocalIsBusy = false;
                AlertMessage = SelriTorResource.TransactionFailed;
                IsErrorPopupView = true;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        public void SuccessfulPayment(string transactionID)
        {
            // Payment processing runs on the main thread, since a paid charging reservation ends
            // by opening the charging status page. ReturnPaymentSuccessStatus handles the busy
            // flag and popups itself.
            Device.BeginInvokeOnMainThread(() =>
            {
                ReturnPaymentSuccessStatus(transactionID);
            });
        }

        /// <summary>
        /// Finishes adding a card. The transaction is registered as a saved card and, on success,
        /// the card list is reloaded so the new card appears; the reload is not awaited.
        /// </summary>
        public async void ReturnSuccessStatus(string transactionID)
        {
            try
            {
                var _registerCard = new RegisterCard();

                ReisterCardResponse response;
                // An empty transactionID falls back to the static _transactionId stored on iOS by
                // AddCard or PayNewCard.
                if (transactionID != "")
                {
                    response = await _registerCard.RegisterSaveCard(transactionID);
                }
                else
                {
                    response = await _registerCard.RegisterSaveCard(_transactionId);
                }
                if (response.success)
                {
                    FillUserSavedCard();
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.UnabletoVerifyCard;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Finishes a new-card payment by processing the transaction through
        /// RegisterCard.ProcessNetsPayment. It then either starts charging or shows the success
        /// popup, and it uses the same empty-ID fallback as ReturnSuccessStatus.
        /// </summary>
        public async void ReturnPaymentSuccessStatus(string transactionID)
        {
            LocalIsBusy = true;
            try
            {
                var _registerCard = new RegisterCard();
                SuccessResponse response = new SuccessResponse();
                if (transactionID != "")
                {
                    response = await _registerCard.ProcessNetsPayment(transactionID);
                }
                else
                {
                    response = await _registerCard.ProcessNetsPayment(_transactionId);
                }

                if (response.Success)
                {
                    if (_stateName == Constants.Charging)
                    {
                        await HandleChargingReserveSuccessAsync();
                    }
                    else
                    {
                        LocalIsBusy = false;
                        IsRemovePopup = true;
                        PaymentSuccess = true;
                        AlertMessage = SelriTorResource.PaymentSucessFull;
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.TransactionFailed;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Shows the card verification error and clears the busy state; PayNewCard also calls it
        /// when iOS cannot obtain a transaction ID.
        /// </summary>
        public void PaymentFailedHandler()
        {
            AlertMessage = SelriTorResource.UnabletoVerifyCard;
            IsErrorPopupView = true;
            LocalIsBusy = false;
        }

        #endregion ButtonCommands

        /// <summary>
        /// Makes the card list behave as a radio group: the tapped entry is checked and every other
        /// entry is unchecked.
        /// </summary>
        public void DeselectRadioButton(SavedCardModel selectedCard)
        {
            foreach (SavedCardModel card in Cards)
            {
                if (card == selectedCard)
                {
                    card.IsVisibleCheck = true;
                    card.IsVisibleUnCheck = false;
                }
                else
                {
                    card.IsVisibleCheck = false;
                    card.IsVisibleUnCheck = true;
                }
            }
        }

        #region HelperCommands

        public Command CheckCommand
        {
            get
            {
                if (_checkCommand == null)
                {
                    // Created once and given to every card entry. The tapped SavedCardModel
                    // arrives as the command parameter and becomes the selection that the pay
                    // methods read.
                    _checkCommand = new Command((args) =>
                    {
                        try
                        {
                            SavedCardModel model = (args as SavedCardModel);
                            DeselectRadioButton(model);
                            _savedCardModel = model;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return _checkCommand;
            }
        }

        public Command AddCard
        {
            get
            {
                if (_addCard == null)
                {
                    // Starts adding a card through the platform IPayment service. On iOS a
                    // transaction ID is first requested for the logged-in user and kept in
                    // _transactionId; without a successful response the save screen is not opened.
                    // Other platforms open the save screen with an empty ID.
                    _addCard = new Command(async () =>
                    {
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                if (Device.RuntimePlatform == Device.iOS)
                                {
                                    var userData = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                                    LoginRequestModal transactionIdRequest = new LoginRequestModal();
                                    transactionIdRequest.LoginUserRoleId = userData.loginUserRoleId;
                                    transactionIdRequest.LoginUserId = userData.data.id;
                                    LocalIsBusy = true;
                                    var result = await SelriTorService.AsyncGetTransactionId(transactionIdRequest);
                                    LocalIsBusy = false;
                                    if (result != null && result.Success)
                                    {
                                        _transactionId = result.TransactionId;
                                        DependencyService.Get<IPayment>().OpenSaveActivity(result.TransactionId, "CardSelectionPageViewModal");
                                    }
                                }
                                else
                                {
                                    DependencyService.Get<IPayment>().OpenSaveActivity(string.Empty, "CardSelectionPageViewModal");
                                }
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            LocalIsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return _addCard;
            }
        }

        /// <summary>
        /// Pays with a card that is not yet saved. It builds a PaymentRequestModel from the active
        /// flow and hands it to the platform IPayment service together with a transaction ID, or an
        /// empty one off iOS.
        /// </summary>
        public async void PayNewCard()
        {
            if (Helper.IsNetworkAvailablity())
            {
                // Session IDs by flow: every guest parking session ID, otherwise the single ID of
                // the booking, the charging session or the parking session.
                var transactionIds = _stateName == Constants.PaidGuestParking ? _payGuestParkingInfo.ParkingSessionIds :
                     _stateName == Constants.BookedParking ? new List<int>() { _payBookParkingInfo.ParkingId } :
                     _stateName == Constants.Charging ? new List<int>() { _chargingSessionModel.Id } :
                     new List<int>() { _parkingSessionData.ParkingId };
                // Amount by flow: guest parking sends TotalAmount without the transaction fee,
                // booking sends its Amount, charging its ReservePrice, and ordinary parking its
                // TotalAmount.
                var transactionAmount = _stateName == Constants.PaidGuestParking ? _payGuestParkingInfo.TotalAmount :
                    _stateName == Constants.BookedParking ? _payBookParkingInfo.Amount :
                    _stateName == Constants.Charging ? _chargingSessionModel.ReservePrice :
                    _parkingSessionData.TotalAmount;
                // IsParking covers both parking flows, and CaptureWait is set for guest parking
                // and charging.
                PaymentRequestModel PaymentRequest = new PaymentRequestModel
                {
                    SessionIds = transactionIds,
                    IsBooking = _stateName == Constants.BookedParking ? true : false,
                    IsParking = _stateName == Constants.Parking || _stateName == Constants.PaidGuestParking ? true : false,
                    IsCharging = _stateName == Constants.Charging ? true : false,
                    IsProduct = _stateName == Constants.Product ? true : false,
                    CaptureWait = _stateName == Constants.PaidGuestParking || _stateName == Constants.Charging ? true : false,
                    Amount = transactionAmount,
                };

                LocalIsBusy = true;
                // On iOS a transaction ID must come from the service before the payment screen
                // opens; a null or unsuccessful response ends in PaymentFailedHandler.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    GetTransactionIdResponse responseModel = null;
                    try
                    {
                        responseModel = await SelriTorService.AsyncGetPaymentTransactionId(PaymentRequest);
                    }
                    catch (Exception ex)
                    {
                        // A request that fails is handled as an unsuccessful one below.
                        Helper.GlobalErrorTrashing(ex);
                    }
                    if (responseModel != null && responseModel.Success)
                    {
                        _transactionId = responseModel.TransactionId;
                        DependencyService.Get<IPayment>().PayNewCard(responseModel.TransactionId, PaymentRequest);
                    }
                    else
                    {
                        PaymentFailedHandler();
                    }
                }
                else
                {
                    DependencyService.Get<IPayment>().PayNewCard("", PaymentRequest);
                }
            }
            else
            {
                AlertMessage = SelriTorResource.NoInternetAvailable;
                IsErrorPopupView = true;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Pays through the app-switch flow. The service returns an order ID and an app URL, the
        /// session is recorded in CardSessionDetailsSingleton, and the URL is opened;
        /// CheckPaymentStatus confirms the result later.
        /// </summary>
        public async void PayNewVipps()
        {
            if (Helper.IsNetworkAvailablity())
            {
                // Clearing the guard lets CheckPaymentStatus run again for this instance after the
                // user returns.
                _checkedPaymentStatus = false;
                var transactionIds = _stateName == Constants.PaidGuestParking ? _payGuestParkingInfo.ParkingSessionIds :
                     _stateName == Constants.BookedParking ? new List<int>() { _payBookParkingInfo.ParkingId } :
                     _stateName == Constants.Charging ? new List<int>() { _chargingSessionModel.Id } :
                     new List<int>() { _parkingSessionData.ParkingId };

                // Deep-link URI of this app naming the card selection screen, sent as FallBack
                // with the request.
                var fallback = "selritorunum://screen?screen_display=cardselection";

                // Unlike PayNewCard, CaptureWait is set only for guest parking, and an amount is
                // sent only for charging (ReservePrice), with 0 otherwise.
                PaymentRequestModel PaymentRequest = new PaymentRequestModel
                {
                    SessionIds = transactionIds,
                    IsBooking = _stateName == Constants.BookedParking ? true : false,
                    IsParking = _stateName == Constants.Parking || _stateName == Constants.PaidGuestParking ? true : false,
                    IsCharging = _stateName == Constants.Charging ? true : false,
                    IsProduct = _stateName == Constants.Product ? true : false,
                    CaptureWait = _stateName == Constants.PaidGuestParking ? true : false,
                    Amount = _stateName == Constants.Charging ? _chargingSessionModel.ReservePrice : 0,
                    FallBack = fallback
                };
                LocalIsBusy = true;
                GetVippsTransactionResponse responseModel = null;
                try
                {
                    responseModel = await SelriTorService.AsyncGetVippsTransactionURL(PaymentRequest);
                }
                catch (Exception ex)
                {
                    // A request that fails is shown as an unsuccessful one below.
                    Helper.GlobalErrorTrashing(ex);
                }
                if (responseModel != null && responseModel.Success)
                {
                    // The flag and singleton fields are set before the URL is opened, so they are
                    // already in place when a constructor next checks App.IsAppLaunchedFromVipps.
                    App.IsAppLaunchedFromVipps = true;
                    CardSessionDetailsSingleton.Instance.StateName = _stateName;
                    CardSessionDetailsSingleton.Instance.Parking = _parkingSessionData;
                    CardSessionDetailsSingleton.Instance.Booking = _payBookParkingInfo;
                    CardSessionDetailsSingleton.Instance.Charging = _chargingSessionModel;
                    CardSessionDetailsSingleton.Instance.GuestParking = _payGuestParkingInfo;
                    CardSessionDetailsSingleton.Instance.OrderId = responseModel.OrderId;
                    try
                    {
                        // An empty URL in a successful response shows the payment app error
                        // without leaving the app.
                        if(!String.IsNullOrEmpty(responseModel.VippsURL))
                        {
                            await Launcher.OpenAsync(new Uri(responseModel.VippsURL));
                        } else
                        {
                            LocalIsBusy = false;
                            IsErrorPopupView = true;
                            AlertMessage = SelriTorResource.VippsError;
                        }
                    }
                    catch (Exception)
                    {
                        // An exception while opening the URL is treated as the payment app being
                        // missing, and the store page for the current platform opens instead.
                        LocalIsBusy = false;

                        { // open vipps playstore page if vipps not installed
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                await Launcher.OpenAsync(new Uri(appstore));
                            }
                            else
                            {
                                await Launcher.OpenAsync(new Uri(playstore));
                            }
                        }
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    IsErrorPopupView = true;
                    AlertMessage = SelriTorResource.VippsError;
                }
            }
            else
            {
                AlertMessage = SelriTorResource.NoInternetAvailable;
                IsErrorPopupView = true;
            }
            IsBusy = false;
        }

        #endregion HelperCommands

        #region Buttoncommand for

        /// <summary>
        /// Stays null in the zero-amount booking and guest parking cases, because those
        /// constructors do not set it.
        /// </summary>
        public ICommand PayNowCommand
        {
            get { return _payNowCommand; }
            set
            {
                _payNowCommand = value;
                OnPropertyChanged("PayNowCommand");
            }
        }
        public ICommand BackCommand
        {
            get { return _backCommand; }
            set
            {
                _backCommand = value;
                OnPropertyChanged("BackCommand");
            }
        }

        /// <summary>
        /// Typed as object although the constructors assign bools, so the bindings receive boxed
        /// values.
        /// </summary>
        public object IsBurgerVisible
        {
            get
            {
                return _isBurgerVisible;
            }
            set
            {
                _isBurgerVisible = value;
                OnPropertyChanged("IsBurgerVisible");
            }
        }

        public object IsBackVisible
        {
            get
            {
                return _isBackVisible;
            }
            set
            {
                _isBackVisible = value;
                OnPropertyChanged("IsBackVisible");
            }
        }

        /// <summary>
        /// Go to Back screen asynchronously
        /// </summary>
        public async Task GoBackAsync()
        {
            // Used by the booking flow; pops the top modal page of this page model's navigation.
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Go to Back screen asynchronously
        /// </summary>
        public async Task GoPreviousPageAsync()
        {
            // Used by the parking and guest parking flows; pops the current page off the detail
            // navigation stack.
            await App.MasterDetailPage.Detail.Navigation.PopAsync();
        }

        public async Task GoToChargerListPage()
        {
            try
            {
                // Replaces the detail page with a new charger list for the session's zone instead
                // of popping, which drops the charging pages from the stack.
                App.MasterDetailPage.Detail = new NavigationPage(new ChargerList(_chargingSessionModel.ZoneId));
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Handle the parking payment success then continue to receipt page with async call
        /// </summary>
        public async Task HandleParkingPaymentSuccessAsync()
        {
            try
            {
                // Clearing PaymentSuccess hides the popup before the session history page is
                // pushed on top of this page.
                PaymentSuccess = false;
                await App.MasterDetailPage.Detail.Navigation.PushAsync(new ParkingSessionHistory());
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        public async Task HandleBookingPaymentSuccessAsync()
        {
            // Replaces the detail page with the history of the booked parking, then pops modal
            // pages one at a time until the modal stack is empty.
            IsRemovePopup = false;
            PaymentSuccess = false;
            App.MasterDetailPage.Detail = new NavigationPage(new ParkingSessionHistory(_payBookParkingInfo.ParkingId));

            while (Application.Current.MainPage.Navigation.ModalStack.Count != 0)
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            }
        }

        public async Task MoveToFinalPage()
        {
            IsRemovePopup = false;
            PaymentSuccess = false;
            // Shows the total receipt for the guest session, then empties the modal stack in the
            // same way as HandleBookingPaymentSuccessAsync.
            App.MasterDetailPage.Detail = new NavigationPage(new TotalReceipt(_payGuestParkingInfo));
            while (Application.Current.MainPage.Navigation.ModalStack.Count != 0)
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            }
        }

        public async Task MoveToChargingStatusPage()
        {
            IsRemovePopup = false;
            PaymentSuccess = false;
            // Opens charging status as the new detail page and empties the modal stack, which ends
            // the charging flow on this page.
            App.MasterDetailPage.Detail = new NavigationPage(new ChargingStatus());
            while (Application.Current.MainPage.Navigation.ModalStack.Count != 0)
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            }
        }

        /// <summary>
        /// Handle the guest parking payment success then continue to receipt page with async call
        /// </summary>
        public async Task HandleGuestParkingPaymentSuccessAsync()
        {
            // A free visit has had no payment request, so ConsiderPaidGuestParkingSession marks
            // the sessions first; if it returns false, the page stays as it is with no message.
            if (_payGuestParkingInfo.TotalAmount == Decimal.Zero)
            {
                bool result = await SelriTorService.ConsiderPaidGuestParkingSession(_payGuestParkingInfo.ParkingSessionIds);
                if (result)
                {
                    await MoveToFinalPage();
                }
            }
            else
            {
                await MoveToFinalPage();
            }
        }

        public async Task HandleChargingReserveSuccessAsync()
        {
            // Asks the service to start charging for the session. This is reached from the reserve
            // button for PaymentType 3, after a saved-card or new-card payment, after a confirmed
            // app-switch payment, and from the success popup.
            var reserveResult = await SelriTorService.Charging.ConsiderInitiatingCharging(_chargingSessionModel);
            if (reserveResult.Success)
            {
                await MoveToChargingStatusPage();
            }
            else
            {
                // A refused start shows the charging error and clears PaymentSuccess, leaving the
                // user on this page.
                AlertMessage = SelriTorResource.ChargingError;
                PaymentSuccess = false;
                IsErrorPopupView = true;
                LocalIsBusy = false;
            }
        }

        #endregion Buttoncommand for
    }
}
