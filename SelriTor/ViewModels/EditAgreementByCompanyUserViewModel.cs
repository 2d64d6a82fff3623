/*
 * Backs a modal form that edits or deletes one entry of a company agreement. The entry is either a
 * user entry or a vehicle entry, and the constructor used decides which. IsNewVehicle records that
 * choice, and every edit, delete, message and navigation branch reads it to pick the vehicle or
 * the user model, request and service call. The From/To time setters re-check their order on every
 * change and drive the inline error. EditAgreement repeats the same check before sending. Deletion
 * takes two steps: DeleteAgreement only opens a confirmation, and CmdDecisionYes performs it.
 * After a success popup, RemovePopupCmd closes the modal and swaps in a fresh list page.
 */
using System;
using System.Collections.Generic;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;
using SelriTor.APIServices.APIModels;
using System.Linq;
using SelriTor.APIServices;

namespace SelriTor.ViewModels
{
    public class EditAgreementByCompanyUserViewModel : BaseViewModel
    {
        /// <summary>
        /// This constructor leaves both entry models null and IsNewVehicle false. The edit and
        /// delete commands dereference AgreementUser or AgreementVehicle, so those commands need
        /// one of the constructors below.
        /// </summary>
        public EditAgreementByCompanyUserViewModel()
        {
        }

        /// <summary>
        /// Sets up the form for a user entry. It copies the editable values from the agreement
        /// model into bindable properties, so edits do not touch the model until a request is sent.
        /// </summary>
        public EditAgreementByCompanyUserViewModel(CompanyAgreementModel companyAgreements, AgreementUserModel agreement)
        {
            // These are the agreement types for which priority can be shown. The vehicle
            // constructor repeats the same list.
            List<int> Ids = new List<int>(){
                 (int)EnumUserAgreement.CompanyParkingAgreement,
                 (int)EnumUserAgreement.CompanyPrepaidParkingAgreement,
                 (int)EnumUserAgreement.EmployeeAgreement,
                 (int)EnumUserAgreement.CompanyParkingHourlyAgreement,
                 (int)EnumUserAgreement.CompanyParkingCarAgreement,
                 (int)EnumUserAgreement.CompanyParkingMiscAgreement
            };

            CompanyUsersAgreement = companyAgreements;
            AgreementUser = agreement;
            AgreementVehicle = null;
            IsNewVehicle = false;
            // Priority appears only when the agreement type is in the list above and the company
            // agreement's CarLimit is strictly greater than NONECARLIMIT. Both conditions must
            // hold.
            ShowPriority = Ids.Contains(companyAgreements.AgreementId) 
                            && companyAgreements.CarLimit > (int)EnumAgreementLimit.NONECARLIMIT;
            // Each checkbox starts checked when the entry already has that date.
            AddFromTime = agreement.ActiveFrom != null;
            AddToTime = agreement.ActiveTo != null;
            Email = agreement.Email;
            // The name falls back to "N/A" only when both parts are null or empty. With FirstName
            // "Ann" and LastName null, the result is "Ann " with a trailing space.
            Name = String.IsNullOrEmpty(agreement.FirstName) && String.IsNullOrEmpty(agreement.LastName) ? "N/A" : agreement.FirstName +" "+agreement.LastName;
            Comment = agreement.Comment;
            Priority = agreement.Priority;
            CarLimit = agreement.CarLimit;
            // FromTime is assigned while ToTime is still null, so its check always clears the
            // error. The real order check happens when ToTime is assigned next.
            FromTime = agreement.ActiveFrom;
            ToTime = agreement.ActiveTo;
        }


