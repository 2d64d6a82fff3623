/*
 * Drives a guest-parking time picker in which the user spins an image by dragging, moving the end
 * time of a paid parking period forward or back from its fixed start. Pan events from the
 * MR.Gestures library feed OnRotateHandle. It turns finger movement into an angle change and a
 * time step, updates ToDate on the shared PaidGuestParkingNavigation object and refreshes the
 * duration text. When the pan finishes, OnFinishRotateHandle asks the service for a price. The
 * same navigation object then goes to the plate list page or, for manual purchases, is saved as
 * sessions and wrapped in a PaidGuestParkingSession for card selection. IsBusy, IsBusy2 and
 * IsPaymentBeingCalaculated hold back commands and pan handling while work runs.
 */
using MR.Gestures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Forms;

namespace SelriTor.ViewModels.PaidGuestParking
{
    /// <summary>
    /// Carries the whole purchase state between pages; being a class, the same instance is handed
    /// to later pages, so changes made there are seen here.
    /// </summary>
    public class PaidGuestParkingNavigation
    {
        public GuestZoneModel GuestZoneParking { get; set; }
        public GuestParkingModel GuestParkingExtra { get; set; }
        /// <summary>
        /// Number of vehicles; GoToLicensePlateListPage creates one LicenseList per vehicle, and
        /// the price request sends it as the vehicle count.
        /// </summary>
        public int VehicleAmounts { get; set; }
        /// <summary>
        /// When true, every created license entry is pre-filled with GuestParkingExtra's plate, and
        /// the price request uses GuestParkingExtra's agreement id and, when there is exactly one
        /// entry, its plate.
        /// </summary>
        public bool OneSingleLicensePlate { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalTransactionFee { get; set; }
        public int? ZoneId { get; set; }
        public string PaymentBy { get; set; }
        /// <summary>
        /// Chooses between pushing the plate list page (false) and saving sessions directly, then
        /// going to card selection (true).
        /// </summary>
        public bool IsManualPurchase { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<LicenseList> LicenseLists { get; set; }
    }
    /// <summary>
    /// Result of saving sessions in a manual purchase, passed to CardSelectionPage with the ids
    /// returned by the service and the amounts from the navigation object.
    /// </summary>
    public class PaidGuestParkingSession
    {
        public List<int> ParkingSessionIds { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalTransactionFee { get; set; }
        public DateTime ToTime { get; set; }
        public PaidGuestParkingNavigation PaidGuestParking { get; set; }
    }
    public class TransactionMappingDetails
    {
        public int Id { get; set; }
        public int TransactionId { get; set; }
        public int SessionId { get; set; }
        public bool IsBooking { get; set; }
        public bool IsParking { get; set; }
        public bool IsCharging { get; set; }
    }
    public class CancelGuestParkingRequest
    {
        public int SessionId { get; set; }
        public bool CancelAll { get; set; }
    }
    public class ParkingPeriodViewModel : BaseViewModel
    {
        /// <summary>
        /// Accumulated image rotation in whole degrees; it is never reset, so the image keeps its
        /// angle across pans.
        /// </summary>
        int rotateVal;
        /// <summary>
        /// Last finger position seen in a pan; 0,0 marks that there is no previous point.
        /// CalculatePrice sets this after each price fetch, so the first event of the next pan only
        /// records a position.
        /// </summary>
        double X = 0;
        double Y = 0;

        /// <summary>
        /// Step size of the previous pan event, used to cap how fast the step can grow.
        /// </summary>
        double lastVelocity = 0;

        private bool isBusy2;
        /// <summary>
        /// Set only around GoToLicensePlateListPage's work, separate from IsBusy, which the pan
        /// handler toggles on every event.
        /// </summary>
        public bool IsBusy2
        {
            get
            {
                return isBusy2;
            }
            set
            {
                isBusy2 = value;
                OnPropertyChanged(nameof(IsBusy2));
            }
        }

        /// <summary>
        /// True while a price request is running; OnRotateHandle ignores pan movement while it is
        /// set, so ToDate cannot change under a request in flight.
        /// </summary>
        private bool isPaymentBeingCalaculated;
        private bool isTransactionFeeVisible;
        private bool isNextDay;
        private PaidGuestParkingNavigation paidGuestParking;
        private string toDateString;
        private string timePeriod;
        private string vehicleCount;
        private bool showAnimatedImage;
        private string totalAmountString;
        private string totalTransactionFeeString;
        private string dateString;

        public ParkingPeriodViewModel()
        {

        }
        public ParkingPeriodViewModel(PaidGuestParkingNavigation parameters, INavigation navigation) : base(navigation)
        {
            IsPaymentBeingCalaculated = false;
            ShowAnimatedImage = true;
            PaidGuestParking = parameters;
            VehicleCount = string.Format("{0} {1}", parameters.VehicleAmounts, SelriTorResource.Vehicles);
            // An unset end time falls back to the start, giving a zero-length period that the dial
            // then extends.
            if ((PaidGuestParking.ToDate == new DateTime()) || (PaidGuestParking.ToDate == DateTime.MinValue))
                PaidGuestParking.ToDate = parameters.FromDate;
            ToDateString = PaidGuestParking.ToDate.ToString("HH:mm");
            IsNextDay = false;
            IsTransactionFeeVisible = false;
            // Shown price is parking fee plus transaction fee, e.g. 40 + 3 gives 43 Kr; these
            // first values come from the caller until CalculatePrice replaces them.
            TotalAmountString = string.Format("{0} {1} Kr", SelriTorResource.Price, PaidGuestParking.TotalAmount + PaidGuestParking.TotalTransactionFee);
            TotalTransactionFeeString = string.Format("{0}: {1} Kr", SelriTorResource.TransactionFee, PaidGuestParking.TotalTransactionFee);
            // Static library setting, so the one-unit pan threshold stays in effect after this
            // page.
            MR.Gestures.Settings.MinimumDeltaDistance = 1;

            // Runs after construction on the UI thread so the duration text and price load without
            // blocking the constructor; exceptions are caught here because nothing awaits this
            // lambda.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    CalculateDifference();
                    // After the fallback above, ToDate is unset only when FromDate was unset too;
                    // in that case no price is requested.
                    if ((PaidGuestParking.ToDate != default) && (PaidGuestParking.ToDate != DateTime.MinValue))
                    {
                        await CalculatePrice();
                    }
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    IsPaymentBeingCalaculated = false;
                    ex.GlobalErrorTrashing();
                }
            });
        }

