/*
 * Shows the signed-in user's guest vehicles grouped by zone, reloads them on a repeating timer,
 * and lets the user start, stop, plan or delete guest parkings and open the paid parking pages.
 * Each reload fetches the list from SelriTorService, keeps the raw rows in LocalParkingDetails and
 * merges them into ParkingDetails through BindData. BindData builds each row's status, colour,
 * time bank text and button flags from ReturnBoolTimeBank and ReturnStatus, which write shared
 * view-model fields that BindData then copies onto the row, so those calls must run first for each
 * row. Start and stop either act at once or first open a popup whose date and time properties
 * StartGuestParking and StopGuestParking later read. Deletes go through one decision box whose
 * meaning is chosen by CmdDecisionType, and each successful change triggers another reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.Utility.Constants;
using Constants = SelriTor.Utility.Constants;
using SelriTor.Resources;
using AppResources = SelriTor.Resources.SelriTorResource;
using Xamarin.Forms;
using Helper = SelriTor.Utility.Helper;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views.PaidGuestParking;
using SelriTor.Views;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// View model for the guest vehicle page. Members used here but not declared, such as IsBusy,
    /// AlertMessage, IsErrorPopupView, IsSuccessPopupView, InfoTitle, InfoMessage and
    /// ShowInformationPopup, come from the base class chain. Most private fields below back a
    /// bindable property and raise its change notification through the setter.
    /// </summary>
    public class GuestVehicleViewModal : GuestParkingViewModel
    {
        /// <summary>
        /// Scratch flag written by ReturnStatus for the row being bound and copied onto that row by
        /// BindData. BindData's car limit pass can later set the row's own flag to true.
        /// </summary>
        private bool isNotAvailableTimeBankOrCarLimit;
        private bool isLimitErrorPopupView;
        private bool isBusy2;
        private bool visibleMinus;
        private bool isVisiableTimeBankRenew;
        private string imageExpender;
        private string alertMessageGuestParking;
        private string guestParkingPopRemainingTime;
        /// <summary>
        /// Renewal moment parsed by ReturnBoolTimeBank from the text after the comma in a
        /// remaining-time message. It stays default(DateTime) when that text has no second part.
        /// </summary>
        private DateTime timeBankRenew;
        /// <summary>
        /// Chooses what CmdDecisionYes does when the shared decision box is confirmed. 0 deletes
        /// the vehicle held in GuestParking, and 1 deletes the planned parking held in
        /// PlannedGuestParking.
        /// </summary>
        private int cmdDecisionType;
        private PlannedGuestParkings plannedGuestParking;
        /// <summary>
        /// First comma part of the last remaining-time message, written by ReturnBoolTimeBank.
        /// BindData reads this backing field right after that call.
        /// </summary>
        private string remainingTime;
        private bool isVisableGuestParkingDecisionPopUp;
        private bool isVisableStartGuestParkingPopUp;
        private bool isVisableStopGuestParkingPopUp;
        private string popRemainingTime;
        private bool isVisiableDecisionBox;
        /// <summary>
        /// Row chosen by StartParking or StopParking. The popup buttons and
        /// StartExtraPaidGuestParking act on it after the popup closes.
        /// </summary>
        private GuestParkingModel selectedStartGuestParking;
        private GuestZoneModel selectedPaidGuestParking;
        private GuestParkingModel guestParkingExtra;
        /// <summary>
        /// StartGuestParking and StopGuestParking combine each date with its time of day into one
        /// DateTime and drop the seconds.
        /// </summary>
        private TimeSpan startGuestParkingTime;
        private DateTime startGuestParkingDate;
        private TimeSpan endGuestParkingTime;
        private DateTime endGuestParkingDate;
        private bool isPlanGuestInfoVisible;
        private bool isPlanGuestStartVisible;
        private bool isPlanGuestStopVisible;
        /// <summary>
        /// Colour key set by ReturnStatus. BindData copies it onto the row it is binding.
        /// </summary>
        public string StatusLableColor { get; set; }

        /// <summary>
        /// Sets the default expand and popup flags, then queues the login lookup and timer start on
        /// the UI thread. Device.StartTimer fires its first tick only after one interval, so the
        /// list is not loaded here. The first load comes from that tick or from LoadItemCommand.
        /// </summary>
        public GuestVehicleViewModal()
        {
            try
            {
                VisiablePlus = true;
                IsVisibleNoRecords = false;
                IsLimitErrorPopupView = false;              
                // The queued work runs after the constructor has returned, so the base members it
                // touches are already set up.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        FillLoginID();
                        // The interval comes from the RefreshTimeInMilisecond constant. Timeloop
                        // returns true, so the timer keeps firing for as long as the app runs.
                        Device.StartTimer(TimeSpan.FromMilliseconds(Constants.Constants.RefreshTimeInMilisecond), Timeloop);
                        IsBusy = false;
                    }
                    catch (Exception ec)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }
            );

            }
            catch (Exception ex)
            {
                // Errors thrown while queuing the work are shown in a plain alert instead of going
                // to the global handler.
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Test", ex.Message.ToString(), "Cancel");
            }
        }
        public bool IsNotAvailableTimeBankOrCarLimit
        {
            get { return isNotAvailableTimeBankOrCarLimit; }
            set
            {
                isNotAvailableTimeBankOrCarLimit = value;
                OnPropertyChanged("IsNotAvailableTimeBankOrCarLimit");
            }
        }
        public bool IsLimitErrorPopupView
        {
            get { return isLimitErrorPopupView; }
            set { isLimitErrorPopupView = value; OnPropertyChanged("IsLimitErrorPopupView"); }
        }
        public bool IsBusy2
        {
            get { return isBusy2; }
            set { isBusy2 = value; OnPropertyChanged("IsBusy2"); }
        }

        public bool VisibleMinus { get => visibleMinus; set { visibleMinus = value; OnPropertyChanged("VisibleMinus"); } }
        public bool IsVisiableTimeBankRenew { get => isVisiableTimeBankRenew; set { isVisiableTimeBankRenew = value; OnPropertyChanged("IsVisiableTimeBankRenew"); } }

        /// <summary>
        /// Has no change notification. It is only read when BindData builds a new row, which copies
        /// it into IsVisiablePlus.
        /// </summary>
        public bool VisiablePlus { get; set; }
        public string ImageExpender { get => imageExpender; set { imageExpender = value; OnPropertyChanged("ImageExpender"); } }
        public string AlertMessageGuestParking
        {
            get { return alertMessageGuestParking; }
            set { alertMessageGuestParking = value; OnPropertyChanged("AlertMessageGuestParking"); }
        }
        public string GuestParkingPopRemainingTime
        {
            get => guestParkingPopRemainingTime;
            set
            {
                guestParkingPopRemainingTime = value;
                OnPropertyChanged("GuestParkingPopRemainingTime");
            }
        }
        /// <summary>
        /// Set only by ReturnBoolTimeBank. BindData copies it into each row's TimeBank and formats
        /// it as dd/MM/yyyy, HH:mm in the remaining-time label.
        /// </summary>
        public DateTime TimeBankRenew

        {
            get => timeBankRenew;
            set { timeBankRenew = value; OnPropertyChanged("TimeBankRenew"); }
        }
        public int CmdDecisionType { get => cmdDecisionType; set { cmdDecisionType = value; OnPropertyChanged("CmdDecisionType"); } }
        /// <summary>
        /// Planned parking waiting for delete confirmation. DeletePlannedParking sets it and
        /// DeletePlannedParkingSend reads its Id.
        /// </summary>
        public PlannedGuestParkings PlannedGuestParking
        {
            get => plannedGuestParking;
            set { plannedGuestParking = value; OnPropertyChanged("PlannedGuestParking"); }
        }
        public string RemainingTime
        {
            get => remainingTime;
            set { remainingTime = value; OnPropertyChanged("RemainingTime"); }
        }

        public bool IsVisableGuestParkingDecisionPopUp { get => isVisableGuestParkingDecisionPopUp; set
            {
                isVisableGuestParkingDecisionPopUp = value;
                OnPropertyChanged("IsVisableGuestParkingDecisionPopUp");
            }
        }
        public bool IsVisableStartGuestParkingPopUp
        {
            get => isVisableStartGuestParkingPopUp; set
            {
                isVisableStartGuestParkingPopUp = value;
                OnPropertyChanged("IsVisableStartGuestParkingPopUp");
            }
        }

        public bool IsVisableStopGuestParkingPopUp
        {
            get => isVisableStopGuestParkingPopUp; set
            {
                isVisableStopGuestParkingPopUp = value;
                OnPropertyChanged("IsVisableStopGuestParkingPopUp");
            }
        }

        public string PopRemainingTime { get => popRemainingTime; set { popRemainingTime = value; OnPropertyChanged("PopRemainingTime"); } }

        public bool IsVisiableDecisionBox { get => isVisiableDecisionBox; set { isVisiableDecisionBox = value; OnPropertyChanged("IsVisiableDecisionBox"); } }

        public GuestParkingModel SelectedStartGuestParking { get => selectedStartGuestParking; set { selectedStartGuestParking = value; OnPropertyChanged("SelectedStartGuestParking"); } }
        public GuestZoneModel SelectedPaidGuestParking { get => selectedPaidGuestParking; set { selectedPaidGuestParking = value; OnPropertyChanged("SelectedPaidGuestParking"); } }
        public GuestParkingModel GuestParkingExtra { get => guestParkingExtra; set { guestParkingExtra = value; OnPropertyChanged("GuestParkingExtra"); } }
        public TimeSpan StartGuestParkingTime { get => startGuestParkingTime; set { startGuestParkingTime = value; OnPropertyChanged("StartGuestParkingTime"); } }
        public DateTime StartGuestParkingDate { get => startGuestParkingDate; set { startGuestParkingDate = value; OnPropertyChanged("StartGuestParkingDate"); } }
        public TimeSpan EndGuestParkingTime { get => endGuestParkingTime; set { endGuestParkingTime = value; OnPropertyChanged("EndGuestParkingTime"); } }
        public DateTime EndGuestParkingDate { get => endGuestParkingDate; set { endGuestParkingDate = value; OnPropertyChanged("EndGuestParkingDate"); } }

        public bool IsPlanGuestInfoVisible { get => isPlanGuestInfoVisible; set { isPlanGuestInfoVisible = value; OnPropertyChanged("IsPlanGuestInfoVisible"); } }
        public bool IsPlanGuestStartVisible { get => isPlanGuestStartVisible; set { isPlanGuestStartVisible = value; OnPropertyChanged("IsPlanGuestStartVisible"); } }
        public bool IsPlanGuestStopVisible { get => isPlanGuestStopVisible; set { isPlanGuestStopVisible = value; OnPropertyChanged("IsPlanGuestStopVisible"); } }

        /// <summary>
        /// Static, so every instance shares the last login read by FillLoginID.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }

        private string searchText;
        /// <summary>
        /// FillGuestVehicleAsync reads this on every reload to filter the new rows. It is only
        /// updated by SearchData.
        /// </summary>
        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                OnPropertyChanged("SearchText");
            }
        }
        private bool isVisiableDeleteParking;
        public bool IsVisiableDeleteParking
        {
            get { return isVisiableDeleteParking; }
            set { isVisiableDeleteParking = value; OnPropertyChanged("IsVisiableDeleteParking"); }
        }
        private bool isVisiablestartParking;
        public bool IsVisiablestartParking
        {
            get { return isVisiablestartParking; }
            set { isVisiablestartParking = value; OnPropertyChanged("IsVisiablestartParking"); }
        }
        private bool isVisiablestopParking;
        public bool IsVisiablestopParking
        {
            get { return isVisiablestopParking; }
            set { isVisiablestopParking = value; OnPropertyChanged("IsVisiablestopParking"); }
        }

        private ObservableCollection<GuestZoneModel> parkingDetails;
        /// <summary>
        /// Zones currently shown, each holding its parking rows. BindData updates this collection
        /// in place, so rows that are already bound keep their object identity and expand state
        /// between reloads.
        /// </summary>
        public ObservableCollection<GuestZoneModel> ParkingDetails
        {
            get
            {
                return parkingDetails;
            }
            set
            {
                parkingDetails = value;
                OnPropertyChanged("ParkingDetails");
            }
        }
        List<GuestParkingVehicleListResponse> localParkingDetails;
        /// <summary>
        /// Unfiltered list from the last successful fetch. SearchData filters this cached list
        /// without sending a new request.
        /// </summary>
        public List<GuestParkingVehicleListResponse> LocalParkingDetails
        {
            get
            {
                return localParkingDetails;
            }
            set
            {
                localParkingDetails = value;
                OnPropertyChanged("LocalParkingDetails");
            }
        }

        /// <summary>
        /// Timer callback. Each tick queues a reload on the UI thread and returns at once, so a
        /// tick does not wait for the previous reload to finish. Returning true keeps
        /// Device.StartTimer repeating.
        /// </summary>
        private bool Timeloop()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await FillGuestVehicleAsync();
                    IsBusy = false;
                }
                catch (Exception ec)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ec);
                }
            }
            );
            return true;
        }

        /// <summary>
        /// Restores the stored login. The JSON kept under "UserData" is deserialized, and its user
        /// id and role id are copied into SelriTorService's static fields, which the start, stop
        /// and delete requests read. When nothing is stored, the previous values stay as they were.
        /// </summary>
        public void FillLoginID()
        {
            string tempdata = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(tempdata))
            {
                LoginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(tempdata);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// Fetches the vehicle list with the SelriTorService login ids and stores it in
        /// LocalParkingDetails. Unlike FillGuestVehicleAsync, it does not call BindData, so
        /// ParkingDetails is not rebuilt from the new data here.
        /// </summary>
        public async Task RefreshGuestVehicleAsync()
        {
            ObservableCollection<GuestParkingModel> parking = new ObservableCollection<GuestParkingModel>();
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    LoginRequestModal loginModal = new LoginRequestModal();
                    loginModal.LoginUserId = SelriTorService.loginUserId;
                    loginModal.LoginUserRoleId = SelriTorService.loginUserRoleId;
                    // IsBusy2 drives a second busy indicator that is separate from IsBusy, which
                    // the timer tick toggles.
                    IsBusy2 = true;
                    var data1 = await SelriTorService.GuestVehicleList(loginModal);
                    LocalParkingDetails = data1;
                    localParkingDetails.OrderBy(x => x.Status = 1);
                    foreach (var item in ParkingDetails)
                    {
                        item.Parkings.OrderBy(x => x.Status = Constants.Constants.Ongoing);
                    }
                    ParkingDetails.OrderBy(x => x.ZoneName);

                    IsBusy2 = false;
                }
                else
                {
                    // When offline, the no-internet popup opens and the cached data stays as it
                    // was.
                    AlertMessage = AppResources.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ec)
            {
                IsBusy2 = false;
                Helper.GlobalErrorTrashing(ec);
            }
        }

        /// <summary>
        /// Loads the list and rebinds the rows that match the current search text. Without the
        /// filter, each timer tick would show unfiltered results while a search is active. Nothing is
        /// requested while no user id is stored.
        /// </summary>
        public async Task FillGuestVehicleAsync()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    // The request is skipped while Helper holds no login user id. In that case
                    // ParkingDetails keeps its old rows and no error is shown.
                    string tempdata = Helper.LoginUserId;
                    if (!string.IsNullOrEmpty(tempdata))
                    {
                        LoginRequestModal loginModal = new LoginRequestModal();
                        loginModal.LoginUserId = Helper.LoginUserId;
                        loginModal.LoginUserRoleId = Helper.LoginUserRoleId;
                        // Unlike the start, stop and delete calls, which use the SelriTorService
                        // statics, this call takes its ids from Helper.
                        var data1 = await SelriTorService.GuestVehicleList(loginModal);
                        // The unfiltered list is cached before filtering so that SearchData can
                        // apply a different search later without a new request.
                        LocalParkingDetails = data1;
                        // The current search text is applied to the new rows before they are
                        // merged, so rows that are already bound keep their expand state.
                        BindData(string.IsNullOrWhiteSpace(SearchText) ? data1 : MatchingSearch(data1, SearchText));
                    }
                }
                else
                {
                    AlertMessage = AppResources.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ec)
            {
                Helper.GlobalErrorTrashing(ec);
            }
        }

        /// <summary>
        /// Returns true when the text is non-empty. For example, null and "" give false, while " "
        /// gives true because whitespace counts as content. BindData uses it to show the comment
        /// line.
        /// </summary>
        public bool ReturnBoolWhenStringEmpty(string data)
        {
            bool isVisiableComment = false;
            if (string.IsNullOrEmpty(data))
            {
                isVisiableComment = false;
            }
            else
            {
                isVisiableComment = true;
            }
            return isVisiableComment;
        }

        /// <summary>
        /// Splits a remaining-time message on commas. For example, "a, b" becomes ["a", " b"] with
        /// the space kept on the second part, and null or "" gives an empty array.
        /// </summary>
        public string[] BreakRemainingTimeMsg(string RemainingTime)
        {
            string[] remainigArray;
            if (!string.IsNullOrEmpty(RemainingTime))
            {
                remainigArray = RemainingTime.Split(',');
            }
            else
            {
                remainigArray = new string[0];
            }
            return remainigArray;
        }

        /// <summary>
        /// Interprets a row's remaining-time message and returns whether its time bank should show.
        /// It also writes RemainingTime, and in the non-unlimited case TimeBankRenew, as side
        /// effects that BindData copies onto the row.
        /// </summary>
        public bool ReturnBoolTimeBank(string RemainingTime)
        {
            bool isVisibleTimeBank = false;
            // A message equal to the Unlimited constant hides the time bank and is stored whole as
            // RemainingTime. TimeBankRenew is left as it was in this case.
            if (!string.IsNullOrEmpty(RemainingTime) && RemainingTime == Constants.Constants.Unlimited)
            {
                isVisibleTimeBank = false;
                this.RemainingTime = RemainingTime;
            }
            else
            {
                isVisibleTimeBank = true;
                // Any other message, including null, is split. "<n>, yyyy-MM-dd HH:mm" gives
                // RemainingTime "<n>" and a parsed renewal time, while null gives RemainingTime ""
                // and TimeBankRenew default(DateTime).
                var tempdata = BreakRemainingTimeMsg(RemainingTime);
                this.RemainingTime = tempdata.Length > 0 ? Convert.ToString(tempdata[0]) : string.Empty;
                // The format begins with a space because Split leaves the space after the comma on
                // the second part. A second part in any other shape makes ParseExact throw, and
                // the exception goes up through BindData to the caller's catch.
                TimeBankRenew = tempdata.Length > 1 ? DateTime.ParseExact(tempdata[1], " yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) : default(DateTime);
            }
            return isVisibleTimeBank;
        }

        /// <summary>
        /// Merges server rows into ParkingDetails. A zone is found or created by ZoneName, and a
        /// row is matched by VehicleId and either updated in place or built new. Rows no longer in
        /// the data are then pruned, and start and stop are hidden where a zone is at its car
        /// limit. Per row, ReturnBoolTimeBank and ReturnStatus must run before the lines that copy
        /// the fields they write.
        /// </summary>
        private void BindData(List<GuestParkingVehicleListResponse> data)
        {
            // A null collection is created on first use. SearchData clears the collection instead,
            // so every row is rebuilt.
            if (ParkingDetails == null)
                ParkingDetails = new ObservableCollection<GuestZoneModel>();

            foreach (var item in data)
            {
                // Zones are matched by exact name. PaidGuestParkingAllowed is set on a zone only
                // when it is created and is not refreshed later.
                var zone = ParkingDetails.Where(x => x.ZoneName == item.ZoneName).FirstOrDefault();
                if (zone == null)
                {
                    zone = new GuestZoneModel() { Parkings = new ObservableCollection<GuestParkingModel>(), ZoneName = item.ZoneName, PaidGuestParkingAllowed = item.PaidGuestParkingAllowed ?? false };
                    ParkingDetails.Add(zone);

                }

                // Rows are keyed by the server Id converted to a string, which is the same value
                // stored in VehicleId when a row is created.
                var park = zone.Parkings.Where(x => x.VehicleId == Convert.ToString(item.Id)).FirstOrDefault();
                if (park != null)
                {

                    // This call sets remainingTime and TimeBankRenew, which the next two lines
                    // copy, so it must come first.
                    park.IsVisibleTimeBank = ReturnBoolTimeBank(item.RemainingMsg);
                    park.RemainingTime = remainingTime;
                    park.TimeBank = TimeBankRenew;
                    // The status text is derived from the first part of the remaining message. The
                    // max parking message is passed only when a renewal date exists, and an empty
                    // string is passed otherwise. ReturnStatus also sets StatusLableColor and the
                    // visibility fields copied below.
                    park.Status = ReturnStatus(item.Status, BreakRemainingTimeMsg(item.RemainingMsg).FirstOrDefault(), item.MaxParkingRenewalDate.HasValue ? item.MaxParkingRemainingMsg : "", item.PaidGuestParkingAllowed ?? false);
                    park.StatusLableColor = StatusLableColor;
                    park.Comment = item.Comment;
                    park.CarLimit = Convert.ToString(item.CarLimit);
                    park.IsVisiableStartParking = isVisiablestartParking;
                    park.IsVisiableStopParking = isVisiablestopParking;
                    park.IsNotAvailableTimeBankOrCarLimit = isNotAvailableTimeBankOrCarLimit;
                    park.IsVisiableDelete = isVisiableDeleteParking;
                    // The info button is hidden only when the remaining text is exactly
                    // "Unlimited".
                    park.ShowInfobtn = remainingTime == "Unlimited" ? false : true;
                    park.IsVisiableComment = ReturnBoolWhenStringEmpty(item.Comment);
                    park.ShowTimebankInfo = ShowTimebankInfo;
                    // Planned parkings are rebuilt as new objects on every reload. A planned start
                    // earlier than now gets the entered label, and a later one gets the entry
                    // label.
                    park.ShowPlannedParking = item.PlannedGuestParkings.Count() > 0 ? true : false;
                    park.AllowPlannedGuestParking = item.AllowPlannedGuestParking ?? false;
                    park.MaxParkingRemainingMsg = item.MaxParkingRemainingMsg;
                    park.MaxParkingRenewalDate = item.MaxParkingRenewalDate;
                    park.PaidGuestParkingAllowed = item.PaidGuestParkingAllowed ?? false;
                    park.PlannedParkings = item.PlannedGuestParkings.Count() > 0 ? item.PlannedGuestParkings.Select(x => new PlannedGuestParkings() { DeletePlannedParking = DeletePlannedParking, Id = x.Id, StartTime = x.StartTime, EndTime = x.EndTime, EntryLbl = x.StartTime < DateTime.Now ? AppResources.GuestparkingEntered : AppResources.GuestparkingEntry }).ToList() : null;
                    // "error" leaves the row's previous DMV text unchanged, "notfound" shows the
                    // localized not-found text, and any other value is shown as sent.
                    if (item.DMVInfo != "error" && item.DMVInfo != "notfound")
                    {
                        park.DMVInfo = item.DMVInfo;
                    }
                    if (item.DMVInfo == "notfound")
                    {
                        park.DMVInfo = AppResources.DMVNotFound;
                    }
                    // Removing and re-adding the same object raises remove and add notifications,
                    // so a bound list redraws the row, which also moves to the end of its zone.
                    zone.Parkings.Remove(park);
                    zone.Parkings.Add(park);

                    // For example, a remaining time of "5" gives "5 {HoursLeft} {Until}
                    // dd/MM/yyyy, HH:mm" with TimeBank filled in. "Unlimited" gives the localized
                    // unlimited text followed by HoursLeft, with no date.
                    var TimebankRemainLable = $"{(park.RemainingTime == "Unlimited" ? AppResources.Unlimited : park.RemainingTime)} {AppResources.HoursLeft}{(park.RemainingTime == "Unlimited" ? "" : " " + AppResources.Until + " " + park.TimeBank.ToString("dd/MM/yyyy, HH:mm"))}";

                    // GetValueOrDefault gives DateTime.MinValue when there is no renewal date.
                    // This text is only shown when a date exists, as checked below.
                    var TimebankRemainLableUnfocusedState = $"{park.MaxParkingRemainingMsg} {AppResources.HoursLeft} {AppResources.Until} {park.MaxParkingRenewalDate.GetValueOrDefault().ToString("dd/MM/yyyy, HH:mm")}";
                    

                    // Both limits show only when a renewal date exists and
                    // IsMaxParkingLessRemaining has a value. A false value puts the time bank text
                    // in front, and a true value puts the max parking text in front.
                    if (park.MaxParkingRenewalDate != null && park.IsMaxParkingLessRemaining != null)
                    {
                        park.ShowUnfocusedRemainingTimebank = true;
                        if (park.IsMaxParkingLessRemaining == false)
                        {
                            park.FocusedRemainingTimebank = TimebankRemainLable;
                            park.UnfocusedRemainingTimebank = TimebankRemainLableUnfocusedState;
                        }
                        else
                        {
                            park.UnfocusedRemainingTimebank = TimebankRemainLable;
                            park.FocusedRemainingTimebank = TimebankRemainLableUnfocusedState;
                        }
                        // Whichever text ended up unfocused gets the two explanation lines
                        // prepended, each followed by a blank line.
                        park.UnfocusedRemainingTimebank = AppResources.UnfocusedTimebankLine1 + Environment.NewLine + Environment.NewLine + AppResources.UnfocusedTimebankLine2 + Environment.NewLine + Environment.NewLine + park.UnfocusedRemainingTimebank;
                    }
                    else
                    {
                        park.FocusedRemainingTimebank = TimebankRemainLable;
                        park.ShowUnfocusedRemainingTimebank = false;
                    }
                }
                else
                {
                     // A new row gets the command instances of this view model, so its buttons
                     // call back here with the row as argument. It also gets the agreement minute
                     // values that ShowTimebankInfo formats.
                     park = new GuestParkingModel()
                    {
                        PlateNumber = item.PlateNumber,
                        Zone = item.ZoneName,
                        IsVisibleTimeBank = ReturnBoolTimeBank(item.RemainingMsg),
                        TimeBank = TimeBankRenew,
                        RemainingTime = remainingTime,
                        Status = ReturnStatus(item.Status, BreakRemainingTimeMsg(item.RemainingMsg).FirstOrDefault(), item.MaxParkingRenewalDate.HasValue?item.MaxParkingRemainingMsg : "", item.PaidGuestParkingAllowed ?? false),
                        StatusLableColor = StatusLableColor,
                        Comment = item.Comment,
                        CarLimit = Convert.ToString(item.CarLimit),
                        ViewMoreCommand = ViewMoreCommand,
                        IsVisiableStartParking = isVisiablestartParking,
                        IsVisiableStopParking = isVisiablestopParking,
                        IsNotAvailableTimeBankOrCarLimit = isNotAvailableTimeBankOrCarLimit,
                        IsVisiableDelete = isVisiableDeleteParking,
                        Agreement = item.AgreementName,
                        AgreementMaxParkingTimeMinutes = item.AgreementMaxParkingTimeMinutes,
                        AgreementMaxParkingTimePeriodMinutes = item.AgreementMaxParkingTimePeriodMinutes,
                        AgreementTimebankMinutes = item.AgreementTimebankMinutes,
                        AgreementTimebankPeriodMinutes = item.AgreementTimebankPeriodMinutes,
                        AgreementTimebankTypeId = item.AgreementTimebankTypeId,
                        StartCommand = StartParking,
                        StartPaidGuestParking = StartPaidGuestParking,
                        StartExtraPaidGuestParking = StartExtraPaidGuestParking,
                        StopCommand = StopParking,
                        ShowTimebankInfo = ShowTimebankInfo,
                        ShowInfobtn = remainingTime == "Unlimited" ? false : true,
                        ImageExpender = ImageExpender,
                        IsVisiableComment = ReturnBoolWhenStringEmpty(item.Comment),
                        DeleteVehicleCommand = DeleleVehicleCommand,
                        VehicleId = Convert.ToString(item.Id),
                        AgreementDetailId = Convert.ToString(item.AgreementDetailId),
                        IsVisiableMinus = VisibleMinus,
                        IsVisiablePlus = VisiablePlus,
                        ViewMoreVisiable = false,
                        ShowPlannedParking = item.PlannedGuestParkings.Count() > 0 ? true : false,
                        AllowPlannedGuestParking = item.AllowPlannedGuestParking ?? false,
                        MaxParkingRemainingMsg = item.MaxParkingRemainingMsg,
                        MaxParkingRenewalDate = item.MaxParkingRenewalDate,
                        ShowUnfocusedTimebankBtnLbl = AppResources.ShowMore.ToLower(),
                        IsMaxParkingLessRemaining = item.IsMaxParkingLessRemaining,
                        PlannedParkings = item.PlannedGuestParkings.Count() > 0 ? item.PlannedGuestParkings.Select(x => new PlannedGuestParkings() { DeletePlannedParking = DeletePlannedParking, Id = x.Id, StartTime = x.StartTime, EndTime = x.EndTime, EntryLbl = x.StartTime < DateTime.Now ? AppResources.GuestparkingEntered : AppResources.GuestparkingEntry }).ToList() : null, PaidGuestParkingAllowed = item.PaidGuestParkingAllowed ?? false,
                    };

                    // A row that can neither start nor stop, as with a quarantined row, hides its
                    // time bank. This check runs only when the row is created.
                    if (!park.IsVisiableStartParking && !park.IsVisiableStopParking)
                        park.IsVisibleTimeBank = false;

                    var  TimebankRemainLable = $"{(park.RemainingTime == "Unlimited" ? AppResources.Unlimited : park.RemainingTime)} {AppResources.HoursLeft}{(park.RemainingTime == "Unlimited" ? "" : " " + AppResources.Until + " " + park.TimeBank.ToString("dd/MM/yyyy, HH:mm"))}";

                    var  TimebankRemainLableUnfocusedState = $"{park.MaxParkingRemainingMsg} {AppResources.HoursLeft} {AppResources.Until} {park.MaxParkingRenewalDate.GetValueOrDefault().ToString("dd/MM/yyyy, HH:mm")}";


                    if (park.MaxParkingRenewalDate != null && park.IsMaxParkingLessRemaining != null)
                    {
                        park.ShowUnfocusedRemainingTimebank = true;
                        if (park.IsMaxParkingLessRemaining == false)
                        {
                            park.FocusedRemainingTimebank = TimebankRemainLable;
                            park.UnfocusedRemainingTimebank = TimebankRemainLableUnfocusedState;
                        }
                        else
                        {
                            park.UnfocusedRemainingTimebank = TimebankRemainLable;
                            park.FocusedRemainingTimebank = TimebankRemainLableUnfocusedState;
                        }
                        park.UnfocusedRemainingTimebank = AppResources.UnfocusedTimebankLine1 + Environment.NewLine + Environment.NewLine + AppResources.UnfocusedTimebankLine2 + Environment.NewLine + Environment.NewLine + park.UnfocusedRemainingTimebank;
                    }
                    else
                    {
                        park.FocusedRemainingTimebank = TimebankRemainLable;
                        park.ShowUnfocusedRemainingTimebank = false;
                    }
                    if (item.DMVInfo != "error" && item.DMVInfo != "notfound")
                    {
                        park.DMVInfo = item.DMVInfo;
                    }
                    if (item.DMVInfo == "notfound")
                    {
                        park.DMVInfo = AppResources.DMVNotFound;
                    }
                    // New rows are added at the end of their zone.
                    zone.Parkings.Add(park);
                }
            }
            // Prunes rows whose vehicle id is missing from the data that was just bound. The loop
            // walks a ToList copy because removing items from a collection while enumerating it
            // throws. Zones left empty stay in ParkingDetails.
            foreach (var item in ParkingDetails)
            {
                foreach (var park in item.Parkings.ToList())
                {
                    if (!data.Where(x => Convert.ToString(x.Id) == park.VehicleId).Any())
                    {
                        item.Parkings.Remove(park);

                    }
                }
                item.Parkings.OrderBy(x => x.Status = Constants.Constants.Ongoing);
            }

            ParkingDetails.OrderBy(x => x.Parkings.Any(y => y.Status == Constants.Constants.Ongoing)).ThenBy(x => x.ZoneName);


            // Enforces each zone's car limit. When the number of Ongoing rows in a zone reaches a
            // row's CarLimit, every row that is not ongoing loses both start and stop. For
            // example, with CarLimit "2" and two Ongoing rows, a stopped third row cannot start. A
            // CarLimit that is not a whole number makes int.Parse throw and stops the pass.
            foreach (var item in ParkingDetails)
            {
                foreach (var item1 in item.Parkings)
                {
                    if (item.Parkings.Count(x => x.Status == AppResources.Ongoing) >= int.Parse(item1.CarLimit) && ((item1.Status != AppResources.Ongoing)))
                    {
                        item1.IsVisiableStartParking = false;
                        item1.IsVisiableStopParking = false;
                        // The row's limit flag is set only when the row allows paid guest parking.
                        if (item1.PaidGuestParkingAllowed)
                            item1.IsNotAvailableTimeBankOrCarLimit = true;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a server status to localized text. As side effects, it sets StatusLableColor and
        /// the start, stop, delete and limit flags for BindData to copy onto the row being bound.
        /// </summary>
        public string ReturnStatus(int statusCode, string RemainingTime, string RemainingMaxTime, bool PaidGuestParkingAllowed)
        {
            string status = string.Empty;
            // Status 1 is Ongoing: only stop is available and the limit flag is cleared.
            if (statusCode == 1)
            {
                status = AppResources.Ongoing;
                StatusLableColor = Constants.Constants.StatusOngoingColor;
                IsVisiablestopParking = true;
                IsVisiablestartParking = false;
                IsVisiableDeleteParking = false;
                IsNotAvailableTimeBankOrCarLimit = false;
            }
            else
            {
                IsVisiablestopParking = false;
                IsVisiableDeleteParking = true;

                // A row that is not ongoing is stopped and can start again only when it has
                // remaining time and neither the remaining time nor the max remaining time equals
                // the ZeroHour constant. A null or empty remaining time falls through to
                // quarantined.
                if (!string.IsNullOrEmpty(RemainingTime) && RemainingTime != Constants.Constants.ZeroHour && (RemainingMaxTime != Constants.Constants.ZeroHour))
                {
                    status = AppResources.stopped;
                    StatusLableColor = Constants.Constants.StatusStopColor;
                    IsVisiablestartParking = true;
                    IsNotAvailableTimeBankOrCarLimit = false;
                }
                else
                {
                    IsVisiablestartParking = false;
                    // When paid guest parking is not allowed, the limit flag keeps whatever value
                    // earlier calls left.
                    if (PaidGuestParkingAllowed)
                        IsNotAvailableTimeBankOrCarLimit = true;
                    StatusLableColor = Constants.Constants.StatusQuarantinedColor;
                    status = AppResources.Quarantined;
                }

            }
            return status;
        }


        /// <summary>
        /// Applies a search. The text is stored, the shown zones are cleared and everything is
        /// rebuilt from the cached list, filtered when the text is not blank. Clearing first means
        /// every row is recreated, so expand state is lost. While the cache is null or empty,
        /// nothing happens, not even the SearchText update.
        /// </summary>
        public void SearchData(string searchtext)
        {
            try
            {
                if (LocalParkingDetails != null && LocalParkingDetails.Count > 0)
                {
                    SearchText = searchtext;
                    if (string.IsNullOrWhiteSpace(searchtext))
                    {
                        if (ParkingDetails != null)
                        {
                            ParkingDetails.Clear();
                        }
                        BindData(LocalParkingDetails);
                    }
                    else
                    {
                        if (ParkingDetails != null)
                        {
                            ParkingDetails.Clear();
                        }
                        List<GuestParkingVehicleListResponse> data = MatchingSearch(LocalParkingDetails, searchtext);
                        BindData(data);
                    }
                }
            }
            catch (Exception ec)
            {
                Helper.GlobalErrorTrashing(ec);
            }
        }

        /// <summary>
        /// The rows whose plate number or comment contains the search text, ignoring case.
        /// </summary>
        private static List<GuestParkingVehicleListResponse> MatchingSearch(List<GuestParkingVehicleListResponse> data, string searchtext)
        {
            // Both sides are lower-cased, so a search for "ab" matches the plate "XAB12". A null
            // comment is skipped instead of being searched.
            string searchCase = searchtext.ToLower();
            return data.Where(x => (x.PlateNumber.ToLower().Contains(searchCase)) || (x.Comment!=null && x.Comment.ToLower().Contains(searchCase))).ToList();
        }

        Command loadItemCommand;
        /// <summary>
        /// Command that reloads the list once, in the same way as a timer tick but awaited inside
        /// the command.
        /// </summary>
        public Command LoadItemCommand
        {
            get
            {
                return loadItemCommand ?? (loadItemCommand = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await FillGuestVehicleAsync();
                        IsBusy = false;
                    }
                    catch (Exception ec)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command removeStartParking;
        /// <summary>
        /// Closes the guest parking decision popup without any request.
        /// </summary>
        public Command RemoveStartParking
        {
            get
            {
                return removeStartParking ?? (removeStartParking = new Command(() =>
                {
                    try
                    {
                        IsVisableGuestParkingDecisionPopUp = false;

                    }
                    catch (Exception ec)
                    {
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command startParkingCmdDecisionYes;
        /// <summary>
        /// Closes the decision popup only when the network is available. Otherwise, the no-internet
        /// popup opens and the decision popup stays up. IsBusy2 is always cleared in the finally
        /// block.
        /// </summary>
        public Command StartParkingCmdDecisionYes
        {
            get
            {
                return startParkingCmdDecisionYes ?? (startParkingCmdDecisionYes = new Command(() =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            IsVisableGuestParkingDecisionPopUp = false;
                        }
                        else
                        {
                            IsBusy2 = false; AlertMessage = AppResources.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                    finally
                    {
                        IsBusy2 = false;
                    }
                }));
            }
        }

        Command startParkingCmdDecisionNo;
        public Command StartParkingCmdDecisionNo
        {
            get
            {
                return startParkingCmdDecisionNo ?? (startParkingCmdDecisionNo = new Command(() =>
                {
                    try
                    {
                        IsVisableGuestParkingDecisionPopUp = false;
                    }
                    catch (Exception ec)
                    {
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command removePopupCmd;
        /// <summary>
        /// Closes the success popup and the information popup together, whichever one is open.
        /// </summary>
        public Command RemovePopupCmd
        {
            get
            {
                return removePopupCmd ?? (removePopupCmd = new Command((req) =>
                {
                    IsSuccessPopupView = false;
                    ShowInformationPopup = false;

                }));
            }
        }

        Command removeDecionBox;
        public Command RemoveDecionBox
        {
            get
            {
                return removeDecionBox ?? (removeDecionBox = new Command((req) =>
                {
                    IsVisiableDecisionBox = false;
                }));
            }
        }

        Command cmdDecisionYes;
        /// <summary>
        /// Runs the action confirmed in the shared decision box, chosen by cmdDecisionType. Any
        /// value other than 0 or 1 does nothing and leaves the box open.
        /// </summary>
        public Command CmdDecisionYes
        {
            get
            {
                return cmdDecisionYes ?? (cmdDecisionYes = new Command(async () =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            if (cmdDecisionType == 0)
                            {
                                IsVisiableDecisionBox = false;

                                // GuestParking was set by DeleleVehicleCommand when the box was
                                // opened.
                                var getobj = GuestParking;
                                var parkReq = new ParkingRequest()
                                {
                                    agreementDetailId = getobj.AgreementDetailId,
                                    guestID = getobj.VehicleId,
                                    userDashboardApiRequest = new UserDashboardApiRequest()
                                    {
                                        LoginUserId = SelriTorService.loginUserId,
                                        LoginUserRoleId = SelriTorService.loginUserRoleId
                                    }
                                };
                                IsBusy2 = true;
                                var resp = await SelriTorService.DeleteParkingVehicle(parkReq);
                                IsBusy2 = false;
                                if (resp != null && resp.Success)
                                {
                                    // The row is found by reference and removed from its zone
                                    // directly, without a reload. The next timer tick brings the
                                    // list back in line with the server.
                                    var zone = ParkingDetails.Where(x => x.Parkings.Contains(getobj)).FirstOrDefault();
                                    zone.Parkings.Remove(getobj);
                                    IsRemovePopup = true;
                                }
                                else
                                {
                                    IsErrorPopupView = true;
                                    AlertMessage = AppResources.DeletebyIdFailMsg;
                                }
                            }
                            else if (cmdDecisionType == 1)
                            {
                                IsVisiableDecisionBox = false;
                                // DeletePlannedParkingSend is async void, so it runs on without
                                // being awaited and shows its own errors.
                                DeletePlannedParkingSend();
                            }
                        }
                        else
                        {
                            AlertMessage = AppResources.NoInternetAvailable;
                            IsErrorPopupView = true;
                            IsBusy2 = false;
                        }
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command cmdDecisionNo;
        /// <summary>
        /// Dismisses the decision box and leaves the pending vehicle or planned parking untouched.
        /// </summary>
        public Command CmdDecisionNo
        {
            get
            {
                return cmdDecisionNo ?? (cmdDecisionNo = new Command((req) =>
                {

                    IsVisiableDecisionBox = false;

                }));
            }
        }
        /// <summary>
        /// Formats a span as days, hours and minutes, skipping zero parts, using singular labels
        /// for 1, and separating parts with ", ". For example, 1500 minutes is 1 day, 1 hour and 0
        /// minutes, which gives "1 {OneDay}, 1 {OneHour}". Zero gives "" and seconds are ignored.
        /// </summary>
        private string FormatTimebankMinutes(TimeSpan timeSpan)
        {
            var txt = "";
            var threeparts = false;
            var daysdone = false;
            var hoursdone = false;

            if (timeSpan.Days > 0)
            {
                daysdone = true;
                var txt_day = AppResources.Days;
                if (timeSpan.Days == 1)
                    txt_day = AppResources.OneDay;

                txt = (timeSpan.Days).ToString() + " " + txt_day;
            }
            if (timeSpan.Hours > 0)
            {
                hoursdone = true;
                var txt_hour = AppResources.Hours;
                if (timeSpan.Hours == 1)
                    txt_hour = AppResources.OneHour;

                if (daysdone)
                    txt += ", ";
                txt += (timeSpan.Hours).ToString() + " " + txt_hour;
            }
            if (timeSpan.Minutes > 0)
            {
                var txt_min = AppResources.Minutes;
                if (timeSpan.Minutes == 1)
                    txt_min = AppResources.OneMinute;

                if (daysdone || hoursdone)
                    txt += ", ";
                txt += (timeSpan.Minutes).ToString() + " " + txt_min;
            }
            return txt;
        }
        Command showTimebankInfo;
        /// <summary>
        /// Builds the time bank explanation for a row and opens the information popup. The text is
        /// the time bank size and period, a sentence chosen by timebank type, a fixed part, and
        /// then a max parking paragraph when that applies.
        /// </summary>
        public Command ShowTimebankInfo
        {
            get
            {
                return showTimebankInfo ?? (showTimebankInfo = new Command((args) =>
                {
                    var obj = (args as GuestParkingModel);
                    InfoTitle = AppResources.TimebankInfoTitle;

                    // The agreement values are minutes. For example, 120 becomes "2 {Hours}", and
                    // a null value becomes 0 minutes, which formats as "".
                    var part1timestr = FormatTimebankMinutes(new TimeSpan(0, obj.AgreementTimebankMinutes.GetValueOrDefault(), 0));
                    var part2timestr = FormatTimebankMinutes(new TimeSpan(0, obj.AgreementTimebankPeriodMinutes.GetValueOrDefault(), 0));
                    InfoMessage = AppResources.TimebankInfoPart1 + part1timestr + AppResources.TimebankInfoPart2 + part2timestr + ". ";

                    // A missing type counts as type 1. Types other than 1, 2 and 3 add no type
                    // sentence.
                    if (obj.AgreementTimebankTypeId.GetValueOrDefault(1) == 1)
                        InfoMessage += AppResources.TimebankType1Info;
                    else if (obj.AgreementTimebankTypeId.GetValueOrDefault() == 2)
                        InfoMessage += AppResources.TimebankType2Info;
                    else if (obj.AgreementTimebankTypeId.GetValueOrDefault() == 3)
                        InfoMessage += AppResources.TimebankType3Info;

                    InfoMessage += AppResources.TimebankInfoPart3;

                    // The max parking paragraph is added only when both the time and its period
                    // are greater than zero.
                    if (obj.AgreementMaxParkingTimeMinutes.GetValueOrDefault() > 0 && obj.AgreementMaxParkingTimePeriodMinutes.GetValueOrDefault() > 0)
                    {
                        var part4timestr = FormatTimebankMinutes(new TimeSpan(0, obj.AgreementMaxParkingTimeMinutes.GetValueOrDefault(), 0));
                        var part5timestr = FormatTimebankMinutes(new TimeSpan(0, obj.AgreementMaxParkingTimePeriodMinutes.GetValueOrDefault(), 0));
                        InfoMessage += Environment.NewLine + Environment.NewLine + AppResources.TimebankInfoPart4 + part4timestr + AppResources.TimebankInfoPart5 + part5timestr + ". " + AppResources.TimebankInfoPart6;
                    }
                    ShowInformationPopup = true;
                }));
            }
        }

        Command viewMoreCommand;
        /// <summary>
        /// Toggles a row between its expanded and collapsed states by swapping the plus and minus
        /// icons, the expand flag and the button labels. Expanding also sets the view model's
        /// ImageExpender, which rows built later copy, and collapsing does not reset it.
        /// </summary>
        public Command ViewMoreCommand
        {
            get
            {
                return viewMoreCommand ?? (viewMoreCommand = new Command((args) =>
                {
                    var vehicle = args as GuestParkingModel;
                    if (vehicle.ViewMoreVisiable)
                    {
                        vehicle.ShowUnfocusedTimebankBtnLbl = AppResources.ShowMore.ToLower();
                        vehicle.IsVisiablePlus = true;
                        vehicle.IsVisiableMinus = false;
                        vehicle.ViewMoreVisiable = false;
                        vehicle.ExpenderText = AppResources.ShowMore;
                    }
                    else
                    {
                        vehicle.IsVisiablePlus = false;
                        vehicle.IsVisiableMinus = true;
                        ImageExpender = "MinusBlack.png";
                        vehicle.ViewMoreVisiable = true;
                        vehicle.ExpenderText = AppResources.Close;
                        vehicle.ShowUnfocusedTimebankBtnLbl = AppResources.Close.ToLower();
                    }
                }));
            }
        }

        /// <summary>
        /// Sends a stop request for a row. When the stop popup has planning turned on, the chosen
        /// end time is sent. On success, the row is marked stopped at once, a reload is started,
        /// the popup closes and a success message matching an immediate or planned stop is shown.
        /// It is async void, so callers do not wait for it.
        /// </summary>
        public async void StopGuestParking(GuestParkingModel data)
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    ParkingRequest parkReq = new ParkingRequest()
                    {
                        agreementDetailId = data.AgreementDetailId,
                        guestID = data.VehicleId,
                        userDashboardApiRequest = new UserDashboardApiRequest()
                        {
                            LoginUserId = SelriTorService.loginUserId,
                            LoginUserRoleId = SelriTorService.loginUserRoleId
                        }
                    };

                    IsBusy2 = true;

                    if (IsPlanGuestStopVisible)
                    {
                        // The date and the time of day are combined with seconds set to zero. For
                        // example, a chosen time of 14:37:45 is sent as 14:37:00 on the chosen
                        // date.
                        parkReq.endTime = new DateTime(EndGuestParkingDate.Year, EndGuestParkingDate.Month, EndGuestParkingDate.Day, EndGuestParkingTime.Hours, EndGuestParkingTime.Minutes, 0);
                        if(parkReq.endTime <= DateTime.Now)
                        {//Ignore endTime so the current parking entry gets stopped
                            parkReq.endTime = null;
                        }else
                        {
                            // A planned stop in the future keeps the selected row expanded.
                            selectedStartGuestParking.ViewMoreVisiable = true;
                            selectedStartGuestParking.IsVisiableMinus = true;
                            selectedStartGuestParking.IsVisiablePlus = false;
                        }
                    }

                    var resp = await SelriTorService.StopParking(parkReq);
                    if (resp != null && resp.Success)
                    {
                        // The row is updated locally before the reload started below has returned.
                        data.IsVisiableDelete = true;
                        data.IsVisiableStopParking = false;
                        data.StatusLableColor = Constants.Constants.StatusStopColor;
                        data.Status = AppResources.stopped;

                        // The reload is not awaited, so the popup changes below happen before
                        // fresh data arrives.
                        FillGuestVehicleAsync();
                        IsVisableStopGuestParkingPopUp = false;
                        if (parkReq.endTime == null)
                            AlertMessage = AppResources.StopguestParkingSuccMsg;
                        else
                            AlertMessage = AppResources.PlanStopGuestparkingSuccess;
                        IsSuccessPopupView = true;
                    }
                    else if (resp != null && resp.Message == Constants.Constants.TimeBankExceeded)
                    {
                        AlertMessage = AppResources.GuestParkPlanTimeBankExceeded;
                        IsErrorPopupView = true;
                    }
                    else
                    {
                        AlertMessage = AppResources.StopguestParkingConflictMsg;
                        IsErrorPopupView = true;
                    }

                    IsBusy2 = false;
                }
                else
                {
                    AlertMessage = AppResources.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ec)
            {
                IsBusy2 = false;
                IsErrorPopupView = true;
                AlertMessage = AppResources.StopguestParkingConflictMsg;
                Helper.GlobalErrorTrashing(ec);
            }
        }

        Command stopParking;
        /// <summary>
        /// Entry point for a row's stop button. Rows that allow planned parking open the stop popup
        /// with an end time preset one hour ahead and planning turned off. Other rows stop at once.
        /// GuestParkingStopPopButton later stops the row stored in SelectedStartGuestParking.
        /// </summary>
        public Command StopParking
        {
            get
            {
                return stopParking ?? (stopParking = new Command(async (args) =>
                {
                    try
                    {
                        var getobj = args as GuestParkingModel;
                        SelectedStartGuestParking = getobj;
                        IsPlanGuestStopVisible = false;

                        if (getobj.AllowPlannedGuestParking)
                        {
                            EndGuestParkingDate = DateTime.Now.AddHours(1);
                            // The time of day is taken from the preset end date. Its seconds are
                            // kept here but dropped when the request is built.
                            EndGuestParkingTime = new TimeSpan(EndGuestParkingDate.Hour, EndGuestParkingDate.Minute, EndGuestParkingDate.Second);

                            IsVisableStopGuestParkingPopUp = true;
                        }
                        else
                            StopGuestParking(getobj);
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.StopguestParkingConflictMsg;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        /// <summary>
        /// Deletes the planned parking held in PlannedGuestParking, which DeletePlannedParking set
        /// before the user confirmed. A request exception is logged and leaves resp null, which
        /// then shows the unknown-error message. A success starts a reload without waiting for it.
        /// </summary>
        public async void DeletePlannedParkingSend()
        {
            var parkReq = new DeletePlannedGuestParkingRequest()
            {
                guestParkingId = PlannedGuestParking.Id,
                userDashboardApiRequest = new UserDashboardApiRequest()
                {
                    LoginUserId = SelriTorService.loginUserId,
                    LoginUserRoleId = SelriTorService.loginUserRoleId
                }
            };

            IsBusy2 = true;
            SuccessResponse resp = null;
            try
            {
                resp = await SelriTorService.DoPostAsync<DeletePlannedGuestParkingRequest, SuccessResponse>("api/GuestParkingAPI/DeletePlannedParking", parkReq);
            }
            catch (Exception ec)
            {
                Helper.GlobalErrorTrashing(ec);
            }
            IsBusy2 = false;

            if (resp != null && resp.Success)
            {
                FillGuestVehicleAsync();
            }
            else
            {
                // A failed response with StatusCode "2" shows the authorization error, and every
                // other failure shows the unknown error.
                if (resp != null && resp.StatusCode == "2")
                {
                    AlertMessage = AppResources.AuthorizationError;
                }
                else
                {
                    AlertMessage = AppResources.UnknownError;
                }
                IsErrorPopupView = true;
            }
        }

        public GuestParkingModel GuestParkingPopDat { get; set; }
        Command deletePlannedParking;
        /// <summary>
        /// Opens the shared decision box in planned-parking mode and stores the planned parking to
        /// delete. Nothing is sent until CmdDecisionYes runs with CmdDecisionType 1.
        /// </summary>
        public Command DeletePlannedParking
        {
            get
            {
                return deletePlannedParking ?? (deletePlannedParking = new Command(async (args) =>
                {
                    try
                    {
                        CmdDecisionType = 1;
                        IsVisiableDecisionBox = true;
                        AlertMessage = AppResources.DeletePlannedParking;
                        PlannedGuestParking = (args as PlannedGuestParkings);
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.StartguestparkingFailMsg;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command startParking;
        /// <summary>
        /// Entry point for a row's start button. Rows that allow planned parking open the start
        /// popup with a start of now, an end one hour later, and both planning switches off. Other
        /// rows start at once. GuestParkingStartPopStartButton later starts the stored row.
        /// </summary>
        public Command StartParking
        {
            get
            {
                return startParking ?? (startParking = new Command((args) =>
                {
                    try
                    {
                        var obj = (args as GuestParkingModel);
                        SelectedStartGuestParking = obj;
                        IsPlanGuestStartVisible = false;
                        IsPlanGuestStopVisible = false;
                        if (obj.AllowPlannedGuestParking)
                        {
                            StartGuestParkingDate = DateTime.Now;
                            StartGuestParkingTime = new TimeSpan(StartGuestParkingDate.Hour, StartGuestParkingDate.Minute, StartGuestParkingDate.Second);

                            EndGuestParkingDate = StartGuestParkingDate.AddHours(1);
                            EndGuestParkingTime = new TimeSpan(EndGuestParkingDate.Hour, EndGuestParkingDate.Minute, EndGuestParkingDate.Second);

                            IsVisableStartGuestParkingPopUp = true;
                        }
                        else
                            StartGuestParking(obj);
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.StartguestparkingFailMsg;
                        Helper.GlobalErrorTrashing(ec);
                    }

                }));
            }
        }

        Command startPaidGuestParking;
        /// <summary>
        /// Opens the paid parking vehicle amount page for a zone passed as the argument, starting
        /// with one vehicle and not marked as a manual purchase.
        /// </summary>
        public Command StartPaidGuestParking
        {
            get
            {
                return startPaidGuestParking ?? (startPaidGuestParking = new Command(async (args) =>
                {
                    try
                    {
                        var zone = (args as GuestZoneModel);
                        SelectedPaidGuestParking = zone;

                        if (Helper.IsNetworkAvailablity())
                        {
                            IsBusy = true;
                            {
                                var paidParkingNav = new PaidGuestParkingNavigation
                                {
                                    VehicleAmounts = 1,
                                    GuestZoneParking = SelectedPaidGuestParking,
                                    OneSingleLicensePlate = false,
                                    IsManualPurchase = false
                                };

                                await App.MasterDetailPage.Detail.Navigation.PushAsync(new VehicleAmounts(paidParkingNav));
                            }
                            IsBusy = false;
                        }
                        else
                        {
                            AlertMessage = AppResources.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ec)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command startExtraPaidGuestParking;
        /// <summary>
        /// Opens the parking period page to buy extra paid parking for one plate from now, with
        /// totals starting at zero. The row comes from the argument or, when the argument is not a
        /// row, from SelectedStartGuestParking.
        /// </summary>
        public Command StartExtraPaidGuestParking
        {
            get
            {
                return startExtraPaidGuestParking ?? (startExtraPaidGuestParking = new Command(async (args) =>
                {
                    try
                    {
                        var zone = (args as GuestParkingModel);
                        if (zone == null)
                        {
                            GuestParkingExtra = SelectedStartGuestParking;
                        }
                        else
                        { 
                            GuestParkingExtra = zone;
                         }

                        if (Helper.IsNetworkAvailablity())
                        {
                            IsBusy = true;
                            {
                                var paidParkingNav = new PaidGuestParkingNavigation
                                {
                                    VehicleAmounts = 1,
                                    GuestParkingExtra = GuestParkingExtra,
                                    TotalAmount = decimal.Zero,
                                    TotalTransactionFee = decimal.Zero,
                                    FromDate = DateTime.Now,
                                    OneSingleLicensePlate = true,
                                    IsManualPurchase = false
                                };

                                await App.MasterDetailPage.Detail.Navigation.PushAsync(new ParkingPeriod(paidParkingNav));
                            }
                            IsBusy = false;
                        }
                        else
                        {
                            AlertMessage = AppResources.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ec)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        /// <summary>
        /// Sends a start request in one of three modes. It can plan a start, optionally with an end
        /// that must come after that start. It can plan only an end, which must be more than one
        /// minute ahead. Or it can start immediately. Validation failures return before IsBusy2 is
        /// set, and the popup stays open. Each known server message maps to the limit popup.
        /// </summary>
        public async void StartGuestParking(GuestParkingModel data)
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    ParkingRequest parReq = new ParkingRequest()
                    {
                        agreementDetailId = data.AgreementDetailId,
                        guestID = data.VehicleId,
                        userDashboardApiRequest = new UserDashboardApiRequest()
                        {
                            LoginUserId = SelriTorService.loginUserId,
                            LoginUserRoleId = SelriTorService.loginUserRoleId
                        }
                    };
                    if (IsPlanGuestStartVisible)
                    {
                        selectedStartGuestParking.ViewMoreVisiable = true;
                        selectedStartGuestParking.IsVisiableMinus = true;
                        selectedStartGuestParking.IsVisiablePlus = false;

                        // Seconds are dropped, so a planned start picked at the current minute is
                        // already at or before now when the reply is handled.
                        parReq.startTime = new DateTime(StartGuestParkingDate.Year, StartGuestParkingDate.Month, StartGuestParkingDate.Day, StartGuestParkingTime.Hours, StartGuestParkingTime.Minutes, 0);
                        if (IsPlanGuestStopVisible)
                        {
                            parReq.endTime = new DateTime(EndGuestParkingDate.Year, EndGuestParkingDate.Month, EndGuestParkingDate.Day, EndGuestParkingTime.Hours, EndGuestParkingTime.Minutes, 0);
                            // For example, a start of 10:00 with an end of 10:00 is rejected
                            // because the end must be strictly later.
                            if (parReq.endTime <= parReq.startTime) { 
                                IsErrorPopupView = true;
                                AlertMessage = AppResources.GuestParkPlanConflictingTime;
                                return;
                            }
                        }
                    }
                    else if (IsPlanGuestStopVisible)
                    {
                        selectedStartGuestParking.ViewMoreVisiable = true;
                        selectedStartGuestParking.IsVisiableMinus = true;
                        selectedStartGuestParking.IsVisiablePlus = false;
                        parReq.endTime = new DateTime(EndGuestParkingDate.Year, EndGuestParkingDate.Month, EndGuestParkingDate.Day, EndGuestParkingTime.Hours, EndGuestParkingTime.Minutes, 0);
                        // For example, at 09:59:30 an end of 10:00 is rejected, because 10:00 is
                        // not later than 10:00:30.
                        if (parReq.endTime <= DateTime.Now.AddMinutes(1))
                        {
                            IsErrorPopupView = true;
                            AlertMessage = AppResources.GuestParkPlanConflictingTime;
                            return;
                        }
                    }

                    IsBusy2 = true;

                    var resp = await SelriTorService.StartParking(parReq);

                    if (resp != null && resp.Success)
                    {
                        FillGuestVehicleAsync();
                        IsVisableStartGuestParkingPopUp = false;
                        // The planned message is shown only when the sent start lies in the
                        // future. An immediate start or a start in the current minute gets the
                        // started message.
                        if (parReq.startTime != null && parReq.startTime > DateTime.Now)
                            AlertMessage = AppResources.PlanguestparkingSuccMsg;
                        else
                            AlertMessage = AppResources.StartguestparkingSuccMsg;
                        IsSuccessPopupView = true;
                    }
                    else if (resp != null && resp.Message == Constants.Constants.MaxVehicleExeceed)
                    {
                        IsLimitErrorPopupView = true;
                        AlertMessage = AppResources.StartParkingMaximumNumberExceded;
                    }
                    else if (resp != null && resp.Message == Constants.Constants.TimeBankExceeded)
                    {
                        IsLimitErrorPopupView = true;
                        AlertMessage = AppResources.GuestParkPlanTimeBankExceeded;
                    }
                    else if (resp != null && resp.Message == Constants.Constants.MaxParkingAsOngoing)
                    {
                        IsLimitErrorPopupView = true;
                        AlertMessage = AppResources.GuestParkingMayOnlyHaveOneOngoing;
                    }
                    else
                    {
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.StartguestparkingFailMsg;
                    }
                    IsBusy2 = false;
                }
                else
                {
                    AlertMessage = AppResources.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ec)
            {
                IsBusy2 = false;
                IsErrorPopupView = true;
                AlertMessage = AppResources.StartguestparkingFailMsg;
                Helper.GlobalErrorTrashing(ec);
            }
        }

        Command guestParkingStopPopButton;
        /// <summary>
        /// Confirm button of the stop popup. It stops SelectedStartGuestParking using the popup's
        /// planning switch and end date and time.
        /// </summary>
        public Command GuestParkingStopPopButton
        {
            get
            {
                return guestParkingStopPopButton ?? (guestParkingStopPopButton = new Command(async (args) =>
                {
                    try
                    {
                        var temp = selectedStartGuestParking;
                        StopGuestParking(temp);
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.StopguestParkingConflictMsg;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command guestParkingStartPopStartButton;
        /// <summary>
        /// Confirm button of the start popup. It starts SelectedStartGuestParking using the popup's
        /// planning switches and dates.
        /// </summary>
        public Command GuestParkingStartPopStartButton
        {
            get
            {
                return guestParkingStartPopStartButton ?? (guestParkingStartPopStartButton = new Command(async (args) =>
                {
                    try
                    {
                        var temp = selectedStartGuestParking;
                        StartGuestParking(temp);
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.StartguestparkingFailMsg;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        public GuestParkingModel GuestParking { get; set; }
        Command deleleVehicleCommand;
        /// <summary>
        /// Opens the shared decision box in vehicle-delete mode and stores the row in GuestParking.
        /// The network is checked here and again when CmdDecisionYes runs.
        /// </summary>
        public Command DeleleVehicleCommand
        {
            get
            {
                return deleleVehicleCommand ?? (deleleVehicleCommand = new Command((args) =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            CmdDecisionType = 0;
                            IsVisiableDecisionBox = true;

                            AlertMessage = AppResources.DeleteMsg;
                            GuestParking = args as GuestParkingModel;
                        }
                        else
                        {
                            AlertMessage = AppResources.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ec)
                    {
                        IsBusy2 = false;
                        IsErrorPopupView = true;
                        AlertMessage = AppResources.DeletebyIdFailMsg;
                        Helper.GlobalErrorTrashing(ec);
                    }
                    finally
                    {
                        IsBusy2 = false;
                    }
                }));
            }
        }

        Command showPlanGuestInfo;
        /// <summary>
        /// Shows or hides the planned guest parking explanation each time it runs.
        /// </summary>
        public Command ShowPlanGuestInfo
        {
            get
            {
                return showPlanGuestInfo ?? (showPlanGuestInfo = new Command((args) =>
                {
                    try
                    {
                        IsPlanGuestInfoVisible = !IsPlanGuestInfoVisible;
                    }
                    catch (Exception ec)
                    {
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command closeErrorPopupCmd;
        /// <summary>
        /// Closes both the general error popup and the limit error popup, since StartGuestParking
        /// can open either one.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get
            {
                return closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command((args) =>
                {
                    try
                    {
                        IsErrorPopupView = false;
                        IsLimitErrorPopupView = false;
                    }
                    catch (Exception ec)
                    {
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command closeStopGuestParkingPopUp;
        public Command CloseStopGuestParkingPopUp
        {
            get
            {
                return closeStopGuestParkingPopUp ?? (closeStopGuestParkingPopUp = new Command((args) =>
                {
                    try
                    {
                        IsVisableStopGuestParkingPopUp = false;
                    }
                    catch (Exception ec)
                    {
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }
        Command closeStartGuestParkingPopUp;
        public Command CloseStartGuestParkingPopUp
        {
            get
            {
                return closeStartGuestParkingPopUp ?? (closeStartGuestParkingPopUp = new Command((args) =>
                {
                    try
                    {
                        IsVisableStartGuestParkingPopUp = false;
                    }
                    catch (Exception ec)
                    {
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }

        Command commandGuestParkingNavi;
        /// <summary>
        /// Navigates to the guest parking page on the main detail navigation stack, with IsBusy set
        /// while the page is pushed.
        /// </summary>
        public Command CommandGuestParkingNavi
        {
            get
            {
                return commandGuestParkingNavi ?? (commandGuestParkingNavi = new Command(async (req) =>
                {
                    try
                    {
                        IsBusy = true;
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new GuestParkingPage());
                        IsBusy = false;
                    }
                    catch (Exception ec)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ec);
                    }
                }));
            }
        }
    }
}