        /// <summary>
        /// Sets up the form for a vehicle entry and sets IsNewVehicle to true. Email and Name stay
        /// null here, so messages for this entry use LicensePlate.
        /// </summary>
        public EditAgreementByCompanyUserViewModel(CompanyAgreementModel companyAgreements, AgreementVehicleModel agreement)
        {
            List<int> Ids = new List<int>(){
                 (int)EnumUserAgreement.CompanyParkingAgreement,
                 (int)EnumUserAgreement.CompanyPrepaidParkingAgreement,
                 (int)EnumUserAgreement.EmployeeAgreement,
                 (int)EnumUserAgreement.CompanyParkingHourlyAgreement,
                 (int)EnumUserAgreement.CompanyParkingCarAgreement,
                 (int)EnumUserAgreement.CompanyParkingMiscAgreement
            };
            CompanyUsersAgreement = companyAgreements;
            AgreementUser = null;
            AgreementVehicle = agreement;
            IsNewVehicle = true;

            ShowPriority = Ids.Contains(companyAgreements.AgreementId) 
                            && companyAgreements.CarLimit > (int)EnumAgreementLimit.NONECARLIMIT;

            // The checkbox flags are set before the times, matching the user constructor.
            AddFromTime = (agreement.ActiveFrom != null);
            AddToTime = (agreement.ActiveTo != null);
            FromTime = agreement.ActiveFrom;
            ToTime = agreement.ActiveTo;
            LicensePlate = agreement.PlateNumber;
            FirstName = agreement.FirstName;
            LastName = agreement.LastName;


            // CarLimit is not copied here, so it stays null and is never sent for vehicles.
            Comment = agreement.Comment;
            Priority = agreement.Priority;
            // The times are assigned a second time with the same values. The setters rerun the
            // order check and raise change notifications again.
            FromTime = agreement.ActiveFrom;
            ToTime = agreement.ActiveTo;
        }

        /// <summary>
        /// LicensePlate, Name and Email are plain auto-properties with no change notification.
        /// Changes made after construction do not reach bound views, but they are still read when
        /// requests and messages are built.
        /// </summary>
        public string LicensePlate { get; set; }

        public string Name { get; set; }
        

        public string Email { get; set; }
        

        /// <summary>
        /// This is the parent company agreement. It is used for the priority rule and later to
        /// rebuild the list page after a success.
        /// </summary>
        private CompanyAgreementModel _companyUsersAgreement;
        public CompanyAgreementModel CompanyUsersAgreement
        {
            get { return _companyUsersAgreement; }
            set
            {
                _companyUsersAgreement = value;
                OnPropertyChanged("CompanyUsersAgreement");
            }
        }


        /// <summary>
        /// Set only by the user constructor; the vehicle constructor sets it to null.
        /// </summary>
        private AgreementUserModel agreementUser;
        public AgreementUserModel AgreementUser
        {
            get { return agreementUser; }
            set
            {
                agreementUser = value;
                OnPropertyChanged("AgreementUser");
            }
        }

        /// <summary>
        /// Set only by the vehicle constructor. The edit and delete commands read its
        /// AgreementMappingId.
        /// </summary>
        private AgreementVehicleModel agreementVehicle;
        public AgreementVehicleModel AgreementVehicle
        {
            get { return agreementVehicle; }
            set
            {
                agreementVehicle = value;
                OnPropertyChanged("AgreementVehicle");
            }
        }

        /// <summary>
        /// True means this form is editing a vehicle entry. It is the switch for every branch in
        /// the commands below.
        /// </summary>
        private bool _isNewVehicle;
        public bool IsNewVehicle
        {
            get => _isNewVehicle;
            set
            {
                _isNewVehicle = value;
                OnPropertyChanged("IsNewVehicle");
            }
        }

        private string firstName;
        public string FirstName
        {
            get { return firstName; }
            set
            {
                firstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        private string lastName;
        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                OnPropertyChanged("LastName");
            }
        }


        private bool addFromTime;
        public bool AddFromTime
        {
            get { return addFromTime; }
            set
            {
                addFromTime = value;
                OnPropertyChanged("AddFromTime");
            }
        }

        private bool addToTime;
        public bool AddToTime
        {
            get { return addToTime; }
            set
            {
                addToTime = value;
                OnPropertyChanged("AddToTime");
            }
        }

        /// <summary>
        /// Nullable. The edit request sends GetValueOrDefault(), so a null limit goes to the server
        /// as 0.
        /// </summary>
        private int? carLimit;
        public int? CarLimit
        {
            get { return carLimit; }
            set
            {
                carLimit = value;
                OnPropertyChanged("CarLimit");
            }
        }