        public bool IsPaymentBeingCalaculated
        {
            get { return isPaymentBeingCalaculated; }
            set
            {
                isPaymentBeingCalaculated = value;
                OnPropertyChanged(nameof(IsPaymentBeingCalaculated));
            }
        }

        public bool IsTransactionFeeVisible
        {
            get { return isTransactionFeeVisible; }
            set
            {
                isTransactionFeeVisible = value;
                OnPropertyChanged(nameof(IsTransactionFeeVisible));
            }
        }

        public bool IsNextDay
        {
            get { return isNextDay; }
            set
            {
                isNextDay = value;
                OnPropertyChanged(nameof(IsNextDay));
            }
        }

        public PaidGuestParkingNavigation PaidGuestParking
        {
            get { return paidGuestParking; }
            set
            {
                paidGuestParking = value;
                OnPropertyChanged(nameof(PaidGuestParking));
            }
        }

        public string ToDateString
        {
            get { return toDateString; }
            set
            {
                toDateString = value;
                OnPropertyChanged(nameof(ToDateString));
            }
        }

        public string TimePeriod
        {
            get { return timePeriod; }
            set
            {
                timePeriod = value;
                OnPropertyChanged(nameof(TimePeriod));
            }
        }

        public string VehicleCount
        {
            get { return vehicleCount; }
            set
            {
                vehicleCount = value;
                OnPropertyChanged(nameof(VehicleCount));
            }
        }

