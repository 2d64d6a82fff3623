/*
 * Loads the signed-in user's booking, parking and charging sessions from the server, turns each
 * record into a ParkingSessionViewModel row of display strings and visibility flags, and publishes
 * the rows newest first in ParkingHistory. Every constructor chains to the parameterless one,
 * which starts two unawaited background loads: the history load through Run and
 * FillParkingSession, and UpdateDashboardAsync, which refreshes the cached index data, the terms
 * overlay and the side menu. Cancelling is two-step: a row's CancelCommand stores the row in
 * ParkingArgs and opens a dialog, and a dialog command then sends the request for
 * ParkingArgs.ParkingId, so the row command must run first. After a cancellation the list is
 * reloaded through RefreshParkingHistory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// Holds the session list, the receipt and refresh commands, and the popup and dialog state for
    /// cancelling bookings and guest parkings; the popup flags, AlertMessage and IsBusy it sets are
    /// declared outside this class.
    /// </summary>
    public class ParkingSessionHistoryViewModel : TermsViewModel
    {
        #region Fields
        private bool _isRefreshing;
        /// <summary>
        /// Assigned in the parameterless constructor, which every other constructor chains to, so
        /// it ends up pointing at whichever instance was built last.
        /// </summary>
        public static ParkingSessionHistoryViewModel ParkingSession;
        private bool _isVisibleLayout;
        private List<ParkingSessionViewModel> _parkingHistory;
        private bool _isVisiblePlus;
        private Command _closeErrorPopupCmd;
        private Command _printReciept;
        private Command _refreshParkingHistory;
        /// <summary>
        /// Set only by the constructors and not read anywhere else in this class.
        /// </summary>
        private int _parkingIdToScrollTo;
        private bool _checkMultipleVehicle;

        /// <summary>
        /// Ids of rows that FillParkingSession opens expanded; it stays null for instances built by
        /// the parameterless or bool constructor, so no row is expanded for them.
        /// </summary>
        private List<int> _parkingIdsActive;
        /// <summary>
        /// By the time this is assigned, the chained parameterless constructor has already started
        /// UpdateDashboardAsync, which reads the flag only after its awaited Index call returns.
        /// </summary>
        private bool SentFromLoginPage;
        #endregion

        #region Properties
        /// <summary>
        /// Rebuilds the login ids from the stored "UserData" JSON, fetches fresh index data, caches
        /// it under "IndexData" and then sets the terms overlay or opens the side menu. If the
        /// stored user data is missing or unreadable, an exception follows and is passed to
        /// Helper.GlobalErrorTrashing like any other failure.
        /// </summary>
        public async Task UpdateDashboardAsync()
        {

            try {

                LoginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<SelriTor.APIServices.APIModels.LoginResponse>(Helper.GetUserData("UserData"));
                // The ids are written to SelriTorService's static fields and also passed
                // explicitly in the Index request built from them.
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
                var updatedData = await SelriTorService.Index(new LoginRequestModal { LoginUserRoleId = SelriTorService.loginUserRoleId, LoginUserId = SelriTorService.loginUserId });
                // The index response is stored even when null or unsuccessful, replacing whatever
                // was cached before.
                var updatedIndexJson = Newtonsoft.Json.JsonConvert.SerializeObject(updatedData);
                Helper.AddPreferencesData("IndexData", updatedIndexJson);
                // A null or failed response leaves IsVisableTermsCondition and the side menu as
                // they were.
                if (updatedData != null && updatedData.Success)
                {
                   
                    // When the server says terms must be accepted, the side menu is closed and the
                    // terms overlay shown, blocking the page until CommandAccept succeeds.
                    if (updatedData.IsAcceptTermsConditionsPrivacyPolicy)
                    {
                        // This runs off the main thread, so the menu is closed on it, as it is opened below.
                        Device.BeginInvokeOnMainThread(() => App.MasterDetailPage.IsPresented = false);
                        // Set from the background thread, unlike the menu change above, which is
                        // queued to the main thread.
                        IsVisableTermsCondition = true;
                    }
                    else
                    {
                        IsVisableTermsCondition = false;
                        // Only when opened straight from login does the side menu open
                        // automatically once no terms are pending.
                        if (SentFromLoginPage)
                        {
                            Device.BeginInvokeOnMainThread(() => {
                                App.MasterDetailPage.IsPresented = true;
                            });
                        }
                     
                    }

                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);

            }
        }


        /// <summary>
        /// Run and RefreshParkingHistory set this true for the length of a load; the string given
        /// to OnPropertyChanged must match the property name for bindings to update.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        /// Set by CancelGuestParkingAsync from the server check and used there to choose the dialog
        /// text.
        /// </summary>
        public bool CheckMultipleVehicle
        {
            get { return _checkMultipleVehicle; }
            set {
                _checkMultipleVehicle = value;
                OnPropertyChanged(nameof(CheckMultipleVehicle));
            }
        }

        public bool IsVisibleLayout
        {
            get => _isVisibleLayout;
            set
            {
                _isVisibleLayout = value;
                OnPropertyChanged("IsVisibleLayout");
            }
        }

        /// <summary>
        /// Replaced with a new list on each load rather than changed in place; because it is a
        /// plain List, only this setter's notification tells the view that the rows changed.
        /// </summary>
        public List<ParkingSessionViewModel> ParkingHistory
        {
            get => _parkingHistory;
            set
            {
                _parkingHistory = value;
                OnPropertyChanged("ParkingHistory");
            }
        }

        /// <summary>
        /// Read only while rows are mapped: it is copied into each row's IsVisiablePlus and picks
        /// each row's Wrap mode. Changing it later has no effect on rows that already exist.
        /// </summary>
        public bool IsVisiblePlus
        {
            get => _isVisiblePlus;
            set
            {
                _isVisiblePlus = value;
                OnPropertyChanged("IsVisiblePlus");
            }
        }


        public int ParkingIdToScrollTo
        {
            get => _parkingIdToScrollTo;
            set
            {
                _parkingIdToScrollTo = value;
                OnPropertyChanged("ParkingIdToScrollTo");
            }
        }


        /// <summary>
        /// The list constructor stores the caller's list itself, not a copy.
        /// </summary>
        public List<int> ParkingIdsActive
        {
            get => _parkingIdsActive;
            set
            {
                _parkingIdsActive = value;
                OnPropertyChanged("ParkingIdsActive");
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both commands receive the tapped row as their argument, and the mapping code gives each
        /// row one of them as its CancelCommand.
        /// </summary>
        public ICommand CancelBookingCommand { get; set; }
        public ICommand CancelGuestParkingCommand { get; set; }
        #endregion

        #region Constructors       
        /// <summary>
        /// By the time these assignments run, the chained constructor has already started the
        /// history load; FillParkingSession reads the ids only after its awaited server call, so on
        /// that path they are normally in place. The two commands are created again here, replacing
        /// the ones the chained constructor made.
        /// </summary>
        public ParkingSessionHistoryViewModel(int parkingIdToScrollTo) : this()
        {
            ParkingIdsActive = new List<int>() { parkingIdToScrollTo };
            ParkingIdToScrollTo = parkingIdToScrollTo;
            CancelBookingCommand = new MvvmHelpers.Commands.AsyncCommand<ParkingSessionViewModel>(CancelBookingAsync);
            CancelGuestParkingCommand = new MvvmHelpers.Commands.AsyncCommand<ParkingSessionViewModel>(CancelGuestParkingAsync);
        }

        /// <summary>
        /// The whole list marks rows to expand, while only its first id is used as the scroll
        /// target.
        /// </summary>
        public ParkingSessionHistoryViewModel(List<int> parkingIdsToScrollTo) : this()
        {
            // First() throws on an empty list, so callers must pass at least one id.
            ParkingIdToScrollTo = parkingIdsToScrollTo.First();
            ParkingIdsActive = parkingIdsToScrollTo;
            CancelBookingCommand = new MvvmHelpers.Commands.AsyncCommand<ParkingSessionViewModel>(CancelBookingAsync);
            CancelGuestParkingCommand = new MvvmHelpers.Commands.AsyncCommand<ParkingSessionViewModel>(CancelGuestParkingAsync);
        }
        /// <summary>
        /// Marks an instance opened from the login page so that UpdateDashboardAsync may open the
        /// side menu.
        /// </summary>
        public ParkingSessionHistoryViewModel(bool FromLogin) : this()
        {
            SentFromLoginPage = FromLogin;
        }

        /// <summary>
        /// Starts the two background loads; the other constructors add their settings after this
        /// one has run.
        /// </summary>
        public ParkingSessionHistoryViewModel()
        {
            // -1 marks that no row should be scrolled to; the id-taking constructors overwrite it.
            ParkingIdToScrollTo = -1;
            CancelBookingCommand = new MvvmHelpers.Commands.AsyncCommand<ParkingSessionViewModel>(CancelBookingAsync);
            CancelGuestParkingCommand = new MvvmHelpers.Commands.AsyncCommand<ParkingSessionViewModel>(CancelGuestParkingAsync);
            try
            {
                // The static reference lets other code reach the most recently created instance;
                // each new instance replaces it.
                ParkingSession = this;
                IsVisiblePlus = true;
                // Both loads start on background threads and are not awaited, so the constructor
                // returns at once and the two run in any order; exceptions inside them are caught
                // by the methods themselves, not by the catch below.
                Task.Run(async () => {
                    await Run();
                });
                Task.Run(async () => {
                    await UpdateDashboardAsync();
                });
            }
            catch (Exception ex)
            {
                IsRefreshing = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// FillParkingSession catches its own exceptions, so the flag is cleared after each load,
        /// including one stopped by the missing-network popup.
        /// </summary>
        public async Task Run()
        {
            IsRefreshing = true;
            await FillParkingSession();
            IsRefreshing = false;
        }
        /// <summary>
        /// Fetches the history for Helper's login ids, maps each record to a row, expands the rows
        /// listed in ParkingIdsActive and sorts the result. If any record fails to map, the catch
        /// ends the load and ParkingHistory stays as it was.
        /// </summary>
        public async Task FillParkingSession()
        {
            List<ParkingSessionViewModel> parkingSessionCollection = new List<ParkingSessionViewModel>();
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    // The ids come from Helper, not from the SelriTorService fields that
                    // UpdateDashboardAsync may be setting at the same time.
                    ObservableCollection<ParkingSessionHistoryResponse> res = await SelriTorService.AsyncParkingSessionHistory(new LoginRequestModal { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId });

                    // An empty or null result leaves ParkingHistory as it was, so stale rows stay
                    // visible rather than the list being cleared.
                    if (res != null && res.Count > 0)
                    {
                        foreach (var item in res)
                        {
                            // A record with no value for a flag is treated as not that kind of
                            // session.
                            bool isBooking = item.IsBooking.GetValueOrDefault();
                            bool isParking = item.IsParking.GetValueOrDefault();
                            bool isCharging = item.IsCharging.GetValueOrDefault();
                            // A discount (the parking start fee) applies only to an unpaid session
                            // with a positive amount that is not past the 48-hour mark; the same
                            // three conditions gate TotalAmount, IsVisiablePay and Discount below,
                            // so change them together.
                            bool hasDiscount = !item.IsPaid && item.Amount > 0 && !item.Is48hrsOver;

                            // Worked example for an unpaid record with Amount 100, ParkingStartFee
                            // 20 and TransactionFee 5 that is not past 48 hours: TotalAmount is
                            // 80, Discount is "- 20 NOK", AmountToBePaid is "85 NOK" and the pay
                            // button shows. Once paid, TotalAmount is 100, Discount is "0 NOK" and
                            // AmountToBePaid is "100 NOK". A null PaymentStatusName or
                            // PaymentTypeName makes ToLower throw, which ends the whole load.
                            // Because | binds tighter than &&, IsVisibleReciept always needs a
                            // hash, then either a paid positive amount, a booking or a charging
                            // session. A ZoneType of 2 gives the Tollpass label and IsNotToll
                            // false, and a missing ZoneType counts as 1. SessionId 3 on a parking
                            // row gets the guest-parking cancel path. A row that is neither
                            // booking nor parking gets the charging icon.
                            var model = new ParkingSessionViewModel()
                            {
                                EntryDate = item.EntryTime == null ? "" : Helper.ReturnDateInMonthName(item.EntryTime.GetValueOrDefault()),
                                ParkingId = item.Id,
                                ZoneName = item.ZoneName,
                                EntryTime = Convert.ToString(item.EntryTime),
                                LicensePlate = item.LicensePlate,
                                ExitTime = Convert.ToString(item.ExitTime).ToString(),
                                Amount = Convert.ToString(item.Amount) + " NOK",
                                TotalAmount = (decimal)item.Amount - (decimal)(item.IsPaid || item.Amount <= 0 || item.Is48hrsOver ? 0 : item.ParkingStartFee.GetValueOrDefault()),
                                TransactionFee = Convert.ToString(item.TransactionFee) + " NOK",
                                HasTransactionFee = item.TransactionFee == null ? false : true,
                                PaymentStatus = item.PaymentStatusName.ToLower() == "paid" ? SelriTorResource.Paid : SelriTorResource.Unpaid,
                                PaymentType = item.PaymentTypeName.ToLower() == "nets" ? SelriTorResource.CreditCard : item.PaymentTypeName,
                                IsvisiablePaymentStatus = item.Amount > 0,
                                IsVisiblePaymentType = item.PaymentTypeName.ToLower() == "app" ? false : true,
                                IsVisibleReciept = !string.IsNullOrEmpty(item.Hash) && (item.IsPaid && item.Amount > 0) | isBooking | isCharging,
                                IsVisiablePay = item.IsPaid || item.Amount <= 0 || item.Is48hrsOver ? false : true,
                                Discount = item.IsPaid || item.Amount <= 0 || item.Is48hrsOver ? "0 NOK" : (item.ParkingStartFee.HasValue ? "- " : "") + (item.ParkingStartFee.GetValueOrDefault()).ToString() + " NOK",
                                HasDiscount = hasDiscount,
                                HasAmountToBePaid = hasDiscount && !item.IsPaid,
                                HasAmountPaid = hasDiscount && item.IsPaid,
                                AmountToBePaid = !hasDiscount ? (Convert.ToString(item.Amount) + " NOK") : (Convert.ToString((item.Amount - (item.ParkingStartFee).GetValueOrDefault()) + (item.TransactionFee).GetValueOrDefault()) + " NOK"),
                                IsVisiablePlus = IsVisiblePlus,
                                PrintReciept = PrintReciept,
                                Hash = item.Hash,
                                TailTruncation = true,
                                WordWrap = false,
                                Wrap = (IsVisiblePlus ? (LineBreakMode.TailTruncation) : (LineBreakMode.WordWrap)),
                                IsNotToll = item.ZoneType.GetValueOrDefault(1) != 2,
                                EntryTimeLbl = isCharging ? SelriTorResource.Started : (item.ZoneType.GetValueOrDefault(1) != 2) ? SelriTorResource.EntryTime : SelriTorResource.Tollpass,
                                PriceLbl = isCharging ? SelriTorResource.Price : SelriTorResource.Amount,

                                IsCancelable = !isCharging && ((item.EntryTime != null && DateTime.Now < item.EntryTime) || (item.CaptureWait)),
                                CancelCommand = (item.SessionId == 3 && isParking) ? CancelGuestParkingCommand : CancelBookingCommand,
                                CaptureWait = item.CaptureWait,
                                IsBooking = isBooking,
                                IsCharging = isCharging,
                                IsParking = isParking,
                                Comment = item.Comment,
                                ShowComment = !string.IsNullOrEmpty(item.Comment),
                                SessionIcon = isBooking ? "ic_calendar_24" : (isParking ? "ParkingSession.png" : "charging.png"),
                                ChargedkWH = item.ChargedkWH
                            };

                            // A booking stays cancelable until its exit time, regardless of entry
                            // time or CaptureWait.
                            if (isBooking)
                            {
                                // This replaces the general rule computed in the initializer, so a
                                // booking's cancelability depends only on its exit time.
                                model.IsCancelable = item.ExitTime > DateTime.Now;
                            }

                            #region IsExpanded

                            // Rows whose id was passed to the constructor open expanded, with the
                            // plus hidden and full text wrapping instead of truncation.
                            if (_parkingIdsActive != null && _parkingIdsActive.Contains(item.Id))
                            {
                                // IsVisibleMinus is set only on this path, so rows not listed in
                                // ParkingIdsActive keep its default.
                                model.IsVisiableLayout = true;
                                model.IsVisibleMinus = true;
                                model.IsVisiablePlus = false;
                                model.TailTruncation = false;
                                model.WordWrap = true;
                            }

                            #endregion IsExpanded

                            parkingSessionCollection.Add(model);
                        }

                        // Sorting parses the EntryTime string back with the current culture; a
                        // session with no entry time has an empty string and sorts last.
                        ParkingHistory = parkingSessionCollection.OrderByDescending(x => string.IsNullOrEmpty(x.EntryTime) ? DateTime.MinValue : Convert.ToDateTime(x.EntryTime)).ToList();



                    }
                }
                else
                {
                    // No request is made; the list keeps its current rows and Run still clears
                    // IsRefreshing afterwards.
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                // IsRefreshing is not reset here; Run clears it once this method returns.
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Created the first time it is read and reused after that; it only hides the error popup.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get
            {
                if (_closeErrorPopupCmd == null)
                {
                    _closeErrorPopupCmd = new Command(() =>
                    {
                        IsErrorPopupView = false;
                    });
                }
                return _closeErrorPopupCmd;
            }
        }

        /// <summary>
        /// Every row shares this one command. It opens the receipt for the row passed as the
        /// argument in the browser, choosing the booking endpoint for bookings, the parking
        /// endpoint for parking rows, and the charging endpoint for all other rows, with the row's
        /// ParkingId and Hash filled into the query.
        /// </summary>
        public Command PrintReciept
        {
            get
            {
                if (_printReciept == null)
                {
                    _printReciept = new Command(async (object args) =>
                    {
                        try
                        {
                            // The cast gives null for any argument that is not a row, and the Hash
                            // read below then throws into the catch.
                            var vm = args as ParkingSessionViewModel;

                            var hash = vm.Hash;
                            var id = vm.ParkingId;

                            await Browser.OpenAsync
                                (
                                    String.Format(
                                        vm.IsBooking ? SelriTorService.BaseAddress + "api/Booking/GetReceipt?Id={0}&Hash={1}" :
                                        vm.IsParking ? SelriTorService.BaseAddress + "api/HomeAPI/GetParkingReceipt?Id={0}&Hash={1}" :
                                        SelriTorService.BaseAddress + "api/Charging/GetReceipt?Id={0}&Hash={1}",
                                        id,
                                        hash)
                                );

                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return _printReciept;
            }
        }

        /// <summary>
        /// Reloads the list with the same mapping as FillParkingSession and manages IsRefreshing
        /// itself. CmdDecisionYes and RemovePopupCmd call it after a cancellation.
        /// </summary>
        public Command RefreshParkingHistory
        {
            get
            {
                if (_refreshParkingHistory == null)
                {
                    _refreshParkingHistory = new Command(async () =>
                    {
                        List<ParkingSessionViewModel> parkingSessionCollection = new List<ParkingSessionViewModel>();
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                // Uses the same Helper ids as FillParkingSession.
                                var reqModel = new LoginRequestModal();
                                reqModel.LoginUserId = Helper.LoginUserId;
                                reqModel.LoginUserRoleId = Helper.LoginUserRoleId;
                                // IsRefreshing is cleared right after the call so the
                                // pull-to-refresh spinner stops even if mapping later fails; the
                                // catch clears it again for a failing request.
                                IsRefreshing = true;
                                ObservableCollection<ParkingSessionHistoryResponse> res = await SelriTorService.AsyncParkingSessionHistory(reqModel);
                                IsRefreshing = false;
                                if (res != null && res.Count > 0)
                                {
                                    foreach (var item in res)
                                    {
                                        bool isBooking = item.IsBooking.GetValueOrDefault();
                                        bool isParking = item.IsParking.GetValueOrDefault();
                                        bool isCharging = item.IsCharging.GetValueOrDefault();
                                        bool hasDiscount = !item.IsPaid && item.Amount > 0 && !item.Is48hrsOver;

                                        // This mapping repeats the one in FillParkingSession; keep
                                        // both in step when a field or rule changes. Unlike that
                                        // one it does not re-expand the rows in ParkingIdsActive.
                                        var model = new ParkingSessionViewModel()
                                        {
                                            EntryDate = item.EntryTime == null ? "" : Helper.ReturnDateInMonthName(item.EntryTime.GetValueOrDefault()),
                                            ParkingId = item.Id,
                                            ZoneName = item.ZoneName,
                                            EntryTime = Convert.ToString(item.EntryTime),
                                            LicensePlate = item.LicensePlate,
                                            ExitTime = Convert.ToString(item.ExitTime).ToString(),
                                            Amount = Convert.ToString(item.Amount) + " NOK",
                                            TotalAmount = (decimal)item.Amount - (decimal)(item.IsPaid || item.Amount <= 0 || item.Is48hrsOver ? 0 : item.ParkingStartFee.GetValueOrDefault()),
                                            TransactionFee = Convert.ToString(item.TransactionFee) + " NOK",
                                            HasTransactionFee = item.TransactionFee == null ? false : true,
                                            PaymentStatus = item.PaymentStatusName.ToLower() == "paid" ? SelriTorResource.Paid : SelriTorResource.Unpaid,
                                            PaymentType = item.PaymentTypeName.ToLower() == "nets" ? SelriTorResource.CreditCard : item.PaymentTypeName,
                                            IsvisiablePaymentStatus = item.Amount > 0,
                                            IsVisiblePaymentType = item.PaymentTypeName.ToLower() == "app" ? false : true,
                                            IsVisibleReciept = !string.IsNullOrEmpty(item.Hash) && (item.IsPaid && item.Amount > 0) | isBooking | isCharging,
                                            IsVisiablePay = item.IsPaid || item.Amount <= 0 || item.Is48hrsOver ? false : true,
                                            Discount = item.IsPaid || item.Amount <= 0 || item.Is48hrsOver ? "0 NOK" : (item.ParkingStartFee.HasValue ? "- " : "") + (item.ParkingStartFee.GetValueOrDefault()).ToString() + " NOK",
                                            HasDiscount = hasDiscount,
                                            HasAmountToBePaid = hasDiscount && !item.IsPaid,
                                            HasAmountPaid = hasDiscount && item.IsPaid,
                                            AmountToBePaid = !hasDiscount ? (Convert.ToString(item.Amount) + " NOK") : (Convert.ToString((item.Amount - (item.ParkingStartFee).GetValueOrDefault()) + (item.TransactionFee).GetValueOrDefault()) + " NOK"),
                                            IsVisiablePlus = IsVisiblePlus,
                                            PrintReciept = PrintReciept,
                                            Hash = item.Hash,
                                            TailTruncation = true,
                                            WordWrap = false,
                                            Wrap = (IsVisiblePlus ? (LineBreakMode.TailTruncation) : (LineBreakMode.WordWrap)),
                                            IsNotToll = item.ZoneType.GetValueOrDefault(1) != 2,
                                            EntryTimeLbl = isCharging ? SelriTorResource.Started : (item.ZoneType.GetValueOrDefault(1) != 2) ? SelriTorResource.EntryTime : SelriTorResource.Tollpass,
                                            PriceLbl = isCharging ? SelriTorResource.Price : SelriTorResource.Amount,

                                            IsCancelable = 
                                                           !isCharging
                                                           && ((item.EntryTime != null && DateTime.Now < item.EntryTime) || (item.CaptureWait)),
                                            CancelCommand = (item.SessionId == 3 && isParking) ? CancelGuestParkingCommand : CancelBookingCommand,
                                            CaptureWait = item.CaptureWait,
                                            IsBooking = isBooking,
                                            IsCharging = isCharging,
                                            IsParking = isParking,
                                            Comment = item.Comment,
                                            ShowComment = !string.IsNullOrEmpty(item.Comment),
                                            SessionIcon = isBooking ? "ic_calendar_24" : (isParking ? "ParkingSession.png" : "charging.png"),
                                            ChargedkWH = item.ChargedkWH
                                        };

                                        // Same booking rule as in FillParkingSession: cancelable
                                        // only before the exit time.
                                        if (isBooking)
                                        {
                                            model.IsCancelable = item.ExitTime > DateTime.Now;
                                        }

                                        parkingSessionCollection.Add(model);
                                    }

                                    // Unlike the sort in FillParkingSession, this one parses
                                    // EntryTime with no empty check, so a session without an entry
                                    // time makes Convert.ToDateTime throw; the catch then runs and
                                    // ParkingHistory keeps its previous rows.
                                    ParkingHistory = parkingSessionCollection.OrderByDescending(x => Convert.ToDateTime(x.EntryTime)).ToList();
                                }
                            }
                            else
                            {
                                // The missing-network case matches FillParkingSession, except that
                                // IsRefreshing was never set here.
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            IsRefreshing = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return _refreshParkingHistory;
            }
        }

        #endregion        



        #region Alert Message for Booking Cancel and Guest Parking Cancel
        /// <summary>
        /// Cleared by both remove commands; nothing else in this class sets it.
        /// </summary>
        private string alertMessage1;
        public string AlertMessage1
        {
            get { return alertMessage1; }
            set
            {
                alertMessage1 = value;
                OnPropertyChanged(nameof(AlertMessage1));
            }
        }

        /// <summary>
        /// The row chosen by the last cancel tap. CmdDecisionYes and CmdDecisionMultiple read its
        /// ParkingId, so before they run it must have been set by CancelBookingAsync or
        /// CancelGuestParkingAsync; if it is still null, the read throws and the catch handles it.
        /// </summary>
        private ParkingSessionViewModel parkingArgs;
        public ParkingSessionViewModel ParkingArgs
        {
            get { return parkingArgs; }
            set
            {
                parkingArgs = value;
                OnPropertyChanged(nameof(ParkingArgs));
            }
        }

        /// <summary>
        /// Shows the booking-cancel confirmation opened by CancelBookingAsync.
        /// </summary>
        private bool isVisiableDecisionBox;
        public bool IsVisiableDecisionBox
        {
            get => isVisiableDecisionBox;
            set
            {
                isVisiableDecisionBox = value;
                OnPropertyChanged(nameof(IsVisiableDecisionBox));
            }
        }

        /// <summary>
        /// Shows the guest-parking dialog opened by CancelGuestParkingAsync, which
        /// CmdDecisionMultiple closes on success.
        /// </summary>
        private bool isVisibleDecisionMakingBox;
        public bool IsVisibleDecisionMakingBox
        {
            get => isVisibleDecisionMakingBox;
            set
            {
                isVisibleDecisionMakingBox = value;
                OnPropertyChanged(nameof(IsVisibleDecisionMakingBox));
            }
        }

        private Command removeDecisionBox;
        /// <summary>
        /// Closes both the booking and the guest-parking dialogs and clears both messages.
        /// </summary>
        public Command RemoveDecisionBox
        {
            get
            {
                if (removeDecisionBox == null)
                {
                    removeDecisionBox = new Command(() =>
                    {
                        IsVisiableDecisionBox = false;
                        IsVisibleDecisionMakingBox = false;
                        AlertMessage = "";
                        AlertMessage1 = "";
                    });
                }
                return removeDecisionBox;
            }
        }

        private Command removeDecionBox;
        /// <summary>
        /// Closes only the booking dialog and clears the messages, leaving
        /// IsVisibleDecisionMakingBox as it is.
        /// </summary>
        public Command RemoveDecionBox
        {
            get
            {
                if (removeDecionBox == null)
                {
                    removeDecionBox = new Command(() =>
                    {
                        IsVisiableDecisionBox = false;
                        AlertMessage = "";
                        AlertMessage1 = "";
                    });
                }
                return removeDecionBox;
            }
        }

        private Command cmdDecisionYes;
        /// <summary>
        /// Confirms the booking cancellation for ParkingArgs. A false result from CancelBooking
        /// shows the generic error popup.
        /// </summary>
        public Command CmdDecisionYes
        {
            get
            {
                if (cmdDecisionYes == null)
                {
                    cmdDecisionYes = new Command(async () =>
                    {
                        try
                        {
                            // The dialog is hidden before the request, and the IsBusy flag set
                            // next makes CancelBookingAsync ignore new taps until it is cleared.
                            IsVisiableDecisionBox = false;
                            IsBusy = true;

                            if (!await SelriTorService.Booking.CancelBooking(ParkingArgs.ParkingId))
                            {
                                AlertMessage = SelriTorResource.BookParkingSomethinWentWrong;
                                IsErrorPopupView = true;
                            }

                            // The list is reloaded whether or not the cancellation succeeded, so
                            // the row reflects the server state either way.
                            RefreshParkingHistory.Execute(new object());
                            // The refresh command's async handler is not awaited by Execute, so
                            // IsBusy is cleared while the reload may still be running.
                            IsBusy = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }

                return cmdDecisionYes;
            }
        }

        private Command removePopupCmd;
        /// <summary>
        /// Closing the success popup is the only step here that reloads the list after a
        /// guest-parking cancellation.
        /// </summary>
        public Command RemovePopupCmd
        {
            get
            {
                if (removePopupCmd == null)
                {
                    removePopupCmd = new Command(() =>
                    {
                        try
                        {
                            IsSuccessPopupView = false;
                            RefreshParkingHistory.Execute(new object());
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }

                return removePopupCmd;
            }
        }

        private Command cmdDecisionMultiple;
        public Command CmdDecisionMultiple
        {
            get
            {
                if (cmdDecisionMultiple == null)
                {
                    // Stored in a Command field because Command<object> derives from Command.
                    cmdDecisionMultiple = new Command<object>(async (arg) =>
                    {
                        try
                        {
                            // The view passes "true" or "false" as a string; any other value makes
                            // bool.Parse throw, which the catch reports.
                            bool cancelAll = bool.Parse((arg as string));

                            IsBusy = true;
                            // cancelAll is passed to the server as given; the dialog chooses
                            // between cancelling the one vehicle and all of them.
                            var resp = await SelriTorService.CancelGuestParking(ParkingArgs.ParkingId, cancelAll);

                            // On failure the guest dialog stays open and the error popup shows
                            // over it, while success closes it and shows the success popup.
                            if (!resp.Success)
                            {
                                // Status code "0" means a general failure; any other failing code
                                // is shown as the cancel period being over.
                                if ((resp.StatusCode == "0"))
                                {
                                    AlertMessage = SelriTorResource.BookParkingSomethinWentWrong;
                                    IsErrorPopupView = true;
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.CancelPeriodOver;
                                    IsErrorPopupView = true;
                                }
                            }
                            else
                            {
                                IsErrorPopupView = false;
                                IsVisibleDecisionMakingBox = false;
                                IsSuccessPopupView = true;
                                AlertMessage = SelriTorResource.CancelSuccessGuestParking;
                            }

                            IsBusy = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }

                return cmdDecisionMultiple;
            }

        }

        /// <summary>
        /// Only opens the confirmation dialog; the booking is cancelled later by CmdDecisionYes.
        /// Nothing in it is awaited, so it finishes synchronously. For example, Amount "50 NOK"
        /// with a past EntryTime gives the no-refund text, while "0 NOK" or a future entry keeps
        /// the plain question.
        /// </summary>
        private async Task CancelBookingAsync(ParkingSessionViewModel arg)
        {
            // Ignored while a cancellation is in progress so a second tap cannot replace
            // ParkingArgs mid-request.
            if (IsBusy)
            {
                return;
            }

            ParkingArgs = arg;
            IsVisiableDecisionBox = true;
            AlertMessage = SelriTorResource.Areyousurewantto;

            try {
                // A booking with a positive amount whose entry time has passed gets the no-refund
                // warning instead of the plain confirmation. Amount is the display string, so "
                // NOK" is stripped before parsing; a parse failure keeps the plain message.
                if (decimal.Parse(arg.Amount.Replace(" NOK", "")) > 0 && DateTime.Parse(arg.EntryTime) <= DateTime.Now)
                {
                    AlertMessage = SelriTorResource.BookingCancelNoRefund;
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Asks the server about the guest parking before any dialog opens. IsBusy is not set
        /// during this check, so only a cancellation already in progress blocks it.
        /// </summary>
        private async Task CancelGuestParkingAsync(ParkingSessionViewModel arg)
        {
            if (IsBusy)
            {
                return;
            }

            ParkingArgs = arg;
            // The row's flags are sent with the id; the reply's Success and StatusCode decide the
            // dialog below.
            var res = await SelriTorService.CheckMultipleGuestVehicle(ParkingArgs.ParkingId, ParkingArgs.IsBooking, ParkingArgs.IsParking, ParkingArgs.IsCharging);
            // On a failed check no dialog opens and nothing is shown to the user.
            if (res.Success)
            {
                // Status code "1" means the guest parking covers several vehicles, so the dialog
                // asks whether to cancel one or all.
                CheckMultipleVehicle = res.StatusCode == "1" ? true : false;
                IsVisibleDecisionMakingBox = true;
                AlertMessage = CheckMultipleVehicle ? SelriTorResource.ConfirmMultipleOrSingle : SelriTorResource.Areyousurewantto;
            }
        }
        #endregion
    }
}