        private int priority;
        public int Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                OnPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Bound visibility for the priority field. It is computed once in the constructors.
        /// </summary>
        private bool showPriority;
        public bool ShowPriority
        {
            get { return showPriority; }
            set
            {
                showPriority = value;
                OnPropertyChanged("ShowPriority");
            }
        }

        private string comment;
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
        /// Each change re-checks the range. The error shows only when both times are set and ToTime
        /// is earlier. For example, From 10:00 and To 09:00 shows the error, while clearing either
        /// time hides it.
        /// </summary>
        private DateTime? fromTime;
        public DateTime? FromTime
        {
            get { return fromTime; }
            set
            {
                fromTime = value;
                OnPropertyChanged("FromTime");

                // validation added to on fromTime
                if (this.ToTime == null || this.FromTime == null || this.ToTime >= this.FromTime)
                {
                    IsToTimeErrorMsg = false;
                }
                else
                {
                    // The message text is set before the flag, so the view has the text when the
                    // error becomes visible.
                    ToTimeErrorMsg = SelriTorResource.ToTimeErrorMsg;
                    IsToTimeErrorMsg = true;
                }
            }
        }

        /// <summary>
        /// This runs the same check as FromTime, so the error updates whichever end of the range
        /// changes.
        /// </summary>
        private DateTime? toTime;
        public DateTime? ToTime
        {
            get { return toTime; }
            set
            {
                toTime = value;
                OnPropertyChanged("ToTime");

                // validation added to on toTime
                if (this.ToTime == null || this.FromTime == null || this.ToTime >= this.FromTime)
                {
                    IsToTimeErrorMsg = false;
                }
                else
                {
                    ToTimeErrorMsg = SelriTorResource.ToTimeErrorMsg;
                    IsToTimeErrorMsg = true;
                }
            }
        }

        /// <summary>
        /// Bound visibility of the inline range error. Only the two time setters change it.
        /// </summary>
        private bool isToTimeErrorMsg;

        public bool IsToTimeErrorMsg
        {
            get { return isToTimeErrorMsg; }
            set
            {
                isToTimeErrorMsg = value;
                OnPropertyChanged("IsToTimeErrorMsg");
            }
        }

        private string toTimeErrorMsg;

        public string ToTimeErrorMsg
        {
            get { return toTimeErrorMsg; }
            set
            {
                toTimeErrorMsg = value;
                OnPropertyChanged("ToTimeErrorMsg");
            }
        }

        /// <summary>
        /// Closes this modal without saving anything.
        /// </summary>
        private Command backCommand;
        public Command BackCommand
        {
            get
            {
                return backCommand ?? (
                    backCommand = new Command(async (arg) =>
                    {
                        try
                        {
                            await Application.Current.MainPage.Navigation.PopModalAsync();
                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }

                    })
                );
            }
        }