        public bool ShowAnimatedImage
        {
            get { return showAnimatedImage; }
            set
            {
                showAnimatedImage = value;
                OnPropertyChanged(nameof(ShowAnimatedImage));
            }
        }

        public string TotalAmountString
        {
            get { return totalAmountString; }
            set
            {
                totalAmountString = value;
                OnPropertyChanged(nameof(TotalAmountString));
            }
        }

        public string TotalTransactionFeeString
        {
            get { return totalTransactionFeeString; }
            set
            {
                totalTransactionFeeString = value;
                OnPropertyChanged(nameof(TotalTransactionFeeString));
            }
        }

        public string DateString
        {
            get { return dateString; }
            set
            {
                dateString = value;
                OnPropertyChanged(nameof(DateString));
            }
        }
        /// <summary>
        /// Rebuilds DateString and TimePeriod from FromDate to ToDate. Whole days are folded into
        /// hours: 10:00 to 12:30 the next day is 1 day 2 h 30 min, shown as 26 hours, 30 minutes.
        /// Under an hour shows minutes only, and an end not after the start shows the ChooseTime
        /// prompt. IsNextDay is only ever set true here, so it stays true even if the dial is
        /// turned back to the start date.
        /// </summary>
        void CalculateDifference()
        {
            var timeSpanTemp = PaidGuestParking.ToDate - PaidGuestParking.FromDate;
            DateString = PaidGuestParking.ToDate.ToString("MM/dd/yyyy");

            if (PaidGuestParking.ToDate > PaidGuestParking.FromDate)
            {
                if (PaidGuestParking.ToDate.Date != PaidGuestParking.FromDate.Date)
                {
                    IsNextDay = true;
                }
                if (timeSpanTemp.Days != 0)
                {
                    TimePeriod = string.Format("{0} {1}, {2} {3}", (timeSpanTemp.Days * 24) + timeSpanTemp.Hours, SelriTorResource.Hours, timeSpanTemp.Minutes, SelriTorResource.Minutes);
                }
                else if (timeSpanTemp.Hours != 0)
                {
                    TimePeriod = string.Format("{0} {1}, {2} {3}", timeSpanTemp.Hours, SelriTorResource.Hours, timeSpanTemp.Minutes, SelriTorResource.Minutes);
                }
                else
                {
                    TimePeriod = string.Format("{0} {1}", timeSpanTemp.Minutes, SelriTorResource.Minutes);
                }
            }
            else
            {
                TimePeriod = SelriTorResource.ChooseTime;
            }
        }

        Command goBackPreviousPage;

