/*
 * Backs a modal form that adds either a user, identified by email, or a vehicle, identified by
 * license plate, to an existing company agreement; the flag passed to the constructor picks which.
 * The setters for email, plate and the from and to times validate each value as it changes,
 * raising the matching error flag and message for the view. AddNewAgreement checks the network,
 * rechecks the form with ValidateDataBeforeSend, builds one of two request shapes and turns the
 * returned status word into an alert popup. Closing the success popup through RemovePopupCmd pops
 * the modal and replaces the detail page with the user or vehicle list for the same agreement.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using SelriTor.Models;
using SelriTor.APIServices;
using SelriTor.Utility;
using System.Net.Http;
using SelriTor.APIServices.APIModels;
using SelriTor.Views;
using SelriTor.Resources;

namespace SelriTor.ViewModels
{
    public class AddToAgreementCompanyUserViewModel : BaseViewModel
    {
        /// <summary>
        /// Agreement that the new user or vehicle is attached to; its AgreementDetailId goes into
        /// both request types, and the whole model is handed to the list page after success.
        /// </summary>
        CompanyAgreementModel _companyUsersAgreement;


        /// <summary>
        /// True selects the vehicle path, which needs a plate and sends the vehicle request; false
        /// selects the user path, which needs an email and sends the user request.
        /// </summary>
        bool _isNewVehicle;
        // Columns
        string firstName;
        string lastName;
        string userEmail;
        string licensePlate;
        int? carLimit;
        /// <summary>
        /// Starts at 5 and is sent as it stands, whether or not ShowPriority makes the field
        /// visible.
        /// </summary>
        int priority = 5;
        string comment;
        bool addFromTime;
        bool addToTime;
        /// <summary>
        /// Null means no bound on that side; ChangeCheckboxValue switches each between today's date
        /// and null.
        /// </summary>
        DateTime? fromTime;
        DateTime? toTime;
        bool showPriority;

        #region Form Validation

        /// <summary>
        /// The message strings below are assigned only when a flag is raised, and clearing a flag
        /// leaves the last message in place.
        /// </summary>
        bool isUserEmailErrorMsg;
        bool isToTimeErrorMsg;
        bool isLicensePlateErrorMsg;

        string licensePlateErrorMsg;
        string toTimeErrorMsg;
        string userEmailErrorMsg;

        #endregion

        #region Command Objects

        Command backCommand;
        Command addNewAgreement;
        Command closeErrorPopupCmd;
        Command removePopupCmd;

        #endregion

        #region Constructor(s)

        public AddToAgreementCompanyUserViewModel()
        {

        }

        /// <summary>
        /// ShowPriority is true only when the agreement's AgreementId is in the listed set and its
        /// CarLimit is above zero. For example, AgreementId 3 with CarLimit 2 shows the priority
        /// field, while AgreementId 5, or CarLimit 0, hides it.
        /// </summary>
        public AddToAgreementCompanyUserViewModel(CompanyAgreementModel companyAgreement, bool IsVehicle)
        {
            var agreementTypeWithCarLimits = new List<int> { 1, 2, 3, 4, 7, 8 };
            CompanyUsersAgreement = companyAgreement;
            IsNewVehicle = IsVehicle;
            ShowPriority = agreementTypeWithCarLimits.Contains(companyAgreement.AgreementId) && companyAgreement.CarLimit > 0;
            // Both checkboxes start unticked and both times unset; assigning null here still runs
            // the time setters, which clear IsToTimeErrorMsg.
            AddFromTime = false;
            AddToTime = false;
            FromTime = null;
            ToTime = null;
        }
        #endregion

        #region Properties

        public CompanyAgreementModel CompanyUsersAgreement
        {
            get => _companyUsersAgreement;
            set
            {
                _companyUsersAgreement = value;
                this.OnPropertyChanged(nameof(CompanyUsersAgreement));
            }
        }

        #region From Time & To Time

        public bool AddFromTime
        {
            get => addFromTime;
            set
            {
                addFromTime = value;
                this.OnPropertyChanged(nameof(AddFromTime));
            }
        }
        public bool AddToTime
        {
            get => addToTime;
            set
            {
                addToTime = value;
                this.OnPropertyChanged(nameof(AddToTime));
            }
        }
        #endregion

        #region User Email

        /// <summary>
        /// Validates on every change: an empty or whitespace value sets EmailErrorMsg, a value that
        /// fails Helper.IsValidEmail after trimming sets InvalidEmailFormat, and a valid one clears
        /// the flag.
        /// </summary>
        public string UserEmail
        {
            set
            {
                userEmail = value;
                this.OnPropertyChanged(nameof(UserEmail));

                if (!string.IsNullOrWhiteSpace(UserEmail))
                {
                    if (Helper.IsValidEmail(UserEmail.Trim()))
                    {
                        IsUserEmailErrorMsg = false;
                    }
                    else
                    {
                        UserEmailErrorMsg = SelriTorResource.InvalidEmailFormat;
                        IsUserEmailErrorMsg = true;
                    }
                }
                else
                {
                    UserEmailErrorMsg = SelriTorResource.EmailErrorMsg;
                    IsUserEmailErrorMsg = true;
                }
            }

            get { return userEmail; }
        }

        public string FirstName
        {
            get { return firstName; }
            set
            {
                firstName = value;
                this.OnPropertyChanged(nameof(FirstName));
            }
        }


        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                this.OnPropertyChanged(nameof(LastName));
            }
        }

        #endregion
       
        #region License Plate
        /// <summary>
        /// Only emptiness is checked here, and whitespace counts as empty, so a value of a single
        /// space raises LicensePlateErrorMsg.
        /// </summary>
        public string LicensePlate
        {
            set
            {
                licensePlate = value;
                this.OnPropertyChanged(nameof(LicensePlate));
                if (!string.IsNullOrWhiteSpace(LicensePlate))
                {
                    IsLicensePlateErrorMsg = false;
                }
                else
                {
                    LicensePlateErrorMsg = SelriTorResource.LicensePlateErrorMsg;
                    IsLicensePlateErrorMsg = true;
                }
            }

            get { return licensePlate; }
        }
        #endregion 

        /// <summary>
        /// Sent only on the user path, where GetValueOrDefault turns null into 0.
        /// </summary>
        public int? CarLimit
        {
            get { return carLimit; }
            set
            {
                carLimit = value;
                this.OnPropertyChanged(nameof(CarLimit));
            }
        }

        public int Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                this.OnPropertyChanged(nameof(Priority));
            }
        }

        public bool ShowPriority
        {
            get { return showPriority; }
            set
            {
                showPriority = value;
                this.OnPropertyChanged(nameof(ShowPriority));
            }
        }

        public string Comment
        {
            get { return comment; }
            set
            {
                comment = value;
                this.OnPropertyChanged(nameof(Comment));
            }
        }

        /// <summary>
        /// Both time setters apply the same rule: the error shows only when both times are set and
        /// ToTime is earlier than FromTime. For example, FromTime at 12:00 with ToTime at 11:00 on
        /// the same day raises ToTimeErrorMsg, and clearing either time clears it.
        /// </summary>
        public DateTime? FromTime
        {
            get => fromTime;
            set
            {
                fromTime = value;
                this.OnPropertyChanged(nameof(FromTime));

                // The check runs from this side too, so moving FromTime past an existing ToTime
                // raises the error, not only editing ToTime.
                if (ToTime == null || FromTime == null || (ToTime >= FromTime))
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
        /// Uses the same rule as FromTime; either setter can raise or clear the shared ToTime
        /// error.
        /// </summary>
        public DateTime? ToTime
        {
            get => toTime;
            set
            {
                toTime = value;
                this.OnPropertyChanged(nameof(ToTime));

                if (ToTime == null || FromTime == null || (ToTime >= FromTime))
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

        public bool IsNewVehicle
        {
            get => _isNewVehicle;
            set
            {
                _isNewVehicle = value;
                this.OnPropertyChanged(nameof(IsNewVehicle));
            }
        }


        public bool IsUserEmailErrorMsg
        {
            get
            {
                return isUserEmailErrorMsg;
            }
            set
            {
                isUserEmailErrorMsg = value;
                this.OnPropertyChanged(nameof(IsUserEmailErrorMsg));
            }
        }

        public bool IsToTimeErrorMsg
        {
            get
            {
                return isToTimeErrorMsg;
            }
            set
            {
                isToTimeErrorMsg = value;
                this.OnPropertyChanged(nameof(IsToTimeErrorMsg));
            }
        }

        public bool IsLicensePlateErrorMsg
        {
            get
            {
                return isLicensePlateErrorMsg;
            }
            set
            {
                isLicensePlateErrorMsg = value;
                this.OnPropertyChanged(nameof(IsLicensePlateErrorMsg));
            }
        }

        public string LicensePlateErrorMsg
        {
            get
            {
                return licensePlateErrorMsg;
            }
            set
            {
                licensePlateErrorMsg = value;
                this.OnPropertyChanged(nameof(LicensePlateErrorMsg));
            }
        }

        public string ToTimeErrorMsg
        {
            get
            {
                return toTimeErrorMsg;
            }
            set
            {
                toTimeErrorMsg = value;
                this.OnPropertyChanged(nameof(ToTimeErrorMsg));
            }
        }

        public string UserEmailErrorMsg
        {
            get
            {
                return userEmailErrorMsg;
            }
            set
            {
                userEmailErrorMsg = value;
                this.OnPropertyChanged(nameof(UserEmailErrorMsg));
            }
        }
        #endregion

        #region ICommand
        public Command BackCommand
        {
            get
            {
                // Each command is created on first get and cached in its field, so the view binds
                // to one instance. Back only pops the modal; nothing is sent.
                return backCommand ?? (backCommand = new Command(async (arg) =>
                {
                    try
                    {
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }


        }
        public Command AddNewAgreement
        {
            get
            {
                // Steps run in a fixed order: the network check, then ValidateDataBeforeSend, then
                // one service call. If either check fails, an error popup is shown and the service
                // is not called.
                return addNewAgreement ?? (addNewAgreement = new Command(async () =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            if (ValidateDataBeforeSend())
                            {
                                // Add user to Agreement
                                UserDashboardApiRequest user = new UserDashboardApiRequest
                                {
                                    LoginUserRoleId = Helper.LoginUserRoleId,
                                    LoginUserId = Helper.LoginUserId
                                };
                                string response = string.Empty;
                                // The vehicle path sends the trimmed plate and no email or car
                                // limit. The user path sends the email as entered, CarLimit with
                                // null as 0, and a fixed company name.
                                if (IsNewVehicle)
                                {
                                    // Times go out as day/month/year 24-hour strings; for example,
                                    // the 5th of March at 14:30 becomes "05/03/<year> 14:30". An
                                    // unset time is sent as null.
                                    CompanyUserAgreementAddVehicleRequest addVehicleRequest = new CompanyUserAgreementAddVehicleRequest
                                    {
                                        AgreementDetailId = CompanyUsersAgreement.AgreementDetailId,
                                        UserDashboardApiRequest = user,
                                        VehicleEditModel = new VehicleViewModel
                                        {
                                            PlateNumber = LicensePlate.Trim(),
                                            FirstName = FirstName,
                                            LastName = LastName,
                                            FromDate = FromTime?.ToString("dd/MM/yyyy HH:mm"),
                                            ToDate = ToTime?.ToString("dd/MM/yyyy HH:mm"),
                                            Priority = Priority,
                                            Comment = Comment
                                        }
                                    };

                                    response = await SelriTorService.AddVehicleByCompanyUser(addVehicleRequest);

                                }
                                else
                                {
                                    CompanyUserAgreementAddUserRequest addUserRequest = new CompanyUserAgreementAddUserRequest
                                    {
                                        AgreementDetailId = CompanyUsersAgreement.AgreementDetailId,
                                        UserDashboardApiRequest = user,
                                        UserEditModel = new UserViewModelEdit
                                        {
                                            Email = UserEmail,
                                            CarLimit = CarLimit.GetValueOrDefault(),
                                            FirstName = FirstName,
                                            LastName = LastName,
                                            FromDate = FromTime?.ToString("dd/MM/yyyy HH:mm"),
                                            ToDate = ToTime?.ToString("dd/MM/yyyy HH:mm"),
                                            Priority = Priority,
                                            Comment = Comment,
                                            CompanyName = "Unknown",
                                        }
                                    };
                                    response = await SelriTorService.AddAgreementWithUserByComUser(addUserRequest);
                                }

                                // The service replies with a status word. Empty means unknown
                                // error, "failed" gives an error popup, and "added", "created" or
                                // "exist" each give a success popup naming the plate or email. Any
                                // other text shows no popup.
                                if (string.IsNullOrEmpty(response))
                                {
                                    AlertMessage = SelriTorResource.UnknownError;
                                    IsErrorPopupView = true;
                                    return;
                                }
                                else if (response == "failed")
                                {
                                    AlertMessage = string.Format(SelriTorResource.AgreementAddFailed, IsNewVehicle ? LicensePlate : UserEmail);
                                    IsErrorPopupView = true;
                                    return;
                                }
                                else if (response == "added")
                                {
                                    AlertMessage = string.Format(SelriTorResource.AgreementAddSuccess, IsNewVehicle ? LicensePlate : UserEmail);
                                    IsSuccessPopupView = true;
                                    return;
                                }
                                else if (response == "created")
                                {
                                    AlertMessage = string.Format(SelriTorResource.AgreementAddCreated, IsNewVehicle ? LicensePlate : UserEmail);
                                    IsSuccessPopupView = true;
                                    return;
                                }
                                else if (response == "exist")
                                {
                                    AlertMessage = string.Format(SelriTorResource.AgreementAddExist, IsNewVehicle ? LicensePlate : UserEmail);
                                    IsSuccessPopupView = true;
                                    return;
                                }

                            }
                            else
                            {
                                // Shows one general message, whichever field caused the check to
                                // fail.
                                AlertMessage = SelriTorResource.FormValidationError;
                                IsErrorPopupView = true;
                                return;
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
                        // IsBusy is reset and the exception is passed to
                        // Helper.GlobalErrorTrashing; every command in this class ends its catch
                        // this way.
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }

                }));
            }
        }

        /// <summary>
        /// Repeats the setter rules in one place, because the setters run only when a field is
        /// edited. The vehicle path needs a non-empty plate; the user path needs a non-empty email
        /// that passes Helper.IsValidEmail as entered, without trimming. In both paths ToTime must
        /// not be earlier than FromTime.
        /// </summary>
        bool ValidateDataBeforeSend()
        {
            if ((IsNewVehicle && !string.IsNullOrEmpty(LicensePlate)) || (!IsNewVehicle && !string.IsNullOrEmpty(UserEmail) && Helper.IsValidEmail(UserEmail)))
                return ToTime == null || FromTime == null || (ToTime >= FromTime);

            return false;
        }

        public Command CloseErrorPopupCmd
        {
            get
            {
                // Only hides the error popup; the form keeps its values so they can be corrected
                // and sent again.
                return closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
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
                }));
            }
        }
        public Command RemovePopupCmd
        {
            get
            {
                // Used after a success popup. It pops the modal first, then replaces the
                // master-detail Detail page with a new vehicle or user list for
                // CompanyUsersAgreement, depending on IsNewVehicle.
                return removePopupCmd ?? (removePopupCmd = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        IsSuccessPopupView = false;
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                        if (IsNewVehicle)
                        {
                            App.MasterDetailPage.Detail = new NavigationPage(new AgreementVehiclesList(CompanyUsersAgreement));
                        }
                        else
                        {
                            App.MasterDetailPage.Detail = new NavigationPage(new AgreementUserList(CompanyUsersAgreement));
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// Links a checkbox to a time. Ticking sets that time to today at midnight and unticking
        /// sets it to null. Both go through the setters, so the range check runs again; ticking
        /// From and then To gives equal values, which pass ToTime &gt;= FromTime.
        /// </summary>
        public void ChangeCheckboxValue(bool IsToTime, bool IsSet)
        {
            if (IsSet)
            {
                if (IsToTime)
                {
                    ToTime = DateTime.Today;
                }
                else
                {
                    FromTime = DateTime.Today;
                }
            }
            else
            {
                if (IsToTime)
                {
                    ToTime = null;
                }
                else
                {
                    FromTime = null;
                }
            }
        }
        #endregion
    }
}
