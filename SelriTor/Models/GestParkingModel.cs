/*
 * Holds the bindable display state of one guest parking entry: visibility flags, error texts,
 * agreement limits, vehicle and owner details, and commands that outside code assigns. The class
 * has one behavior of its own, the plate lookup. TypeLicensePlate stores the entry it receives and
 * restarts a one-shot 1300 ms timer. When the timer fires, OnTypingTimerElapsed moves onto the
 * main thread and passes texts longer than four characters to GetDMVInfo. GetDMVInfo posts the
 * plate to the server and writes the reply into DMVInfo, whose setter notifies the view.
 * PlannedGuestParkings is a plain record listed in PlannedParkings.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One guest parking entry as shown in a zone list; most setters raise PropertyChanged so bound
    /// views refresh when a value is reassigned.
    /// </summary>
    public class GuestParkingModel : BindableObject
    {
        #region Variable
        /// <summary>
        /// The entry from the most recent TypeLicensePlate call. It is state shared between the
        /// command and the timer callback, and it stays null until the command runs at least once.
        /// Each new keystroke overwrites it, so the callback reads whichever entry was passed last.
        /// </summary>
        private SelriTor.Controls.BorderlessEntry LicenseInput;
        /// <summary>
        /// Backing field for the lazily created TypeLicensePlate command; null until that getter is
        /// first read.
        /// </summary>
        private Command typeLicensePlate;
        private string statusLableColor;
        /// <summary>
        /// Holds the last registry reply or message shown for the typed plate. It is written by
        /// GetDMVInfo and cleared by the command.
        /// </summary>
        private string dMVInfo;

        /// <summary>
        /// Stored and raised as given; nothing in this class reads it or derives it from the
        /// agreement fields.
        /// </summary>
        private DateTime timeBank;
        private bool allowPlannedGuestParking;
        private bool showPlannedParking;
        private bool isNotAvailableTimeBankOrCarLimit;
        private bool isVisiableComment;
        private string commentErrorMsg;
        private bool isCommentErrorMsg;
        private string plateNumberErrorMsg;
        private bool isPlateNumberErrorMsg;
        private bool isVisiableMinus;
        private bool isVisiablePlus;
        private bool isVisiableDelete;
        private bool isVisiableStartParking;
        private bool isVisiableStopParking;
        private bool showInfobtn;
        /// <summary>
        /// A label text, not a flag, despite the Show prefix; the view decides what it displays.
        /// </summary>
        private string showUnfocusedTimebankBtnLbl;
        private Command deleteVehicleCommand;
        private string vehicleId;
        private string firstName;
        private string lastName;
        private string agreementDetailId;
        private string makeofVehicle;
        private string model;
        private string message;
        private string icon;
        private string expenderText;
        private bool _viewMoreVisiable;
        private string _actionColor;
        private string _action;
        /// <summary>
        /// The agreement limits are nullable and stored exactly as assigned. Nothing here checks
        /// ranges or combines them, so null and zero stay distinct for the view.
        /// </summary>
        private int? agreementTimebankMinutes;
        private int? agreementTimebankPeriodMinutes;
        private int? agreementMaxParkingTimeMinutes;
        private int? agreementMaxParkingTimePeriodMinutes;
        private int? agreementTimebankTypeId;
        private DateTime? maxParkingRenewalDate;
        private string maxParkingRemainingMsg;
        /// <summary>
        /// Nullable bool, so bindings can see three states: true, false, or not yet set.
        /// </summary>
        private bool? isMaxParkingLessRemaining;
        private int guestParkingId;
        private string zone;
        private int zoneId;
        private string agreement;
        private string carLimit;
        private string plateNumber;
        private string comment;
        private string status;
        private string remainingTime;
        private string focusedRemainingTimebank;
        private string unfocusedRemainingTimebank;
        private bool showUnfocusedRemainingTimebank;
        private Command cmdOnDetailCommand;
        private Command editGuestParkingCmd;
        private Command deleteGuestParkingCmd;
        private Command startPaidGuestParking;
        private Command startExtraPaidGuestParking;
        /// <summary>
        /// Debounces plate typing: 1300 ms after the last keystroke the registry lookup runs once.
        /// </summary>
        private System.Timers.Timer licensePlateTypingTimer = new System.Timers.Timer(1300);
        #endregion

        #region Construtor
        /// <summary>
        /// The setters called here raise PropertyChanged before any view is bound, which only fires
        /// with no listeners attached.
        /// </summary>
        public GuestParkingModel()
        {
            // Every new entry starts in the start-parking state with the plus icon visible and the
            // expander collapsed.
            ActionColor = "#007BFF";
            Action = "Start Parking";
            // Written to the field, not the property, so no notification is raised; the view reads
            // the value when it binds.
            expenderText = SelriTor.Resources.SelriTorResource.ShowMore;
            this.ImageExpender = "PlushBlack.png";
            IsVisiablePlus = true;
            // Replaces the timer created by the field initializer, so only this instance is the
            // one that gets the handler and is stopped and restarted.
            licensePlateTypingTimer = new System.Timers.Timer(1300);
            // Without AutoReset false the lookup would repeat every 1300 ms while the entry is
            // open.
            licensePlateTypingTimer.AutoReset = false; // only run once
            // Subscribed once per instance, only on the timer created just above; the
            // field-initializer timer never gets a handler.
            licensePlateTypingTimer.Elapsed += OnTypingTimerElapsed;
        }
        #endregion

        /// <summary>
        /// Created once on first access and then reused, so bindings always get the same Command
        /// instance.
        /// </summary>
        public Command TypeLicensePlate
        {
            get
            {
                // The null-coalescing assignment builds the command on the first read and returns
                // the cached instance afterwards.
                return typeLicensePlate ??
                          (typeLicensePlate = new Command(req =>
                          {
                              try
                              {
                                  // The check is on the vehicle model field, not the entry; only
                                  // when it is non-null is the previous registry text cleared
                                  // before a new lookup.
                                  if (model != null)
                                  {
                                      // Clearing through the property raises PropertyChanged, so
                                      // the old registry text disappears while the new lookup
                                      // waits.
                                      DMVInfo = string.Empty;
                                  }
                                  // The command parameter must be the BorderlessEntry itself; any
                                  // other type throws here and is passed to the global handler.
                                  LicenseInput = (SelriTor.Controls.BorderlessEntry)req;

                                  // Stop and restart the timer whenever there is input
                                  licensePlateTypingTimer.Stop();
                                  // Stop then Start restarts the full 1300 ms wait, so only a
                                  // pause in typing triggers the lookup.
                                  licensePlateTypingTimer.Start();
                              }
                              catch (Exception ex)
                              {
                                  // Any failure in this block ends here, including a failed cast
                                  // of the command parameter; the timer is then left as it was.
                                  Utility.Helper.GlobalErrorTrashing(ex);
                              }
                          }));
            }
        }

        /// <summary>
        /// Runs on a timer thread, so the entry text and the lookup are moved onto the UI thread.
        /// </summary>
        void OnTypingTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // BeginInvokeOnMainThread only queues the work and returns, so the timer thread never
            // waits for the lookup.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Plates of four characters or fewer never trigger a lookup; a null Text or
                    // null entry throws and is only written to the console.
                    if (LicenseInput.Text.Length > 4)
                    {
                        // For example, a text of "ABC1234" has 7 characters, which is more than 4,
                        // so the lookup runs. The call is not awaited, so the handler returns at
                        // once.
                        GetDMVInfo(LicenseInput.Text);
                    }
                }

                catch (Exception ex)
                {
                    // Only exceptions thrown before GetDMVInfo reaches its first await land here;
                    // the entry itself is left untouched.
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }
        /// <summary>
        /// Async void: the caller cannot await it, and an exception from the request is not caught
        /// by the try block in the timer handler.
        /// </summary>
        public async void GetDMVInfo(string LicensePlate)
        {
            // Posts the plate string to the endpoint and expects a plain string reply. If two
            // lookups overlap, the one that finishes last decides what DMVInfo shows.
            var DMVResponse = await SelriTor.APIServices.SelriTorService.DoPostAsync<string,string>("api/HomeAPI/CheckDMVForLicense", LicensePlate);
            // "error" leaves DMVInfo unchanged; "notfound" gets a localized message; any other
            // reply is shown as received.
            if (DMVResponse != "error" && DMVResponse != "notfound")
            {
                // Any other reply, including an empty string, replaces the registry text as
                // received.
                DMVInfo = DMVResponse;
            }
            // This check and the one above can never both be true, so at most one assignment runs
            // per reply.
            if (DMVResponse == "notfound")
            {
                DMVInfo = Resources.SelriTorResource.DMVNotFound;
            }
            
            
        }
        public string StatusLableColor
        {
            get { return statusLableColor; }
            set
            {
                statusLableColor = value;
                OnPropertyChanged("StatusLableColor");
            }
        }
        /// <summary>
        /// The view's registry line binds here. It is set empty when typing resumes and filled when
        /// a reply arrives.
        /// </summary>
        public string DMVInfo
        {
            get { return dMVInfo; }
            set
            {
                dMVInfo = value;
                OnPropertyChanged("DMVInfo");
            }
        }
        /// <summary>
        /// Auto-property with no change notification; a bound view will not update when it is set
        /// after binding.
        /// </summary>
        public bool IsVisibleTimeBank
        {
            // Set from outside; because it raises no notification, its value should be in place
            // before the view binds.
            get;
            set;
        }
        /// <summary>
        /// Another auto-property without notification; a change after binding is not seen by the
        /// view.
        /// </summary>
        public bool PaidGuestParkingAllowed { get; set; }
        public DateTime TimeBank
        {
            get
            {
                return timeBank;
            }
            set
            {
                // The setter stores the value and notifies without comparing it to the old one, so
                // reassigning an equal value still raises the event.
                timeBank = value;
                OnPropertyChanged("TimeBank");
            }
        }
        public bool AllowPlannedGuestParking
        {
            get { return allowPlannedGuestParking; }
            set
            {
                allowPlannedGuestParking = value;
                OnPropertyChanged("AllowPlannedGuestParking");
            }
        }
        /// <summary>
        /// Plain List with no notification; adding or removing items does not refresh a bound list,
        /// only a new list assigned before binding shows.
        /// </summary>
        public List<PlannedGuestParkings> PlannedParkings { get; set; }

        public bool ShowPlannedParking
        {
            get { return showPlannedParking; }
            set
            {
                showPlannedParking = value;
                OnPropertyChanged("ShowPlannedParking");
            }
        }
        /// <summary>
        /// A flag the view uses to show or hide content; the condition behind it is computed
        /// outside this class.
        /// </summary>
        public bool IsNotAvailableTimeBankOrCarLimit
        {
            get { return isNotAvailableTimeBankOrCarLimit; }
            set
            {
                isNotAvailableTimeBankOrCarLimit = value;
                OnPropertyChanged("IsNotAvailableTimeBankOrCarLimit");
            }
        }
        public bool IsVisiableComment
        {
            get { return isVisiableComment; }
            set
            {
                isVisiableComment = value;
                OnPropertyChanged("IsVisiableComment");
            }
        }
        /// <summary>
        /// The error text and its visibility flag are separate properties, so callers must set both
        /// to show or clear a comment error.
        /// </summary>
        public string CommentErrorMsg
        {
            get { return commentErrorMsg; }
            set
            {
                commentErrorMsg = value;
                OnPropertyChanged("CommentErrorMsg");
            }
        }
        public bool IsCommentErrorMsg
        {
            get { return isCommentErrorMsg; }
            set
            {
                isCommentErrorMsg = value;
                OnPropertyChanged("IsCommentErrorMsg");
            }
        }
        /// <summary>
        /// Paired with IsPlateNumberErrorMsg in the same way as the comment error pair above.
        /// </summary>
        public string PlateNumberErrorMsg
        {
            get { return plateNumberErrorMsg; }
            set
            {
                plateNumberErrorMsg = value;
                OnPropertyChanged("PlateNumberErrorMsg");
            }
        }
        public bool IsPlateNumberErrorMsg
        {
            get { return isPlateNumberErrorMsg; }
            set
            {
                isPlateNumberErrorMsg = value;
                OnPropertyChanged("IsPlateNumberErrorMsg");
            }
        }
        /// <summary>
        /// Set only in the constructor here and raises no notification, so later changes are not
        /// seen by bindings.
        /// </summary>
        public string ImageExpender
        {
            get; set;
        }
        public bool IsVisiableMinus
        {
            get { return isVisiableMinus; }
            set
            {
                isVisiableMinus = value;
                OnPropertyChanged("IsVisiableMinus");
            }
        }
        /// <summary>
        /// True from the constructor; IsVisiableMinus starts false, so only the plus icon shows at
        /// first.
        /// </summary>
        public bool IsVisiablePlus
        {
            get { return isVisiablePlus; }
            set
            {
                isVisiablePlus = value;
                OnPropertyChanged("IsVisiablePlus");
            }
        }
        /// <summary>
        /// Assigned by outside code; with no notification, a command set after binding will not
        /// reach the button.
        /// </summary>
        public Command ViewMoreCommand
        {
            get; set;
        }
        public bool IsVisiableDelete
        {
            get { return isVisiableDelete; }
            set
            {
                isVisiableDelete = value;
                OnPropertyChanged("IsVisiableDelete");
            }
        }
        public bool IsVisiableStartParking
        {
            get { return isVisiableStartParking; }
            set
            {
                isVisiableStartParking = value;
                OnPropertyChanged("IsVisiableStartParking");
            }
        }
        public bool IsVisiableStopParking
        {
            get { return isVisiableStopParking; }
            set
            {
                isVisiableStopParking = value;
                OnPropertyChanged("IsVisiableStopParking");
            }
        }
        public bool ShowInfobtn
        {
            get { return showInfobtn; }
            set
            {
                showInfobtn = value;
                OnPropertyChanged("ShowInfobtn");
            }
        }
        public string ShowUnfocusedTimebankBtnLbl
        {
            get { return showUnfocusedTimebankBtnLbl; }
            set
            {
                showUnfocusedTimebankBtnLbl = value;
                OnPropertyChanged("ShowUnfocusedTimebankBtnLbl");
            }
        }
        /// <summary>
        /// Like StopCommand and StartCommand below, this is a plain auto-property, so these
        /// commands must be set before binding.
        /// </summary>
        public Command ShowTimebankInfo
        {
            get; set;
        }
        public Command StopCommand
        {
            get; set;
        }
        public Command StartCommand
        {
            get; set;
        }
        /// <summary>
        /// Neither this nor VehicleId raises PropertyChanged, so they must be set before the view
        /// binds.
        /// </summary>
        public Command DeleteVehicleCommand
        {
            get
            {
                return deleteVehicleCommand;
            }
            set
            {
                deleteVehicleCommand = value;
            }
        }
        public string VehicleId
        {
            get { return vehicleId; }
            set
            {
                vehicleId = value;
            }
        }
        /// <summary>
        /// FirstName, LastName and the vehicle fields that follow are display data only; the plate
        /// lookup neither reads nor writes them.
        /// </summary>
        public string FirstName
        {
            get { return firstName; }
            set
            {
                firstName = value;
                OnPropertyChanged("FirstName");
            }
        }
        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                OnPropertyChanged("LastName");
            }
        }
        public string AgreementDetailId
        {
            get { return agreementDetailId; }
            set
            {
                agreementDetailId = value;
                OnPropertyChanged("AgreementDetailId");
            }
        }
        public string MakeofVehicle
        {
            get { return makeofVehicle; }
            set
            {
                makeofVehicle = value;
                OnPropertyChanged("MakeofVehicle");
            }
        }
        /// <summary>
        /// Its backing field decides whether TypeLicensePlate clears DMVInfo. A null model keeps
        /// the old registry text while typing.
        /// </summary>
        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                OnPropertyChanged("Model");
            }
        }
        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }
        public string Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }
        /// <summary>
        /// The constructor sets the initial text straight on the field; later changes go through
        /// this setter and refresh the view.
        /// </summary>
        public string ExpenderText
        {
            get { return expenderText; }

            set
            {
                expenderText = value;
                OnPropertyChanged("ExpenderText");
            }
        }
        public bool ViewMoreVisiable
        {
            get => _viewMoreVisiable;
            set
            {
                _viewMoreVisiable = value;
                OnPropertyChanged("ViewMoreVisiable");
            }
        }
        /// <summary>
        /// Holds a hex color string such as "#007BFF" from the constructor. Turning the text into a
        /// color is left to the binding.
        /// </summary>
        public string ActionColor
        {
            get => _actionColor;
            set
            {
                _actionColor = value;
                OnPropertyChanged("ActionColor");
            }
        }
        /// <summary>
        /// Starts as "Start Parking"; outside code changes it together with ActionColor to switch
        /// the button state.
        /// </summary>
        public string Action
        {
            get => _action;
            set
            {
                _action = value;
                OnPropertyChanged("Action");
            }
        }

        public int? AgreementTimebankMinutes
        {
            get { return agreementTimebankMinutes; }
            set
            {
                agreementTimebankMinutes = value;
                OnPropertyChanged("AgreementTimebankMinutes");
            }
        }
        public int? AgreementTimebankPeriodMinutes
        {
            get { return agreementTimebankPeriodMinutes; }
            set
            {
                agreementTimebankPeriodMinutes = value;
                OnPropertyChanged("AgreementTimebankPeriodMinutes");
            }
        }
        public int? AgreementMaxParkingTimeMinutes
        {
            get { return agreementMaxParkingTimeMinutes; }
            set
            {
                agreementMaxParkingTimeMinutes = value;
                OnPropertyChanged("AgreementMaxParkingTimeMinutes");
            }
        }
        public int? AgreementMaxParkingTimePeriodMinutes
        {
            get { return agreementMaxParkingTimePeriodMinutes; }
            set
            {
                agreementMaxParkingTimePeriodMinutes = value;
                OnPropertyChanged("AgreementMaxParkingTimePeriodMinutes");
            }
        }
        public int? AgreementTimebankTypeId
        {
            get { return agreementTimebankTypeId; }
            set
            {
                agreementTimebankTypeId = value;
                OnPropertyChanged("AgreementTimebankTypeId");
            }
        }
        /// <summary>
        /// Nullable, so an entry with no renewal date keeps null instead of a default date.
        /// </summary>
        public DateTime? MaxParkingRenewalDate
        {
            get { return maxParkingRenewalDate; }
            set
            {
                maxParkingRenewalDate = value;
                OnPropertyChanged("MaxParkingRenewalDate");
            }
        }
        /// <summary>
        /// A text prepared elsewhere; this class never derives it from MaxParkingRenewalDate or the
        /// limits.
        /// </summary>
        public string MaxParkingRemainingMsg
        {
            get { return maxParkingRemainingMsg; }
            set
            {
                maxParkingRemainingMsg = value;
                OnPropertyChanged("MaxParkingRemainingMsg");
            }
        }
        public bool? IsMaxParkingLessRemaining
        {
            get { return isMaxParkingLessRemaining; }
            set
            {
                isMaxParkingLessRemaining = value;
                OnPropertyChanged("IsMaxParkingLessRemaining");
            }
        }
        /// <summary>
        /// An int with no nullable form, so an entry without an id reads 0.
        /// </summary>
        public int GuestParkingId
        {
            get { return guestParkingId; }
            set
            {
                guestParkingId = value;
                OnPropertyChanged("GuestParkingId");
            }
        }
        public string Zone
        {
            get { return zone; }
            set
            {
                zone = value;
                OnPropertyChanged("Zone");
            }
        }
        /// <summary>
        /// Kept next to the Zone name; the two are set independently and nothing here keeps them
        /// consistent.
        /// </summary>
        public int ZoneId
        {
            get { return zoneId; }
            set
            {
                zoneId = value;
                OnPropertyChanged("ZoneId");
            }
        }
        public string Agreement
        {
            get { return agreement; }
            set
            {
                agreement = value;
                OnPropertyChanged("Agreement");
            }
        }
        /// <summary>
        /// Stored as text, not a number, so any count formatting happens before assignment.
        /// </summary>
        public string CarLimit
        {
            get { return carLimit; }
            set
            {
                carLimit = value;
                OnPropertyChanged("CarLimit");
            }
        }
        /// <summary>
        /// This is separate from the entry's text. The lookup reads LicenseInput.Text, so this
        /// property may differ from what was sent to the registry.
        /// </summary>
        public string PlateNumber
        {
            get { return plateNumber; }
            set
            {
                plateNumber = value;
                OnPropertyChanged("PlateNumber");
            }
        }
        public string Comment
        {
            get { return comment; }
            set
            {
                comment = value;
                OnPropertyChanged("Comment");
            }
        }
        /// <summary>
        /// Status text only; the color shown with it comes from StatusLableColor, which must be set
        /// separately.
        /// </summary>
        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// These four call OnPropertyChanged, so bound views refresh and show the new text when a
        /// value is reassigned.
        /// </summary>
        public string RemainingTime
        {
            get { return remainingTime; }
            set { remainingTime = value; OnPropertyChanged(); }
        }

        public string FocusedRemainingTimebank
        {
            get { return focusedRemainingTimebank; }
            set { focusedRemainingTimebank = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Paired with ShowUnfocusedRemainingTimebank, which decides whether this text is shown at
        /// all.
        /// </summary>
        public string UnfocusedRemainingTimebank
        {
            get { return unfocusedRemainingTimebank; }
            set { unfocusedRemainingTimebank = value; OnPropertyChanged(); }
        }
        public bool ShowUnfocusedRemainingTimebank
        {
            get { return showUnfocusedRemainingTimebank; }
            set { showUnfocusedRemainingTimebank = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The parameterless OnPropertyChanged uses the caller member name, so the property name is
        /// filled in automatically.
        /// </summary>
        public Command CmdOnDetailCommand
        {
            get { return cmdOnDetailCommand; }
            set { cmdOnDetailCommand = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The edit and delete commands are assigned from outside, and replacing one after binding
        /// updates the bound button.
        /// </summary>
        public Command EditGuestParkingCmd
        {
            get { return editGuestParkingCmd; }
            set { editGuestParkingCmd = value; OnPropertyChanged(); }
        }

        public Command DeleteGuestParkingCmd
        {
            get { return deleteGuestParkingCmd; }
            set { deleteGuestParkingCmd = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The paid-start commands are supplied from outside. The PaidGuestParkingAllowed flag is
        /// not consulted here before exposing them.
        /// </summary>
        public Command StartPaidGuestParking
        {
            get
            {
                return startPaidGuestParking;
            }
            set
            {
                startPaidGuestParking = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Separate from StartPaidGuestParking, so the view can bind the two actions to different
        /// controls.
        /// </summary>
        public Command StartExtraPaidGuestParking
        {
            get
            {
                return startExtraPaidGuestParking;
            }
            set
            {
                startExtraPaidGuestParking = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// A scheduled parking slot; either time may be null, and nothing here raises change
    /// notifications.
    /// </summary>
    public class PlannedGuestParkings
    {
        /// <summary>
        /// Identifies the slot; only the code that builds these items gives it meaning.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// With StartTime and EndTime both nullable, a slot may lack either end, so the view must
        /// handle null values.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Each slot carries its own delete command, set by whoever builds the list.
        /// </summary>
        public Command DeletePlannedParking { get; set; }
        /// <summary>
        /// A label text prepared by the builder of the list; nothing here derives it from the
        /// times.
        /// </summary>
        public string EntryLbl { get; set; }
    }
}