        public Command GoBackPreviousPage
        {
            get
            {
                // Created once and cached; the IsBusy check drops taps while another operation
                // runs.
                return goBackPreviousPage ?? (goBackPreviousPage = new Command(async () =>
                {
                    try
                    {
                        if (!IsBusy)
                        {
                            IsBusy = true;
                            await App.MasterDetailPage.Detail.Navigation.PopAsync();
                            IsBusy = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        ex.GlobalErrorTrashing();
                    }
                }));
            }
        }
        Command goToLicensePlateListPage;
        public Command GoToLicensePlateListPage
        {
            get
            {
                return goToLicensePlateListPage ?? (goToLicensePlateListPage = new Command(async () =>
                {
                    try
                    {
                        // A running operation blocks re-entry; IsBusy2 is raised before the period
                        // check, so it is also set on the error path below.
                        if (IsBusy)
                            return;
                        IsBusy2 = true;
                        // A zero-length period is rejected with the ToDateError popup instead of
                        // continuing.
                        if (PaidGuestParking.ToDate > PaidGuestParking.FromDate)
                        {
                            IsBusy = true;
                            // Suggestion texts are each zone parking's plate, with its comment in
                            // parentheses when present, e.g. ABC123 (Visitor).
                            List<string> Plates = (PaidGuestParking.GuestZoneParking != null) ? PaidGuestParking.GuestZoneParking.Parkings.Select(p => p.PlateNumber + (!string.IsNullOrEmpty(p.Comment) ? " (" + p.Comment + ")": "")).ToList() : new List<string>();
                            // Entries are built only the first time; coming back from the plate
                            // page reuses the existing list and the plates already entered.
                            if (PaidGuestParking.LicenseLists == null || PaidGuestParking.LicenseLists.Count == 0)
                            {
                                PaidGuestParking.LicenseLists = new System.Collections.ObjectModel.ObservableCollection<LicenseList>();
                                for (var i = 0; i < PaidGuestParking.VehicleAmounts; i++)
                                {
                                    var lst = new LicenseList(i, Plates);
                                    if (PaidGuestParking.OneSingleLicensePlate)
                                    {
                                        lst.LicensePlate = PaidGuestParking.GuestParkingExtra?.PlateNumber;
                                    }
                                    PaidGuestParking.LicenseLists.Add(lst);
                                }
                                // A null ZoneId compares false here, so the vehicle lookup runs
                                // only for a positive zone id.
                                if (PaidGuestParking.ZoneId > 0)
                                {
                                    LoginRequestModal loginRequestModal = new LoginRequestModal { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId };
                                    var vehicles = await SelriTorService.DoPostAsync<LoginRequestModal, List<GetVehicleResponseModal>>("api/HomeAPI/Vehicle", loginRequestModal);
                                    if (vehicles != null)
                                    {
                                        // The user's own registered plates are offered only on the
                                        // first entry.
                                        PaidGuestParking.LicenseLists.FirstOrDefault().SuggestedLicensePlate = vehicles.Select(x => x.PlateNumber).ToList();
                                    }
                                }
                            }
                            if (!PaidGuestParking.IsManualPurchase)
                            {
                                await App.MasterDetailPage.Detail.Navigation.PushAsync(new LicensePlateList(PaidGuestParking));
                            }
                            else
                            {
                                // ConfigureAwait(true) resumes on the captured context before the
                                // navigation and popup updates below.
                                PaidGuestParkingResponse paidGuestParkingResponse = await SelriTorService.SaveGuestParkingSessions(PaidGuestParking).ConfigureAwait(true);
                                if (paidGuestParkingResponse.Success)
                                {
                                    PaidGuestParkingSession PaidGuestParkingSessionParameters = new PaidGuestParkingSession
                                    {
                                        ParkingSessionIds = paidGuestParkingResponse.ParkingIds,
                                        TotalAmount = PaidGuestParking.TotalAmount,
                                        ToTime = PaidGuestParking.ToDate,
                                        TotalTransactionFee = PaidGuestParking.TotalTransactionFee,
                                        PaidGuestParking = PaidGuestParking
                                    };
                                    await App.MasterDetailPage.Detail.Navigation.PushAsync(new CardSelectionPage(PaidGuestParkingSessionParameters));
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.PaidGuestParkingRequestFailed; IsErrorPopupView = true;
                                }
                            }
                            // Busy flags are cleared only after the page push or popup is set up;
                            // an exception skips these lines, and the catch clears the flags
                            // instead.
                            IsBusy = false;
                            IsBusy2 = false;
                        }
                        else
                        {
                            IsBusy = false;
                            IsBusy2 = false;
                            AlertMessage = SelriTorResource.ToDateError;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        IsBusy2 = false;
                        ex.GlobalErrorTrashing();
                    }
                }));
            }
        }

        Command closeErrorPopupCmd;
        public Command CloseErrorPopupCmd
        {
            get
            {
                return closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
                {
                    try
                    {
                        IsErrorPopupView = false;
                    }
                    catch (Exception ex)
                    {
                        ex.GlobalErrorTrashing();
                    }
                }));
            }
        }

        private double ToDegrees(double radians)
        {
            return radians * (180.0 / Math.PI);
        }

        public void TriggerShowAnimatedImage()
        {
            ShowAnimatedImage = true;
        }
        public void TriggerHideAnimatedImage()
        {
            ShowAnimatedImage = false;
        }