        /// <summary>
        /// Applies the same rule as the time setters: equal times pass, and a missing time passes.
        /// For example, From 10:00 and To 10:00 returns true, while To 09:59 returns false.
        /// </summary>
        private bool ValidateDataBeforeSend()
        {
            if (this.ToTime != null && this.FromTime != null && this.ToTime < this.FromTime)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Hides the error popup that EditAgreement or CmdDecisionYes opened.
        /// </summary>
        private Command closeErrorPopupCmd;
        public Command CloseErrorPopupCmd
        {
            get
            {
                return closeErrorPopupCmd ?? (
                    closeErrorPopupCmd = new Command(() =>
                    {
                        try
                        {
                            IsErrorPopupView = false;
                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }

                    })
                );
            }
        }

        /// <summary>
        /// Runs when the success popup is dismissed. The modal is popped first, and then the master
        /// page's Detail gets a new list page built from CompanyUsersAgreement.
        /// </summary>
        private Command removePopupCmd;
        public Command RemovePopupCmd
        {
            get
            {
                return removePopupCmd ?? (
                    removePopupCmd = new Command(async () =>
                    {
                        try
                        {

                            this.IsBusy = true;
                            this.IsSuccessPopupView = false;

                            await Application.Current.MainPage.Navigation.PopModalAsync();

                            if (this.IsNewVehicle)
                            {

                                // Vehicle entries return to the vehicle list, and user entries
                                // return to the user list.
                                App.MasterDetailPage.Detail = new NavigationPage(
                                        new AgreementVehiclesList(CompanyUsersAgreement)
                                    );
                            }
                            else
                            {
                                App.MasterDetailPage.Detail = new NavigationPage(
                                    new AgreementUserList(CompanyUsersAgreement)
                                );
                            }

                            this.IsBusy = false;
                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    })
                );
            }
        }

        /// <summary>
        /// Called when a date checkbox changes. Checking a box while the time is already set
        /// restores the date stored on the entry model, which can be null. Checking it while the
        /// time is null sets today at midnight. Unchecking clears the time. Each assignment goes
        /// through the setter, so the range error is re-evaluated.
        /// </summary>
        public void ChangeCheckboxValue(bool IsToTime, bool IsSet)
        {
            if (IsSet)
            {
                if (IsToTime)
                {
                    this.ToTime = this.ToTime != null ? (this.IsNewVehicle ? this.AgreementVehicle?.ActiveTo : this.AgreementUser?.ActiveTo) : DateTime.Today;
                }
                else
                {
                    this.FromTime = this.FromTime != null ? (this.IsNewVehicle ? this.AgreementVehicle?.ActiveFrom : this.AgreementUser?.ActiveFrom) : DateTime.Today;

                }
            }
            else
            {
                if (IsToTime)
                {
                    this.ToTime = null;
                }
                else
                {
                    this.FromTime = null;
                }
            }
        }

        /// <summary>
        /// Saves the form. The flow checks the network, then the time range, then sends the vehicle
        /// or user edit request. It then shows exactly one of the success or error popups, using a
        /// message formatted with the plate or the email.
        /// </summary>
        private Command editAgreement;
        public Command EditAgreement
        {
            get
            {
                return editAgreement ?? (
                    editAgreement = new Command(async () =>
                    {
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                if (ValidateDataBeforeSend() == true)
                                {
                                    bool IsSuccess = false;
                                    // The vehicle request reads AgreementMappingId.Value. If that
                                    // id is null, an InvalidOperationException is thrown and ends
                                    // up in the catch below. Dates are sent as day/month/year
                                    // followed by 24-hour time, or null when a time is unset.
                                    if (this.IsNewVehicle)
                                    {
                                        //vehicle part
                                        CompanyVehicleAgreementEditRequest request = new CompanyVehicleAgreementEditRequest()
                                        {
                                            AgreementDetailMappingId = this.AgreementVehicle.AgreementMappingId.Value,
                                            Id = this.AgreementVehicle.Id,
                                            FirstName = this.FirstName,
                                            LastName = this.LastName,
                                            PlateNumber = this.LicensePlate,
                                            LoginUserId = Helper.LoginUserId,
                                            LoginUserRoleId = Helper.LoginUserRoleId,
                                            Comment = this.Comment,
                                            Priority = this.Priority,
                                            FromDate = this.FromTime?.ToString("dd/MM/yyyy  HH:mm"),
                                            ToDate = this.ToTime?.ToString("dd/MM/yyyy  HH:mm")
                                        };

                                        IsSuccess = await SelriTorService.EditVehicleAgreementDetailByAgreement(request);


                                    }
                                    else
                                    {
                                        // UserRoleId is sent as a string, and a null CarLimit
                                        // becomes 0.
                                        CompanyUserAgreementEditRequest request = new CompanyUserAgreementEditRequest()
                                        {
                                            AgreementDetailId = this.AgreementUser.AgreementDetailId,
                                            UserRoleId = this.AgreementUser.UserRoleId.ToString(),
                                            LoginUserId = Helper.LoginUserId,
                                            Comment = this.Comment,
                                            CarLimit = this.CarLimit.GetValueOrDefault(),
                                            Priority = this.Priority,
                                            FromDate = this.FromTime?.ToString("dd/MM/yyyy HH:mm"),
                                            ToDate = this.ToTime?.ToString("dd/MM/yyyy HH:mm")
                                        };

                                        IsSuccess = await SelriTorService.EditUserAgreementDetailByAgreement(request);

                                    }

                                    // On failure, the error popup is shown and the method returns
                                    // before the success message can overwrite AlertMessage.
                                    if (IsSuccess == false)
                                    {
                                        this.AlertMessage = string.Format(SelriTorResource.AgreementEditFailed, 
                                                                          this.IsNewVehicle ? this.LicensePlate : this.Email
                                                            );
                                        IsErrorPopupView = true;
                                        return;
                                    }
                                    this.AlertMessage = string.Format(SelriTorResource.AgreementEditSuccess,
                                                                            this.IsNewVehicle ? this.LicensePlate : this.Email
                                                            );
                                    IsSuccessPopupView = true;
                                }
                                else
                                {
                                    // This branch is reached only when both times are set and
                                    // ToTime is before FromTime.
                                    this.AlertMessage = SelriTorResource.FormValidationError;
                                    IsErrorPopupView = true;
                                }

                            }
                            else
                            {
                                // When offline, nothing is sent and the form stays open with its
                                // values intact.
                                this.AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }

                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    })
                );
            }
        }

        /// <summary>
        /// Only opens the confirmation popup. The deletion itself happens in CmdDecisionYes.
        /// </summary>
        private Command deleteAgreement;
        public Command DeleteAgreement
        {
            get
            {
                return deleteAgreement ?? (
                    deleteAgreement = new Command(() =>
                    {
                        try
                        {
                            this.IsDletePopupView = true;
                            this.AlertMessage = SelriTorResource.Areyousuredeleteagreement;

                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    })
                );
            }
        }

        /// <summary>
        /// Confirms the deletion. A vehicle entry is deleted by its mapping id alone, and a user
        /// entry by its detail id and role ids. Either server result closes the confirmation popup.
        /// </summary>
        private Command cmdDecisionYes;
        public Command CmdDecisionYes
        {
            get
            {
                return cmdDecisionYes ?? (
                    cmdDecisionYes = new Command(async () =>
                    {
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                bool IsSuccess = false;
                                if (this.IsNewVehicle)
                                {
                                    IsSuccess = await SelriTorService.DeleteVehicleAgreementDetailByAgreement(
                                                                        new APIServices.APIModels.CompanyVehicleAgreementDeleteRequest()
                                                                        {
                                                                            AgreementDetailMappingId = this.AgreementVehicle.AgreementMappingId.Value
                                                                        });
                                }
                                else
                                {
                                    IsSuccess = await SelriTorService.DeleteUserAgreementDetailByAgreement(
                                                                        new APIServices.APIModels.CompanyUserAgreementDeleteRequest()
                                                                        {
                                                                            AgreementDetailId = this.AgreementUser.AgreementDetailId,
                                                                            UserRoleId = this.AgreementUser.UserRoleId.ToString(),
                                                                            LoginUserRoleId = Helper.LoginUserRoleId
                                                                        });
                                }

                                if (IsSuccess)
                                {
                                    // The success popup leads to RemovePopupCmd, which returns to
                                    // the matching list page.
                                    this.AlertMessage = string.Format(SelriTorResource.AgreementDeleteSuccess,
                                                                            this.IsNewVehicle ? this.LicensePlate : this.Email
                                                            );
                                    IsSuccessPopupView = true;
                                    IsDletePopupView = false;
                                }
                                else
                                {
                                    this.AlertMessage = SelriTorResource.UnknownError;
                                    IsErrorPopupView = true;
                                    IsDletePopupView = false;
                                }

                            }
                            else
                            {
                                // When offline, IsDletePopupView is not cleared, so the
                                // confirmation stays open under the error popup.
                                this.AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }

                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    })
                );
            }
        }

        /// <summary>
        /// Cancels the deletion by hiding the confirmation, with no server call.
        /// </summary>
        private Command removeDecionBox;
        public Command RemoveDecionBox
        {
            get
            {
                return removeDecionBox ?? (
                    removeDecionBox = new Command(() =>
                    {
                        try
                        {
                            this.IsDletePopupView = false;
                        }

                        catch (Exception ex)
                        {
                            this.IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }

                    })
                );
            }
        }
    }


    
}
