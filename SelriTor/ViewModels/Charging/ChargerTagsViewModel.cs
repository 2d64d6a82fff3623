/*
 * Backs a screen that lists the signed-in user's charging tags. The user can add a tag by typing
 * its serial or by reading it over NFC, and can remove a tag after a confirmation box. The
 * parameterized constructor stores references to the header, label and entry controls, then loads
 * the list on a background task through GetChargerTags. Every load, add or remove posts to the
 * charging API with login ids read from stored user data, and each successful change re-fetches
 * the list into both ChargerTags and AllChargerTags. ExpandedSerial and ExpandedScan use the
 * shared view references and keep at most one panel open; the scan panel owns the NFC listener,
 * and ScannedTag decides which input pair SaveTag reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmHelpers;
using Xamarin.Forms;
using SelriTor.ViewModels;
using SelriTor.Resources;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility;
using SelriTor.APIServices;
using SelriTor.Views.Charging;
using Plugin.NFC;

namespace SelriTor.ViewModels.Charging
{
    public class ChargerTagsViewModel : BaseViewModel
    {
        #region properties
        /// <summary>
        /// Tags currently shown: either the full list or a filtered subset built by SearchTags. The
        /// list is replaced as a whole each time, never edited in place.
        /// </summary>
        private List<ChargingTagViewModel> chargerTags;
        public List<ChargingTagViewModel> ChargerTags
        {
            get { return chargerTags; }
            set
            {
                chargerTags = value;
                OnPropertyChanged("ChargerTags");
            }
        }

        /// <summary>
        /// Full set of active tags from the last fetch. SearchTags filters from this list, so it
        /// must be reassigned whenever ChargerTags is reloaded.
        /// </summary>
        private List<ChargingTagViewModel> allChargerTags;
        public List<ChargingTagViewModel> AllChargerTags
        {
            get { return allChargerTags; }
            set
            {
                allChargerTags = value;
                OnPropertyChanged("AllChargerTags");
            }
        }

        /// <summary>
        /// Message for the add form. SaveTag validation or a failed API call sets it; it is cleared
        /// when a check passes, when a panel is toggled or when a tag is read.
        /// </summary>
        private string addSerialError;
        public string AddSerialError
        {
            get { return addSerialError; }
            set
            {
                addSerialError = value;
                OnPropertyChanged("AddSerialError");
            }
        }

        /// <summary>
        /// Visibility of the removal confirmation; CmdDecisionYes and RemoveDecionBox both hide it.
        /// </summary>
        private bool decisionBoxVisible;
        public bool DecisionBoxVisible
        {
            get { return decisionBoxVisible; }
            set
            {
                decisionBoxVisible = value;
                OnPropertyChanged("DecisionBoxVisible");
            }
        }

        /// <summary>
        /// Tag the confirmation acts on. CmdDecisionYes reads its Id, serial, description and role,
        /// so it must be set before that command runs.
        /// </summary>
        private ChargingTagViewModel deleteTag;
        public ChargingTagViewModel DeleteTag
        {
            get { return deleteTag; }
            set
            {
                deleteTag = value;
                OnPropertyChanged("DeleteTag");
            }
        }

        /// <summary>
        /// The setter restyles SerialHeader and SerialHeaderLabel directly, so those references
        /// must already be assigned; the parameterless constructor leaves them null.
        /// </summary>
        private bool expandedSerial;
        public bool ExpandedSerial
        {
            get { return expandedSerial; }
            set
            {
                expandedSerial = value;
                OnPropertyChanged("ExpandedSerial");
                if (ExpandedSerial)
                {
                    SerialHeader.BackgroundColor = Color.FromHex("#24CEA3");
                    SerialHeaderLabel.TextColor = Color.White;
                    // Opening the manual panel closes the scan panel, and that setter's false
                    // branch also stops NFC listening. ExpandedScan's false branch never sets
                    // ExpandedSerial, so the two setters cannot recurse into each other.
                    this.ExpandedScan = false;
                }
                else
                {
                    SerialHeader.BackgroundColor = Color.White;
                    SerialHeaderLabel.TextColor = Color.FromHex("#3D175C");
                }
            }
        }

        /// <summary>
        /// Setting this to true closes the manual panel. Setting it to false detaches the tag
        /// handlers and stops NFC listening before the header is restyled.
        /// </summary>
        private bool expandedScan = false;
        public bool ExpandedScan
        {
            get { return expandedScan; }
            set
            {
                expandedScan = value;
                OnPropertyChanged("ExpandedScan");
                if (ExpandedScan)
                {
                    ScanHeader.BackgroundColor = Color.FromHex("#24CEA3");
                    ScanHeaderLabel.TextColor = Color.White;
                    this.ExpandedSerial = false;
                }
                else
                {
                    // Guarded so a device without NFC never touches CrossNFC.Current. Removing
                    // handlers that were never added does nothing, so closing an unused scan panel
                    // is harmless.
                    if(CrossNFC.IsSupported && CrossNFC.Current != null)
                    {
                        CrossNFC.Current.OnTagDiscovered -= OnTagDiscovered;
                        CrossNFC.Current.OnMessageReceived -= OnTagDiscovered;
                        CrossNFC.Current.StopListening();
                    }

                    ScanHeader.BackgroundColor = Color.White;
                    ScanHeaderLabel.TextColor = Color.FromHex("#3D175C");
                }
            }
        }

        /// <summary>
        /// True once an NFC tag has been read; SaveTag then takes serial and description from
        /// ScanSerial and ScanDescription instead of the manual entries.
        /// </summary>
        private bool scannedTag = false;
        public bool ScannedTag
        {
            get { return scannedTag; }
            set
            {
                scannedTag = value;
                OnPropertyChanged("ScannedTag");
            }
        }

        /// <summary>
        /// Busy flag owned by this view model and used as a re-entry guard. The add and remove
        /// commands do nothing while it is true, and each of their exit paths sets it back to
        /// false.
        /// </summary>
        private bool localIsBusy;
        public bool LocalIsBusy
        {
            get { return localIsBusy; }
            set
            {
                localIsBusy = value;
                OnPropertyChanged("LocalIsBusy");
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Leaves every view reference null and loads nothing; the expand setters and the commands
        /// that touch controls need the other constructor.
        /// </summary>
        public ChargerTagsViewModel()
        {

        }

        /// <summary>
        /// Stores the controls before starting the load so that later setters and commands can use
        /// them. The load runs on a thread-pool task and is not awaited, so the constructor returns
        /// before any tags arrive.
        /// </summary>
        public ChargerTagsViewModel(bool checkTags, Xamarin.Forms.PancakeView.PancakeView serialHeader, Label serialHeaderLabel, Xamarin.Forms.PancakeView.PancakeView scanHeader, Label scanHeaderLabel, Controls.BorderlessEntry serialNumber, Controls.BorderlessEntry serialDescription, Label scanSerial, Controls.BorderlessEntry scanDescription)
        {
            this.SerialHeader = serialHeader;
            this.SerialHeaderLabel = serialHeaderLabel;
            this.ScanHeader = scanHeader;
            this.ScanHeaderLabel = scanHeaderLabel;
            this.SerialDescription = serialDescription;
            this.SerialNumber = serialNumber;
            this.ScanSerial = scanSerial;
            this.ScanDescription = scanDescription;
            Task.Run(() =>
            {
                this.GetChargerTags(checkTags);
            });

        }

        #endregion

        #region methods
        /// <summary>
        /// Fetches the user's tags and fills both lists. Because the method is async void, callers
        /// cannot await it. Exceptions are caught here: the catch clears both busy flags and hands
        /// the error to Helper.GlobalErrorTrashing.
        /// </summary>
        public async void GetChargerTags(bool checkTags)
        {
            try
            {
                LocalIsBusy = true;

                ScannedTag = false;

                // Login ids come from the stored UserData JSON; any failure to read them into a
                // LoginResponse throws into the catch below.
                string userData = SelriTor.Utility.Helper.GetUserData("UserData");
                var loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(userData);

                var requestModel = new UserDashboardGeneralApiRequest()
                {
                    UserRequest = new UserDashboardApiRequest
                    {
                        LoginUserId = loginResponse.data.id,
                        LoginUserRoleId = loginResponse.loginUserRoleId
                    },
                    Id = -1
                };

                var res = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ChargingTagModel>>("api/Charging/GetChargingTagsForUser", requestModel);

                // A null or empty result leaves ChargerTags and AllChargerTags as they were, which
                // is null on a first load.
                if (res != null && res.Count > 0)
                {
                    // Keeps only active tags, uppercases serials and sorts by Id descending, so
                    // ids 3, 7, 5 come out as 7, 5, 3.
                    ChargerTags = res.Where(x => x.Active == true).Select(x => new ChargingTagViewModel()
                    { Id = x.Id, Description = x.Comment, SerialNumber = x.IdTag.ToUpper(), UserRoleId = x.UserRoleId, Active = x.Active }).OrderByDescending(x => x.Id).ToList();

                    // Both properties refer to the same list. SearchTags only ever assigns a new
                    // filtered list to ChargerTags, so filtering never alters this full set.
                    AllChargerTags = ChargerTags;
                }
                else
                {
                   // With checkTags set and no tags found, the detail page is replaced with
                   // ChargerTagInfo. Navigation is queued on the main thread because this method
                   // runs on a background task. BeginInvokeOnMainThread returns at once, so IsBusy
                   // is cleared right after queuing, not after the page appears.
                   if(checkTags)
                    {
                        IsBusy = true;
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            App.MasterDetailPage.Detail = new NavigationPage(new ChargerTagInfo());
                        });
                        IsBusy = false;
                    }                   
                }

                LocalIsBusy = false;
            }
            catch (Exception e)
            {
                IsBusy = false;
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(e);
            }
        }

        /// <summary>
        /// Filters AllChargerTags by a case-insensitive substring match on description or serial;
        /// both sides are lowercased, so "ab" matches a serial stored as XAB12. search must not be
        /// null, because it is lowercased before any check. An empty search restores the full list,
        /// and before the first load the call does nothing.
        /// </summary>
        public void SearchTags(string search)
        {
            search = search.ToLower();
            if (AllChargerTags == null)
            {
                return;
            }
            if (!String.IsNullOrEmpty(search))
            {
                ChargerTags = AllChargerTags.Where(x =>
                x.Description.ToLower().Contains(search) ||
                x.SerialNumber.ToLower().Contains(search)).ToList();
            }
            else
            {
                ChargerTags = AllChargerTags;
            }
        }

        #endregion

        #region commands
        /// <summary>
        /// Confirms removal of DeleteTag. It hides the box and posts a copy of the tag with Active
        /// false to RemoveChargingTag. On success it re-fetches the list and clears the manual
        /// entry fields. Calls made while LocalIsBusy is set are ignored.
        /// </summary>
        private Command cmdDecisionYes;
        public Command CmdDecisionYes
        {
            get
            {
                return cmdDecisionYes ??
                    ( cmdDecisionYes = new Command(async () =>
                    {
                        try
                        {
                            if (!LocalIsBusy)
                            {
                                LocalIsBusy = true;
                                DecisionBoxVisible = false;

                                string userData = SelriTor.Utility.Helper.GetUserData("UserData");
                                var loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(userData);

                                // The serial sent is the uppercased form held in the view model,
                                // not the text first entered.
                                var chargingTag = new ChargingTagRequest()
                                {
                                    userDashboardApiRequest = new UserDashboardApiRequest
                                    {
                                        LoginUserId = loginResponse.data.id,
                                        LoginUserRoleId = loginResponse.loginUserRoleId
                                    },
                                    chargingTag = new ChargingTagModel
                                    {
                                        Id = DeleteTag.Id,
                                        IdTag = DeleteTag.SerialNumber,
                                        Comment = DeleteTag.Description,
                                        UserRoleId = DeleteTag.UserRoleId,
                                        Active = false
                                    }
                                };

                                var res = await SelriTorService.DoPostAsync<ChargingTagRequest, ApiResponse>("api/Charging/RemoveChargingTag", chargingTag);

                                // A null response throws here and goes to the catch, which shows
                                // the same UnknownError alert as a failed result.
                                if (res.Success)
                                {
                                    var requestModel = new UserDashboardGeneralApiRequest()
                                    {
                                        UserRequest = new UserDashboardApiRequest
                                        {
                                            LoginUserId = loginResponse.data.id,
                                            LoginUserRoleId = loginResponse.loginUserRoleId
                                        },
                                        Id = -1
                                    };

                                    // This reload has no empty-result check. Removing the last tag
                                    // leaves an empty list and stays on the page, while a null
                                    // response throws into the catch.
                                    var resTags = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ChargingTagModel>>("api/Charging/GetChargingTagsForUser", requestModel);

                                    ChargerTags = resTags.Where(x => x.Active == true).Select(x => new ChargingTagViewModel()
                                    { Id = x.Id, Description = x.Comment, SerialNumber = x.IdTag.ToUpper(), UserRoleId = x.UserRoleId, Active = x.Active }).OrderByDescending(x => x.Id).ToList();

                                    AllChargerTags = ChargerTags;

                                    // Only the manual entry fields are cleared here; the scan
                                    // fields keep their text.
                                    SerialNumber.Text = String.Empty;
                                    SerialDescription.Text = String.Empty;
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.UnknownError;
                                    IsAlertPopupView = true;
                                }

                                LocalIsBusy = false;
                            }
                        }
                        catch (Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                            AlertMessage = SelriTorResource.UnknownError;
                            IsAlertPopupView = true;
                            LocalIsBusy = false;
                        }
                    }));
            }
        }

        /// <summary>
        /// Adds a tag from whichever input pair ScannedTag selects. Validation stops at the first
        /// missing value, shows its message in AddSerialError and releases LocalIsBusy. After the
        /// add call, whether or not it succeeded, the list is re-fetched and all four inputs are
        /// cleared.
        /// </summary>
        private Command saveTag;
        public Command SaveTag
        {
            get
            {
                return saveTag ??
                    (saveTag = new Command(async () =>
                    {
                        try
                        {
                            if (!LocalIsBusy)
                            {
                                LocalIsBusy = true;
                                string serialNo = String.Empty;
                                string description = String.Empty;

                                if(ScannedTag)
                                {
                                    serialNo = ScanSerial.Text;
                                    description = ScanDescription.Text;
                                }
                                else
                                {
                                    serialNo = SerialNumber.Text;
                                    description = SerialDescription.Text;
                                }

                                // The serial is checked before the description, so when both are
                                // empty only the serial message is shown.
                                if (String.IsNullOrEmpty(serialNo))
                                {
                                    AddSerialError = SelriTorResource.ChargingTagErrorAddSerialNo;
                                    LocalIsBusy = false;
                                    return;
                                }
                                else
                                {
                                    AddSerialError = String.Empty;
                                }

                                if (String.IsNullOrEmpty(description))
                                {
                                    AddSerialError = SelriTorResource.ChargingTagErrorAddDescription;
                                    LocalIsBusy = false;
                                    return;
                                }
                                else
                                {
                                    AddSerialError = String.Empty;
                                }

                                string userData = SelriTor.Utility.Helper.GetUserData("UserData");
                                var loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(userData);

                                // Spaces are removed from anywhere in the serial, so "04 A2 B1" is
                                // sent as "04A2B1", while the description only loses leading and
                                // trailing whitespace. Guid.Parse throws FormatException if
                                // loginUserRoleId is not a GUID, and the catch reports that as
                                // UnknownError.
                                var chargingTag = new ChargingTagRequest()
                                {
                                    userDashboardApiRequest = new UserDashboardApiRequest
                                    {
                                        LoginUserId = loginResponse.data.id,
                                        LoginUserRoleId = loginResponse.loginUserRoleId
                                    },
                                    chargingTag = new ChargingTagModel
                                    {
                                        IdTag = serialNo.Replace(" ", ""),
                                        Comment = description.Trim(),
                                        UserRoleId = Guid.Parse(loginResponse.loginUserRoleId),
                                        Active = true
                                    }
                                };

                                var res = await SelriTorService.DoPostAsync<ChargingTagRequest, ApiResponse>("api/Charging/AddChargingTag", chargingTag);

                                // On success both panels close. Closing the scan panel through its
                                // setter also stops NFC listening when NFC is supported.
                                if (res.Success)
                                {
                                    ExpandedSerial = false;
                                    ExpandedScan = false;

                                    ScannedTag = false;
                                }
                                else
                                {
                                    // Status code 2 maps to the tag-exists message and any other
                                    // failure shows UnknownError. ScannedTag is reset either way,
                                    // so the next save reads the manual fields unless another tag
                                    // is scanned.
                                    if(res.StatusCode == 2)
                                    {
                                        AddSerialError = SelriTorResource.ChargingTagExistsError;
                                    }
                                    else
                                    {
                                        AddSerialError = SelriTorResource.UnknownError;
                                    }

                                    ScannedTag = false;
                                }

                                // The list is re-fetched after every add attempt, not only on
                                // success. The form is then cleared, so a rejected entry must be
                                // typed or scanned again.
                                var requestModel = new UserDashboardGeneralApiRequest()
                                {
                                    UserRequest = new UserDashboardApiRequest
                                    {
                                        LoginUserId = loginResponse.data.id,
                                        LoginUserRoleId = loginResponse.loginUserRoleId
                                    },
                                    Id = -1
                                };

                                var resTags = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ChargingTagModel>>("api/Charging/GetChargingTagsForUser", requestModel);

                                ChargerTags = resTags.Where(x => x.Active == true).Select(x => new ChargingTagViewModel()
                                { Id = x.Id, Description = x.Comment, SerialNumber = x.IdTag.ToUpper(), UserRoleId = x.UserRoleId, Active = x.Active }).OrderByDescending(x => x.Id).ToList();
                                AllChargerTags = ChargerTags;

                                SerialNumber.Text = String.Empty;
                                SerialDescription.Text = String.Empty;

                                ScanSerial.Text = String.Empty;
                                ScanDescription.Text = String.Empty;
                                LocalIsBusy = false;
                            }
                        }
                        catch (Exception e)
                        {
                            // Errors here go to the form's error text, not to the alert popup that
                            // CmdDecisionYes uses.
                            Helper.GlobalErrorTrashing(e);
                            AddSerialError = SelriTorResource.UnknownError;
                            LocalIsBusy = false;
                        }
                    }));
            }
        }

        /// <summary>
        /// Control references set by the parameterized constructor; setters and commands restyle
        /// headers and read or clear inputs through them directly. In this class ScanSerial's text
        /// is set only by OnTagDiscovered and cleared by the commands.
        /// </summary>
        public Xamarin.Forms.PancakeView.PancakeView SerialHeader;
        public Label SerialHeaderLabel;
        public Xamarin.Forms.PancakeView.PancakeView ScanHeader;
        public Label ScanHeaderLabel;
        public Controls.BorderlessEntry SerialNumber;
        public Controls.BorderlessEntry SerialDescription;
        public Label ScanSerial;
        public Controls.BorderlessEntry ScanDescription;

        /// <summary>
        /// Dismisses the confirmation box without removing anything; DeleteTag keeps its value.
        /// </summary>
        private Command removeDecionBox;
        public Command RemoveDecionBox
        {
            get
            {
                return removeDecionBox ??
                    (removeDecionBox = new Command(async () =>
                    {
                        try
                        {
                            DecisionBoxVisible = false;
                        }
                        catch (Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                        }
                    }
                    ));
            }
        }

        /// <summary>
        /// Clears every input, the error text and ScannedTag, then toggles the manual panel;
        /// opening it closes the scan panel through the ExpandedSerial setter.
        /// </summary>
        private Command expandCollapseSerial;
        public Command ExpandCollapseSerial
        {
            get
            {
                return expandCollapseSerial ??
                    (expandCollapseSerial = new Command(async () =>
                    {
                        try
                        {
                            SerialNumber.Text = String.Empty;
                            SerialDescription.Text = String.Empty;
                            ScanSerial.Text = String.Empty;
                            ScanDescription.Text = String.Empty;
                            AddSerialError = String.Empty;
                            ScannedTag = false;

                            this.ExpandedSerial = !
                            ExpandedSerial;
                        }
                        catch (Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                        }
                    }
                    ));
            }
        }

        /// <summary>
        /// Handler for CrossNFC.Current.OnTagDiscovered. It puts the tag's serial in ScanSerial and
        /// sets ScannedTag so that SaveTag reads the scan fields. The format argument is not used.
        /// </summary>
        public void OnTagDiscovered(ITagInfo tagInfo, bool format = false)
        {
            ScanSerial.Text = tagInfo.SerialNumber.ToString();
            AddSerialError = String.Empty;
            ScannedTag = true;
        }

        /// <summary>
        /// Single-parameter overload for OnMessageReceived. Method-group conversion picks the
        /// overload matching each event's delegate, so both events end in the same handling.
        /// </summary>
        public void OnTagDiscovered(ITagInfo tagInfo)
        {
            this.OnTagDiscovered(tagInfo, false);
        }

        /// <summary>
        /// Clears the form, toggles the scan panel and starts or stops NFC listening to match.
        /// </summary>
        private Command expandCollapseScan;
        public Command ExpandCollapseScan
        {
            get
            {
                return expandCollapseScan ??
                    (expandCollapseScan = new Command(async () =>
                    {
                        try
                        {
                            SerialNumber.Text = String.Empty;
                            SerialDescription.Text = String.Empty;
                            ScanSerial.Text = String.Empty;
                            ScanDescription.Text = String.Empty;
                            AddSerialError = String.Empty;

                            this.ExpandedScan = !
                            ExpandedScan;

                            // Reset after the toggle, so a tag read before the toggle is discarded
                            // whether the panel opened or closed.
                            ScannedTag = false;

                            // When NFC is unsupported, unavailable or disabled, an alert is shown
                            // but the panel stays open with no listener attached.
                            if (this.ExpandedScan)
                            {
                                if (CrossNFC.IsSupported)
                                {
                                    if (CrossNFC.Current.IsAvailable && CrossNFC.Current.IsEnabled)
                                    {
                                        // Handlers are added each time the panel opens and removed
                                        // each time it closes, so they are not attached twice
                                        // across toggles.
                                        CrossNFC.Current.StartListening();

                                        CrossNFC.Current.OnTagDiscovered += OnTagDiscovered;
                                        CrossNFC.Current.OnMessageReceived += OnTagDiscovered;
                                    }
                                    else
                                    {
                                        AlertMessage = SelriTorResource.EnableNFC;
                                        IsAlertPopupView = true;
                                    }
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.NFCNotSupported;
                                    IsAlertPopupView = true;
                                }
                            }
                            else
                            {
                                // By this point the ExpandedScan setter has already unsubscribed
                                // and stopped listening when NFC is supported. This branch repeats
                                // the removal without that support check, and removing an absent
                                // handler does nothing.
                                CrossNFC.Current.OnTagDiscovered -= OnTagDiscovered;
                                CrossNFC.Current.OnMessageReceived -= OnTagDiscovered;
                                CrossNFC.Current.StopListening();
                            }
                        }
                        catch (Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                        }
                    }
                    ));
            }
        }
        #endregion
    }
}