        /// <summary>
        /// Requests a price for the current period and vehicle count and updates the price texts.
        /// Without network it shows a popup and returns before any busy flag is set. If the service
        /// call throws, the busy and calculating flags stay set, so callers clear them in their
        /// catch.
        /// </summary>
        public async Task CalculatePrice()
        {
            TriggerShowAnimatedImage();
            if (!Helper.IsNetworkAvailablity())
            {
                AlertMessage = SelriTorResource.NoInternetAvailable;
                IsErrorPopupView = true;
                return;
            }
            IsBusy = true;
            IsPaymentBeingCalaculated = true;
            IsTransactionFeeVisible = false;
            // The agreement id comes from GuestParkingExtra in single-plate mode when it has one,
            // otherwise from the first zone parking. It is null if GuestZoneParking or its
            // Parkings is null. int.Parse and First throw on a non-numeric id or an empty list,
            // which reaches the caller's catch.
            PaidGuestParkingGetPrice EstimatedPriceRequest = new PaidGuestParkingGetPrice
            {
                AgreementDetailId = PaidGuestParking.OneSingleLicensePlate && !string.IsNullOrEmpty(PaidGuestParking.GuestParkingExtra?.AgreementDetailId) ? int.Parse(PaidGuestParking.GuestParkingExtra?.AgreementDetailId) : PaidGuestParking.GuestZoneParking?.Parkings?.Select(x => int.Parse(x.AgreementDetailId)).First(),
                ZoneId = PaidGuestParking.ZoneId,
                StartTime = PaidGuestParking.FromDate,
                EndTime = PaidGuestParking.ToDate,
                VehicleCount = PaidGuestParking.VehicleAmounts,
                LicensePlate = PaidGuestParking.OneSingleLicensePlate && PaidGuestParking.LicenseLists != null && PaidGuestParking.LicenseLists.Count == 1 ? PaidGuestParking.LicenseLists.FirstOrDefault().LicensePlate : ""
            };
            var paidGuestParkingGetPrice = await SelriTorService.CalculateEstimatedPrice(EstimatedPriceRequest);
            PaidGuestParking.TotalAmount = paidGuestParkingGetPrice.ParkingFee;
            PaidGuestParking.TotalTransactionFee = paidGuestParkingGetPrice.TransactionFee;

            TotalAmountString = string.Format("{0} {1} kr", SelriTorResource.Price, PaidGuestParking.TotalAmount + PaidGuestParking.TotalTransactionFee);
            TotalTransactionFeeString = string.Format("{0}: {1} kr", SelriTorResource.TransactionFee, PaidGuestParking.TotalTransactionFee);
            IsPaymentBeingCalaculated = false;
            // The fee line shows only when both fees are non-zero; a free period, or one without a
            // transaction fee, keeps it hidden.
            if (paidGuestParkingGetPrice.ParkingFee != decimal.Zero && paidGuestParkingGetPrice.TransactionFee != decimal.Zero)
            {
                IsTransactionFeeVisible = true;
            }

            IsBusy = false;
            // Clearing the finger position makes the next pan event only record a starting point
            // instead of rotating from a stale one.
            X = 0;
            Y = 0;
            lastVelocity = 0;
        }

        /// <summary>
        /// Called when a pan ends, so the price is recalculated once per gesture rather than per
        /// movement event; being async void, it must handle its own errors.
        /// </summary>
        public async void OnFinishRotateHandle(object sender, PanEventArgs e)
        {
            try
            {
                await CalculatePrice();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                IsPaymentBeingCalaculated = false;
                ex.GlobalErrorTrashing();
            }
        }

        /// <summary>
        /// Turns a point in the view into an angle around its centre. Coordinates are scaled to
        /// -0.5..0.5 with Y flipped upward, then atan2 is negated so angles grow clockwise on
        /// screen: right middle gives 0, bottom middle 90, top middle -90.
        /// </summary>
        private double CalculateAngle(double PointX,double PointY,double width,double height)
        {
            double distX = (PointX / width) - 0.5;
            double distY = (1 - (PointY / height)) - 0.5;

            return -ToDegrees(Math.Atan2(distY, distX));

        }

