/*
 * Drives the guest parking screen. It loads the signed-in user's guest parking agreements from the
 * service into GuestParkingModels, lets the user add, edit and delete rows locally, and sends a
 * row's plate number and comment to the service as a guest vehicle. It also builds the list of
 * agreements not yet accepted from stored index data and sends decisions on them, dropping each
 * answered agreement from the bound list and from the stored data. Popups are driven by boolean
 * properties the view binds to, and the row commands are created once and handed to every row, so
 * row buttons call back into this view model. Several flows span two commands that share state: a
 * row command stores GuestParkingId or AccpAgreeModalProperty, and a later confirm command reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.Models;
using Xamarin.Forms;
using SelriTor.APIServices;
using Newtonsoft.Json;
using SelriTor.Utility;
using static SelriTor.Utility.Constants.Constants;
using SelriTor.Utility.Constants;
using System.Collections.ObjectModel;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Views;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// Popup flags, busy state and alert text such as IsBusy, AlertMessage, IsSuccessPopupView,
    /// IsErrorPopupView, IsEmptyData and IsNotEmptyData are inherited and set throughout this
    /// class.
    /// </summary>
    public class GuestParkingViewModel : TermsViewModel
    {
        #region ShowHidePopUpActions
        /// <summary>
        /// Shows the decision box that CmdDecisionYes confirms; RemoveDecionBox and CmdDecisionNo
        /// hide it without sending anything.
        /// </summary>
        private bool isVisiableDecisionBox;
        public bool IsVisiableDecisionBox
        {
            get { return isVisiableDecisionBox; }
            set { isVisiableDecisionBox = value; OnPropertyChanged("IsVisiableDecisionBox"); }
        }

        /// <summary>
        /// Shows the agreement confirmation box. HideAgreementPop opens it, and
        /// AgreementCmdDecisionYes, AgreementCmdDecisionNo and AgreementRemoveDecionBox close it.
        /// </summary>
        private bool isVisiableDecisionBoxAgreement;
        public bool IsVisiableDecisionBoxAgreement
        {
            get { return isVisiableDecisionBoxAgreement; }
            set { isVisiableDecisionBoxAgreement = value; OnPropertyChanged("IsVisiableDecisionBoxAgreement"); }
        }

        /// <summary>
        /// Rows of agreements not yet accepted, rebuilt as a whole by GetAgreeMentt. Answered rows
        /// are removed from this same collection in place, so the bound list updates without the
        /// collection being replaced.
        /// </summary>
        private ObservableCollection<AcceptAgreementModal> agreementList;
        public ObservableCollection<AcceptAgreementModal> AgreementList
        {
            get { return agreementList; }
            set { agreementList = value; OnPropertyChanged("AgreementList"); }
        }

        private string parkingSession;
        public string ParkingSession
        {
            get { return parkingSession; }
            set { parkingSession = value; OnPropertyChanged("ParkingSession"); }
        }

        private string vehicleCount;
        public string VehicleCount
        {
            get { return vehicleCount; }
            set { vehicleCount = value; OnPropertyChanged("VehicleCount"); }
        }

        /// <summary>
        /// Shows the popup that lists AgreementList; the accept and decision commands hide it once
        /// the last row has been removed.
        /// </summary>
        private bool isVisableAgreeMent;
        public bool IsVisableAgreeMent
        {
            get { return isVisableAgreeMent; }
            set { isVisableAgreeMent = value; OnPropertyChanged("IsVisableAgreeMent"); }
        }

        #endregion

        /// <summary>
        /// Static, so every instance of this view model shares one value. Each command that calls
        /// the service first overwrites it from the stored "UserData" JSON, then reads the user id
        /// and role id from it.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }

        /// <summary>
        /// FirstName and LastName are copied into the guest vehicle request that
        /// EditGuestParkingCmd sends.
        /// </summary>
        private string firstName;
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; OnPropertyChanged("FirstName"); }
        }

        private string lastName;
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; OnPropertyChanged("LastName"); }
        }

        /// <summary>
        /// Form model behind the add popup. AddGuestParkingCmd replaces it with preset values, and
        /// ValidateData reads its plate number and comment.
        /// </summary>
        private GuestParkingModel guestParkingModel;
        public GuestParkingModel GuestParkingModel
        {
            get { return guestParkingModel; }
            set { guestParkingModel = value; OnPropertyChanged("GuestParkingModel"); }
        }

        /// <summary>
        /// Public field; assigning it directly skips OnPropertyChanged, so the view only updates
        /// when the property below is set.
        /// </summary>
        public bool isAddGuestParkingPopupView = false;
        public bool IsAddGuestParkingPopupView
        {
            get { return isAddGuestParkingPopupView; }
            set { isAddGuestParkingPopupView = value; OnPropertyChanged("IsAddGuestParkingPopupView"); }
        }
        
        /// <summary>
        /// Backs IsVisibleAddGuestParkingCmd. The add button is hidden while the add popup is open
        /// and shown again on save or back.
        /// </summary>
        public bool isVisibleAddGuestParkingCmd = false;
        
        /// <summary>
        /// Error label flag and text for the plate number, set by ValidateData on every save
        /// attempt.
        /// </summary>
        public bool isPlateNumberErrorMsg;
        public bool IsPlateNumberErrorMsg
        {
            get
            { return isPlateNumberErrorMsg; }

            set
            { isPlateNumberErrorMsg = value; OnPropertyChanged("IsPlateNumberErrorMsg"); }
        }
        /// <summary>
        /// Error label flag and text for the comment, also set by ValidateData.
        /// </summary>
        public bool isCommentErrorMsg;
        public string commentErrorMsg;
        public string plateNumberErrorMsg;
        public string PlateNumberErrorMsg
        {
            get
            { return plateNumberErrorMsg; }

            set
            { plateNumberErrorMsg = value; OnPropertyChanged("PlateNumberErrorMsg"); }
        }

        public bool IsCommentErrorMsg
        {
            get
            { return isCommentErrorMsg; }

            set
            { isCommentErrorMsg = value; OnPropertyChanged("IsCommentErrorMsg"); }
        }

        public string CommentErrorMsg
        {
            get
            { return commentErrorMsg; }

            set
            { commentErrorMsg = value; OnPropertyChanged("CommentErrorMsg"); }
        }

        public bool IsVisibleAddGuestParkingCmd
        {
            get 
            { return isVisibleAddGuestParkingCmd; }

            set
            { isVisibleAddGuestParkingCmd = value; OnPropertyChanged("IsVisibleAddGuestParkingCmd"); }
        }

        /// <summary>
        /// Zero means the add popup creates a new row. A non-zero value names the row that
        /// UpdateGuestParkingCmd edits or DeleteCmd removes; DeleteGuestParkingCmd sets it from the
        /// tapped row.
        /// </summary>
        public int guestParkingId = 0;
        public int GuestParkingId
        {
            get
            { return guestParkingId; }

            set
            { guestParkingId = value; OnPropertyChanged("GuestParkingId"); }
        }

        /// <summary>
        /// Starts as an empty collection so commands can read Count before the first load. The load
        /// and the add path replace it through the setter, which raises the change for the view.
        /// </summary>
        private ObservableCollection<GuestParkingModel> guestParkingModels = new ObservableCollection<GuestParkingModel>();
        public ObservableCollection<GuestParkingModel> GuestParkingModels
        {
            get { return guestParkingModels; }
            set { guestParkingModels = value; OnPropertyChanged("GuestParkingModels"); }
        }

        /// <summary>
        /// Loading runs on a thread-pool task and is not awaited, so the constructor returns before
        /// GuestParkingModels is filled. Until then the collection is empty.
        /// </summary>
        public GuestParkingViewModel()
        {
            // The add button shows and the no-records flag is cleared before any data has arrived.
            IsVisibleAddGuestParkingCmd = true;
            IsVisibleNoRecords = false;
            Task.Run(() => {
                GetGuestParkingDataAsync();
            });
        }

        private Command loadItemCommand;
        public Command LoadItemCommand
        {
            get
            {
                if (loadItemCommand == null)
                {
                    // Reloads the list on demand. IsBusy is raised before the load is started on a
                    // thread-pool task and cleared after Wait returns; the catch clears it too and
                    // reports the error.
                    loadItemCommand = new Command(req =>
                    {
                        try
                        {
                            IsBusy = true;
                            Task.Run(() => {
                                GetGuestParkingDataAsync();
                            }).Wait();
                            IsBusy = false;
                        }
                        catch (Exception e)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(e);
                        }
                    }
                );
                }
                return loadItemCommand;
            }
        }

        private Command removeDecionBox;
        public Command RemoveDecionBox
        {
            get
            {
                if (removeDecionBox == null)
                {
                    // Hides the decision box without sending a request.
                    removeDecionBox = new Command(req =>
                    {
                        IsVisiableDecisionBox = false;
                    });
                }

                return removeDecionBox;
            }
        }

        private Command cmdDecisionYes;
        public Command CmdDecisionYes
        {
            get
            {
                if (cmdDecisionYes == null)
                {
                    // Sends a decision for the agreement stored in AccpAgreeModalProperty, so that
                    // property must be set before this runs. If it is null, reading its id throws
                    // and the catch below clears IsBusy and reports the error.
                    cmdDecisionYes = new Command(async () =>
                    {
                        try
                        {
                            // Offline, no request is built; the no-internet error popup is shown
                            // instead.
                            if (Helper.IsNetworkAvailablity())
                            {
                                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                                AcceptAgreementModal inputParameter = AccpAgreeModalProperty;
                                // An empty AgreementDetailId sends 0, while "42" sends 42. The
                                // status id sent here is 3, whereas AcceptAgreement sends
                                // AgreementStatus.Accepted.
                                AcceptAgreementRequest request = new AcceptAgreementRequest()
                                {
                                    AgreementDetailId = (!string.IsNullOrEmpty(inputParameter.AgreementDetailId) ? Convert.ToInt32(inputParameter.AgreementDetailId) : 0),
                                    AgreementStatusId = 3,
                                    UserRoleId = new UserAndRoleId()
                                    {
                                        LoginUserId = LoginResponse.data.id,
                                        LoginUserRoleId = LoginResponse.loginUserRoleId
                                    }
                                };
                                IsBusy = true;
                                var result = await SelriTorService.AcceptandRejectAgreeMent(request);
                                IsBusy = false;
                                // On a true result the box closes, the row leaves both the bound
                                // list and the stored index data, and the success popup shows. A
                                // false result changes nothing else and shows no message.
                                if (result)
                                {
                                    IsVisiableDecisionBox = false;
                                    AgreementList.Remove(inputParameter);
                                    ForgetAnsweredAgreement(inputParameter);
                                    IsSuccessPopupView = true;
                                    AlertMessage = SelriTorResource.AgreementRejectSuccMsg;
                                    // Hides the agreement popup once its last row is gone.
                                    if (AgreementList.Count <= 0)
                                    {
                                        IsVisableAgreeMent = false;
                                    }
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
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }

                    });
                }

                return cmdDecisionYes;
            }
        }

        private Command cmdDecisionNo;
        public Command CmdDecisionNo
        {
            get
            {
                if (cmdDecisionNo == null)
                {
                    // Hides the decision box without sending a request.
                    cmdDecisionNo = new Command(req =>
                    {
                        IsVisiableDecisionBox = false;
                    });
                }

                return cmdDecisionNo;
            }
        }

        private Command agreementClosePopUp;
        public Command AgreementClosePopUp
        {
            get
            {
                if (agreementClosePopUp == null)
                {
                    // Hides the agreement list popup without answering any agreement.
                    agreementClosePopUp = new Command(req =>
                    {
                        IsVisableAgreeMent = false;
                    });
                }

                return agreementClosePopUp;
            }
        }

        /// <summary>
        /// Agreement row picked by HideAgreementPop and read later by CmdDecisionYes and
        /// AgreementCmdDecisionYes.
        /// </summary>
        public AcceptAgreementModal AccpAgreeModalProperty { get; set; }

        private Command hideAgreementPop;
        public Command HideAgreementPop
        {
            get
            {
                if (hideAgreementPop == null)
                {
                    // Called from an agreement row with that row as the parameter. A parameter
                    // that is not an AcceptAgreementModal stores null, which the confirm command
                    // then fails on.
                    hideAgreementPop = new Command(req =>
                    {
                        try
                        {
                            AccpAgreeModalProperty = (req as AcceptAgreementModal);
                            // Swaps the list popup for the confirmation box, whose text is the
                            // reject prompt; nothing is sent until the user confirms.
                            AlertMessage = SelriTorResource.AgreementRejectMsg;
                            IsVisableAgreeMent = false;
                            IsVisiableDecisionBoxAgreement = true;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                        finally
                        {
                            // The finally clears IsBusy on every path, including success.
                            IsBusy = false;
                        }
                    });
                }

                return hideAgreementPop;
            }
        }

        private Command acceptAgreement;
        public Command AcceptAgreement
        {
            get
            {
                if (acceptAgreement == null)
                {

                    // Accept button handler for an agreement row; the row itself is the command
                    // parameter.
                    acceptAgreement = new Command(async req =>
                    {
                        try
                        {
                            // Login data is read again so the request carries the current user id
                            // and role id.
                            LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                            AcceptAgreementModal inputParameter = (req as AcceptAgreementModal);
                            AcceptAgreementRequest request = new AcceptAgreementRequest()
                            {
                                AgreementDetailId = (!string.IsNullOrEmpty(inputParameter.AgreementDetailId) ? Convert.ToInt32(inputParameter.AgreementDetailId) : 0),
                                AgreementStatusId = (int)AgreementStatus.Accepted,
                                UserRoleId = new UserAndRoleId()
                                {
                                    LoginUserId = LoginResponse.data.id,
                                    LoginUserRoleId = LoginResponse.loginUserRoleId
                                }
                            };
                            IsBusy = true;
                            var result = await SelriTorService.AcceptandRejectAgreeMent(request);
                            IsBusy = false;
                            // On success the row is removed from AgreementList and from the stored
                            // index data, so GetAgreeMentt does not offer it again. Unlike the
                            // decision commands, there is no network check, and a false result
                            // shows nothing.
                            if (result)
                            {
                                AgreementList.Remove(inputParameter);
                                ForgetAnsweredAgreement(inputParameter);
                                IsSuccessPopupView = true;
                                AlertMessage = SelriTorResource.AgreementAcceptMsg;
                                if (AgreementList.Count <= 0)
                                {
                                    IsVisableAgreeMent = false;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(e);
                        }
                    }
                    );
                }
                return acceptAgreement;
            }
        }

        private Command cmdOnDetailCommand;
        public Command CmdOnDetailCommand
        {
            get
            {
                if(cmdOnDetailCommand == null)
                {
                    cmdOnDetailCommand = new Command(req =>
                    {

                    });
                    return cmdOnDetailCommand;
                }
                return cmdOnDetailCommand;
            }
        }

        private Command updateGuestParkingCmd;
        public Command UpdateGuestParkingCmd
        {
            get
            {
                if (updateGuestParkingCmd == null)
                {
                    // Saves the add popup. ValidateData checks the bound GuestParkingModel, while
                    // the values saved come from the command parameter; the two are the same
                    // object only when the view passes GuestParkingModel.
                    updateGuestParkingCmd = new Command(req =>
                    {
                        if(ValidateData())
                        {
                            GuestParkingModel inputParameter = (req as GuestParkingModel);

                            // GuestParkingId is 0 after AddGuestParkingCmd, so this branch creates
                            // a row; any other value edits the row with that id.
                            if (GuestParkingId == 0)
                            {
                                GuestParkingModel guestParkingModel = new GuestParkingModel();
                                // The new id is the count plus one: with three rows the new row
                                // gets 4.
                                guestParkingModel.GuestParkingId = GuestParkingModels.Count() + 1;
                                guestParkingModel.Zone = inputParameter.Zone;
                                guestParkingModel.Agreement = inputParameter.Agreement;
                                guestParkingModel.PlateNumber = inputParameter.PlateNumber;
                                guestParkingModel.PaidGuestParkingAllowed = inputParameter.PaidGuestParkingAllowed;
                                guestParkingModel.CarLimit = inputParameter.CarLimit;
                                guestParkingModel.Comment = inputParameter.Comment;
                                guestParkingModel.Status = "Stopped";
                                // Each new row gets the shared row commands, the same as rows
                                // built by GetGuestParkingDataAsync.
                                guestParkingModel.CmdOnDetailCommand = CmdOnDetailCommand;
                                guestParkingModel.DeleteGuestParkingCmd = DeleteGuestParkingCmd;
                                guestParkingModel.EditGuestParkingCmd = EditGuestParkingCmd;
                                GuestParkingModels.Add(guestParkingModel);
                                // Re-sorts by GuestParkingId descending into a new collection,
                                // which the setter announces to the view; rows with ids 1 to 4
                                // come out as 4, 3, 2, 1.
                                GuestParkingModels = new ObservableCollection<GuestParkingModel>(GuestParkingModels.OrderByDescending(x => x.GuestParkingId));
                                IsVisibleAddGuestParkingCmd = true;
                                IsAddGuestParkingPopupView = false;
                                IsNotEmptyData = true;
                                AlertMessage = "Guest Parking added successfully";
                                IsSuccessPopupView = true;
                            }
                            else
                            {
                                // Only the plate number and comment are edited; zone, agreement
                                // and car limit keep their values. If no row has the id, nothing
                                // changes, but the popups still switch as on success.
                                GuestParkingModel guestParkingModel = GuestParkingModels.Where(x=>x.GuestParkingId== GuestParkingId).FirstOrDefault();
                                if (guestParkingModel != null)
                                {
                                    guestParkingModel.PlateNumber = inputParameter.PlateNumber;
                                    guestParkingModel.Comment = inputParameter.Comment;
                                }

                                IsVisibleAddGuestParkingCmd = true;
                                IsAddGuestParkingPopupView = false;
                                IsNotEmptyData = true;
                                AlertMessage = "Guest Parking updated successfully";
                                IsSuccessPopupView = true;
                            }
                        }
                    }
                );
                    return updateGuestParkingCmd;
                }
                return updateGuestParkingCmd;
            }
        }

        private Command addGuestParkingCmd;
        public Command AddGuestParkingCmd
        {
            get
            {
                if (addGuestParkingCmd == null)
                {
                    // Opens the add popup with a fresh form model preset with a sample zone,
                    // agreement, a car limit of 10 and status "Stopped". Resetting GuestParkingId
                    // to 0 makes UpdateGuestParkingCmd take its create branch.
                    addGuestParkingCmd = new Command(() =>
                    {

                        GuestParkingId = 0;
                        GuestParkingModel = new GuestParkingModel();
                        GuestParkingModel.Zone = "Sample Residential Zone";
                        GuestParkingModel.Agreement = "Guestparking";
                        GuestParkingModel.CarLimit = Convert.ToString(10);
                        GuestParkingModel.Status = "Stopped";
                        IsAddGuestParkingPopupView = true;
                        IsVisibleAddGuestParkingCmd = false;
                        // Both empty-state flags are cleared while the popup covers the list;
                        // GoBackCmd restores them from the row count.
                        IsNotEmptyData = false;
                        IsEmptyData = false;
                    }
                );
                }
                return addGuestParkingCmd;
            }
        }

        private Command goBackCmd;
        public Command GoBackCmd
        {
            get
            {
                if (goBackCmd == null)
                {
                    // Closes the add popup without saving.
                    goBackCmd = new Command(() =>
                    {
                        IsVisibleAddGuestParkingCmd = true;
                        IsAddGuestParkingPopupView = false;
                        // Before the first load completes, the list is empty.
                        if (GuestParkingModels.Count == 0)
                        {
                            IsNotEmptyData = false;
                            IsEmptyData = true;
                        }
                        else
                        {
                            IsNotEmptyData = true;
                            IsEmptyData = false;
                        }
                    }
                );
                }
                return goBackCmd;
            }
        }

        private Command editGuestParkingCmd;
        public Command EditGuestParkingCmd
        {
            get {
                // This try guards the creation of the command object; the handler has its own.
                try 
                {
                    if (editGuestParkingCmd == null)
                    {
                        // Sends the row's plate number and comment to the service as a guest
                        // vehicle under the row's agreement; the row is the command parameter.
                        editGuestParkingCmd= new Command(async args =>
                        {
                            try
                            {
                            if (Helper.IsNetworkAvailablity())
                            {                             
                                GuestParkingModel modal = args as GuestParkingModel;                                
                                // A blank or all-space plate shows the plate error popup and sends
                                // nothing. A null plate throws at Trim and lands in the catch
                                // below.
                                if (string.IsNullOrEmpty(modal.PlateNumber.Trim()))
                                {
                                    AlertMessage = SelriTorResource.PlateNumberErrMsg;
                                    IsErrorPopupView = true;
                                }
                                else
                                {
                                    LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                                    GuestVehicleRequest guestVehicleRequest = new GuestVehicleRequest();
                                    guestVehicleRequest.FirstName = FirstName;
                                    guestVehicleRequest.LastName = LastName;
                                    // Convert.ToInt32 turns a null id into 0 and throws on
                                    // non-numeric text.
                                    guestVehicleRequest.AgreementDetailId = Convert.ToInt32(modal.AgreementDetailId);
                                    // Make, colour, model and icon are always sent empty; only
                                    // plate, comment and message come from the row.
                                    guestVehicleRequest.MakeofVehicle = string.Empty;
                                    guestVehicleRequest.PlateNumber = modal.PlateNumber;
                                    guestVehicleRequest.Color = string.Empty;
                                    guestVehicleRequest.Model = string.Empty;
                                    guestVehicleRequest.Comment = modal.Comment;
                                    guestVehicleRequest.Message = modal.Message;
                                    guestVehicleRequest.Icon = string.Empty;
                                    guestVehicleRequest.UserDashboardApiRequest = new UserDashboardApiRequest();
                                    guestVehicleRequest.UserDashboardApiRequest.LoginUserId = LoginResponse.data.id;
                                    guestVehicleRequest.UserDashboardApiRequest.LoginUserRoleId = LoginResponse.loginUserRoleId;
                                    IsBusy = true;
                                    SuccessResponse result = await SelriTorService.DoAddGuestVehicle(guestVehicleRequest);
                                    // A null result or one with Success false takes the error
                                    // branch.
                                    if (result != null && result.Success)
                                    {
                                        // The row's plate and comment are cleared after a
                                        // successful send so the row is ready for another vehicle.
                                        modal.PlateNumber = string.Empty;
                                        modal.Comment = string.Empty;
                                        IsSuccessPopupView = false;
                                        IsSendOTP = false;
                                        // A successful result whose message equals
                                        // MaxVehicleExeceed shows the maximum-number text in the
                                        // success popup instead of navigating.
                                        if(result.Message == Constants.MaxVehicleExeceed)
                                        {
                                            IsRemovePopup = false;
                                            IsSuccessPopupView = true;
                                            AlertMessage = SelriTorResource.MaximumNumberExceded;
                                        }
                                        else
                                        {
                                            // Otherwise the vehicle list page is pushed onto the
                                            // detail page's navigation stack.
                                            await App.MasterDetailPage.Detail.Navigation.PushAsync(new GuestVehivleListPage());
                                        }
                                        IsBusy = false;
                                    }
                                    else
                                    {
                                        // Failure shows the vehicle-not-added error popup with
                                        // IsRemovePopup raised.
                                        IsErrorPopupView = true;
                                        IsRemovePopup = true;
                                        IsSendOTP = false;
                                        AlertMessage = SelriTorResource.VehicleNotAdded;
                                    }
                                    IsBusy = false;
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
                                IsBusy = false;
                                Helper.GlobalErrorTrashing(ex);
                            }
                        });
                    }
                }
                catch(Exception e)
                {
                    IsBusy = false;
                    IsErrorPopupView = true;
                    AlertMessage = SelriTorResource.VehicleNotAdded;
                    Helper.GlobalErrorTrashing(e);
                }
                return editGuestParkingCmd;

            }
        }

        private Command deleteGuestParkingCmd;
        public Command DeleteGuestParkingCmd
        {
            get
            {
                if(deleteGuestParkingCmd == null)
                {
                    // First half of the delete flow: it remembers the row's id and opens the
                    // confirmation popup. DeleteCmd reads GuestParkingId, so this must run first.
                    deleteGuestParkingCmd = new Command(req =>
                    {
                        GuestParkingModel guestParkingModel = (req as GuestParkingModel);
                        GuestParkingId = guestParkingModel.GuestParkingId;
                        IsDletePopupView = true;
                        
                    });
                }
                return deleteGuestParkingCmd;
            }
        }

        private Command deleteCmd;
        public Command DeleteCmd
        {
            get
            {
                if (deleteCmd == null)
                {
                    // Confirms the delete by removing the row whose id matches GuestParkingId, if
                    // any; the list is changed locally only.
                    deleteCmd = new Command(() =>
                    {
                        IsDletePopupView = false;
                        GuestParkingModel guestParkingModel = GuestParkingModels.Where(x => x.GuestParkingId == GuestParkingId).FirstOrDefault();
                        if (guestParkingModel != null)
                        {
                            GuestParkingModels.Remove(guestParkingModel);
                        }
                        // An emptied list switches the view to its empty state; otherwise the
                        // flags stay as they were.
                        if(GuestParkingModels.Count == 0)
                        {
                            IsNotEmptyData = false;
                            IsEmptyData = true;
                        }
                        IsSuccessPopupView = true;
                        IsRemovePopup = true;
                        IsSendOTP = false;
                        AlertMessage = "Guest Parking is deleted successfully";
                    }
                    );
                }
                return deleteCmd;
            }
        }

        private Command removePopupCmd;
        public Command RemovePopupCmd
        {
            get
            {
                if (removePopupCmd == null)
                {
                    // Closes the delete and success popups, then pushes the vehicle list page onto
                    // the detail page's navigation stack.
                    removePopupCmd = new Command(async() =>
                    {
                        IsDletePopupView = false;
                        IsSuccessPopupView = false;
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new GuestVehivleListPage());
                    });
                }
                return removePopupCmd;
            }
        }

        private Command closeErrorPopupCmd;
        public Command CloseErrorPopupCmd
        {
            get
            {
                if (closeErrorPopupCmd == null)
                {
                    // Clears the error, delete and alert popups together, whichever of them is
                    // open.
                    closeErrorPopupCmd = new Command(() =>
                    {
                        IsErrorPopupView = false;
                        IsDletePopupView = false;
                        IsAlertPopupView = false;

                    });
                }
                return closeErrorPopupCmd;
            }
        }

        /// <summary>
        /// Null or empty input gives the Unlimited resource text; any other value passes through
        /// unchanged, so "5" stays "5".
        /// </summary>
        public string ReturnCarLimit(string CarLimit)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(CarLimit))
            {
                result = SelriTorResource.Unlimited;
            }
            else
            {
                result = CarLimit;
            }
            return result;
        }

        /// <summary>
        /// Maps true to "Yes" and false to "No" for display.
        /// </summary>
        public string ReturnRepeatStatus(bool inputStatus)
        {
            string result = string.Empty;
            if (inputStatus)
            {
                result = "Yes";
            }
            else
            {
                result = "No";
            }
            return result;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; exceptions raised inside are caught
        /// here and passed to GlobalErrorTrashing instead of reaching the caller.
        /// </summary>
        public async void GetGuestParkingDataAsync()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    LoginResponse loginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    GuestParkingDetailsRequest guestParkingDetailsRequest = new GuestParkingDetailsRequest()
                    {
                        LoginUserId = loginResponse.data.id,
                        LoginUserRoleId = loginResponse.loginUserRoleId,
                    };
                    // Rows are built in a separate collection and assigned at the end, so the view
                    // sees one replacement rather than one change per row.
                    ObservableCollection<GuestParkingModel> guestParking = new ObservableCollection<GuestParkingModel>();
                    var result = await SelriTorService.DoGetUserGuestParkingDetails(guestParkingDetailsRequest);
                    // A null result leaves the list and the empty-state flags unchanged.
                    if (result != null)
                    {
                        foreach (var item in result)
                        {
                            GuestParkingModel gp = new GuestParkingModel();
                            // TrimEnd(',') drops every trailing comma, so "North,South," becomes
                            // "North,South". A null ZoneName throws, ending the load in the catch
                            // with nothing assigned.
                            gp.Zone = item.ZoneName.TrimEnd(',');
                            gp.AgreementDetailId = Convert.ToString(item.AgreementDetailId);
                            gp.Agreement = item.AgreementName;
                            // A null PaidGuestParkingAllowed counts as false.
                            gp.PaidGuestParkingAllowed = item.PaidGuestParkingAllowed ?? false;
                            gp.PlateNumber = "";
                            // The limit goes through ReturnCarLimit, so an empty string shows as
                            // Unlimited.
                            gp.CarLimit = ReturnCarLimit(Convert.ToString(item.CarsLimit));
                            gp.Status = "";
                            // Each row gets the shared commands so its buttons act on this view
                            // model with the row as parameter.
                            gp.CmdOnDetailCommand = CmdOnDetailCommand;
                            gp.DeleteGuestParkingCmd = DeleteGuestParkingCmd;
                            gp.EditGuestParkingCmd = EditGuestParkingCmd;
                            guestParking.Add(gp);
                        }
                        // Set even when the service returns no items.
                        IsNotEmptyData = true;
                        GuestParkingModels = guestParking;
                    }
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch(Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }       
        }

        /// <summary>
        /// Returns true only when the plate and comment checks both pass. Both fields are checked
        /// on every call, so both error labels refresh together; any exception, such as a null
        /// GuestParkingModel, returns false.
        /// </summary>
        private bool ValidateData()
        {
            var result = false;
            try
            {
               
                if (string.IsNullOrWhiteSpace(GuestParkingModel.PlateNumber))
                {
                    PlateNumberErrorMsg = SelriTorResource.UserNameErroMsg;
                    IsPlateNumberErrorMsg = true;
                }
                else
                {
                    IsPlateNumberErrorMsg = false;
                }
                if (string.IsNullOrWhiteSpace(GuestParkingModel.Comment))
                {
                    IsCommentErrorMsg = true;
                    CommentErrorMsg = SelriTorResource.CommentErrorMsg;
                }
                else
                {
                    IsCommentErrorMsg = false;
                }
               // The overall result is decided here, after both error labels have been set.
               if(!string.IsNullOrWhiteSpace(GuestParkingModel.PlateNumber) && !string.IsNullOrEmpty(GuestParkingModel.Comment))
                {
                    result = true;
                }
            }
            catch(Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
            return result;
        }

        /// <summary>
        /// Reads the stored IndexData JSON. When its list of non-accepted agreements has items, the
        /// agreement popup opens and AgreementList is rebuilt from it; a null or empty list changes
        /// nothing, and unreadable data ends in the catch.
        /// </summary>
        public void GetAgreeMentt()
        {
            try
            {
                IndexReponseModal indexReponseModal = JsonConvert.DeserializeObject<IndexReponseModal>(Helper.GetUserData("IndexData"));
                if (indexReponseModal.NonAcceptedAgreementDeatils != null && indexReponseModal.NonAcceptedAgreementDeatils.Count > 0)
                {
                    IsVisableAgreeMent = true;
                    AlertMessage = SelriTorResource.DeleteMsg;
                    ObservableCollection<AcceptAgreementModal> agreementModelList = new ObservableCollection<AcceptAgreementModal>();
                    foreach(var agreementModel in indexReponseModal.NonAcceptedAgreementDeatils)
                    {
                        AcceptAgreementModal model = new AcceptAgreementModal();
                        model.ZoneName = agreementModel.ZoneName;
                        model.AgreementName = agreementModel.AgreementName;
                        // Limits, dates and ids become strings through Convert.ToString, so the
                        // rows hold display text.
                        model.CarLimit = Convert.ToString(agreementModel.CarsLimit);
                        model.ToDate = Convert.ToString(agreementModel.ToDate);
                        model.FromDate = Convert.ToString(agreementModel.FromDate);
                        model.FixedPeriodName = agreementModel.FixedPeriodName;
                        // IsRepeat shows as "Yes" or "No".
                        model.IsRepeat = ReturnRepeatStatus(agreementModel.IsRepeat);
                        model.AgreementDetailId = Convert.ToString(agreementModel.AgreementDetailId);
                        model.AgreementStatusId = Convert.ToString(agreementModel.AgreementStatusId);
                        // Each row gets the accept and reject commands, with the row passed back
                        // as the parameter.
                        model.AcceptAgreementCommand = AcceptAgreement;
                        model.HidePopUpCommand = HideAgreementPop;
                        agreementModelList.Add(model);
                    }
                    AgreementList = agreementModelList;
                }
            }
            catch(Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
        }

        /// <summary>
        /// Drops an agreement the backend has accepted or rejected from the stored IndexData, so
        /// GetAgreeMentt does not offer it again.
        /// </summary>
        void ForgetAnsweredAgreement(AcceptAgreementModal answered)
        {
            // Matches by string, so a stored id 42 becomes "42" and is compared with the row's
            // string id. Every matching entry is removed.
            ChangeIndexData(indexData => indexData.NonAcceptedAgreementDeatils.RemoveAll(x => Convert.ToString(x.AgreementDetailId) == answered.AgreementDetailId));
        }

        private Command agreementremoveDecionBox;
        public Command AgreementRemoveDecionBox
        {
            get
            {
                if (agreementremoveDecionBox == null)
                {
                    // Closes the agreement confirmation box without sending a request.
                    agreementremoveDecionBox = new Command(req =>
                    {
                        IsVisiableDecisionBoxAgreement = false;
                    });
                }

                return agreementremoveDecionBox;
            }
        }

        private Command agreementcmdDecisionYes;
        public Command AgreementCmdDecisionYes
        {
            get
            {
                if (agreementcmdDecisionYes == null)
                {
                    // Sends the same request as CmdDecisionYes for the row stored by
                    // HideAgreementPop. Here a false result shows the no-internet error, and the
                    // finally always clears IsBusy and closes the box, even after an exception.
                    agreementcmdDecisionYes = new Command(async () =>
                    {
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                                AcceptAgreementModal inputParameter = AccpAgreeModalProperty;
                                AcceptAgreementRequest request = new AcceptAgreementRequest()
                                {
                                    AgreementDetailId = (!string.IsNullOrEmpty(inputParameter.AgreementDetailId) ? Convert.ToInt32(inputParameter.AgreementDetailId) : 0),
                                    AgreementStatusId = 3,
                                    UserRoleId = new UserAndRoleId()
                                    {
                                        LoginUserId = LoginResponse.data.id,
                                        LoginUserRoleId = LoginResponse.loginUserRoleId
                                    }
                                };
                                IsBusy = true;
                                var result = await SelriTorService.AcceptandRejectAgreeMent(request);
                                IsBusy = false;
                                if (result)
                                {
                                    IsVisiableDecisionBoxAgreement = false;
                                    AgreementList.Remove(inputParameter);
                                    ForgetAnsweredAgreement(inputParameter);
                                    IsSuccessPopupView = true;
                                    AlertMessage = SelriTorResource.AgreementRejectSuccMsg;
                                    if (AgreementList.Count <= 0)
                                    {
                                        IsVisableAgreeMent = false;
                                    }
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.NoInternetAvailable;
                                    IsErrorPopupView = true;
                                }
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }
                        }
                        catch(Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                        }
                        finally
                        {
                            IsBusy = false;
                            IsVisiableDecisionBoxAgreement = false;
                        }
                    });
                }

                return agreementcmdDecisionYes;
            }
        }

        private Command agreementCmdDecisionNocmdDecisionNo;
        public Command AgreementCmdDecisionNo
        {
            get
            {
                if (agreementCmdDecisionNocmdDecisionNo == null)
                {
                    // Closes the agreement confirmation box without sending a request.
                    agreementCmdDecisionNocmdDecisionNo = new Command(req =>
                    {
                        IsVisiableDecisionBoxAgreement = false;
                    });
                }

                return agreementCmdDecisionNocmdDecisionNo;
            }
        }
    }
}