        /// <summary>
        /// Handles each pan movement: compares the angles of the previous and current finger
        /// points, rotates the image by the difference and moves ToDate by a time step that depends
        /// on pan speed. Clockwise movement adds time with no upper limit; anticlockwise movement
        /// subtracts it but never below FromDate.
        /// </summary>
        public async void OnRotateHandle(object sender, PanEventArgs e)
        {
            // The sender must be a ContentView wrapping an Image; any other sender throws the cast
            // exception here.
            var image = (Xamarin.Forms.Image)((Xamarin.Forms.ContentView)sender).Content;
            TriggerHideAnimatedImage();
            if (!IsPaymentBeingCalaculated)
            {
                IsBusy = true;
                var previousFingerX = X;
                var previousFingerY = Y;

                // Uses the stored previous point, which is 0,0 on the first event; that angle goes
                // unused then, because the rotation step below is skipped.
                var lastAngle = CalculateAngle(previousFingerX, previousFingerY, e.ViewPosition.Width, e.ViewPosition.Height);

                var currentFingerX = e.Touches.FirstOrDefault().X;
                var currentFingerY = e.Touches.FirstOrDefault().Y;

                ////get rotation Angle
                var movedAngle = CalculateAngle(currentFingerX, currentFingerY, e.ViewPosition.Width, e.ViewPosition.Height);

                var angleDiff = movedAngle - lastAngle;

                // Pan speed is taken as the product of both velocity components, so a purely
                // horizontal or vertical drag gives 0 and the step falls to the minimum below.
                var velocity = Math.Abs(e.Velocity.X * e.Velocity.Y);

                if (velocity > 0)
                {
                    // Computes 35000 raised to v/35000: v = 35000 gives 35000, while v = 17500
                    // gives about 187, which the floor below lifts to 1250.
                    velocity = Math.Abs(Math.Pow((Math.Exp(Math.Log(35000) / 35000)), velocity));
                }

                if (velocity < (1250))
                {
                    velocity = 1250;
                }

                if (velocity > 35000)
                {
                    velocity = 35000;
                }

                // Growth is capped at 1.3 times the previous step: a previous 2000 and a new 3000
                // become 2600, since 3000/1.3 ≈ 2308 exceeds 2000. Decreases are not limited.
                if (lastVelocity > 0)
                {
                    if (velocity / 1.3 > lastVelocity)
                    {
                        velocity = lastVelocity * 1.3;
                    }
                }

                // Step in seconds: the clamped range 1250..35000 gives about 7.4 to 206 seconds
                // per event.
                double moveSeconds = (velocity) / 170;
                // Skipped when either stored coordinate is 0, which covers the first event after a
                // reset.
                if ((X != 0) && (Y != 0))
                {
                    // Convert.ToInt32 rounds the degree difference, so moves under half a degree
                    // do not turn the image but still shift the time.
                    rotateVal += Convert.ToInt32(angleDiff);
                    await image.RotateTo(rotateVal, 1U);
                    if (angleDiff > 0)
                    {
                        PaidGuestParking.ToDate = PaidGuestParking.ToDate.AddSeconds(moveSeconds);
                    }
                    else if ((angleDiff < 0) && (PaidGuestParking.ToDate != PaidGuestParking.FromDate))
                    {
                        // Time only moves back while ToDate differs from FromDate, and any
                        // overshoot is clamped back to FromDate.
                        PaidGuestParking.ToDate = PaidGuestParking.ToDate.AddSeconds(moveSeconds * -1);
                        if (PaidGuestParking.ToDate < PaidGuestParking.FromDate)
                        {
                            PaidGuestParking.ToDate = PaidGuestParking.FromDate;
                        }
                    }
                }
                // Time text and duration are refreshed on every event, even when no step was
                // applied.
                ToDateString = PaidGuestParking.ToDate.ToString("HH:mm");
                CalculateDifference();
                X = currentFingerX;
                Y = currentFingerY;
                // Stored even on skipped events, so the growth cap compares against this event's
                // value.
                lastVelocity = velocity;
                IsBusy = false;
            }
        }
    }
}
