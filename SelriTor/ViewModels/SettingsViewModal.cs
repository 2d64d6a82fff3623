/*
 * Loads the signed-in user's profile from the stored UserData JSON into bindable fields and offers
 * a two-item gender list. SaveCmd validates email, phone and password and checks the network. It
 * then sends the fields together with the stored user name, city, zipcode and login ids. A
 * successful reply is written back into the same stored JSON. Failures show the popup through the
 * inherited AlertMessage and IsErrorPopupView.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// Backs the profile settings page: the fields start from the stored login, and SaveCmd sends
    /// them with the password to the service and stores what it answers.
    /// </summary>
    public class SettingsViewModal : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Backing fields. Each property setter raises PropertyChanged with its own name so the
        /// page's bindings follow.
        /// </summary>
        string firstName, lastName, email, phoneNo, address, password, gender;
        /// <summary>
        /// Each message string pairs with a bool that shows it. Only the bools decide whether a
        /// save may go ahead.
        /// </summary>
        string emailErrormsg, phoneNoErrorMsg, passwordErrorMsg;
        bool isEmailErrorMsg, isPhoneNoErrorMsg, isPasswordErrorMsg;
        GenderModel selectedGender;
        ObservableCollection<GenderModel> genderItemSource;
        /// <summary>
        /// Each command is created on its first get and reused afterwards.
        /// </summary>
        Command saveCmd, closeErrorPopupCmd;
        #endregion

        public SettingsViewModal()
        {
            // No resource keys exist for the gender names.
            GenderItemSource = new ObservableCollection<GenderModel>
            {
                new GenderModel { GenderId = 1, Gender = "Male" },
                new GenderModel { GenderId = 2, Gender = "Female" },
            };
            // An exception, for example from malformed JSON, is logged and stops the filling at
            // that point, so any later fields stay empty.
            try
            {
                string userObj = Helper.GetUserData("UserData");
                // With no stored login every field stays empty, but the gender list is still
                // filled.
                if (!string.IsNullOrWhiteSpace(userObj))
                {
                    var data = JsonConvert.DeserializeObject<LoginResponse>(userObj).data;
                    FirstName = data.firstName;
                    LastName = data.lastName;
                    Email = data.email;
                    PhoneNo = data.phoneNumber;
                    Address = data.address;
                    Gender = data.gender;
                    // The match is on the stored gender text. A value other than "Male" or
                    // "Female" gives a null selection, and Gender keeps the stored text.
                    SelectedGender = GenderItemSource.FirstOrDefault(x => x.Gender == data.gender);
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }

        #region Properties
        public ObservableCollection<GenderModel> GenderItemSource
        {
            get => genderItemSource;
            set
            {
                genderItemSource = value;
                OnPropertyChanged(nameof(GenderItemSource));
            }
        }

        public GenderModel SelectedGender
        {
            get => selectedGender;
            set
            {
                selectedGender = value;
                OnPropertyChanged(nameof(SelectedGender));
                // A null selection keeps the previous Gender, so clearing the picker does not
                // blank the value sent on save.
                if (value != null)
                {
                    Gender = value.Gender;
                }
            }
        }

        public string Gender
        {
            get => gender;
            set
            {
                gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }

        public string FirstName
        {
            get => firstName;
            set
            {
                firstName = value;
                OnPropertyChanged(nameof(FirstName));
            }
        }

        public string LastName
        {
            get => lastName;
            set
            {
                lastName = value;
                OnPropertyChanged(nameof(LastName));
            }
        }

        public string Email
        {
            get => email;
            set
            {
                email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public string PhoneNo
        {
            get => phoneNo;
            set
            {
                phoneNo = value;
                OnPropertyChanged(nameof(PhoneNo));
            }
        }

        public string Address
        {
            get => address;
            set
            {
                address = value;
                OnPropertyChanged(nameof(Address));
            }
        }

        /// <summary>
        /// Required on every save and cleared after a successful one.
        /// </summary>
        public string Password
        {
            get => password;
            set
            {
                password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public string EmailErrormsg
        {
            get => emailErrormsg;
            set
            {
                emailErrormsg = value;
                OnPropertyChanged(nameof(EmailErrormsg));
            }
        }

        public bool IsEmailErrorMsg
        {
            get => isEmailErrorMsg;
            set
            {
                isEmailErrorMsg = value;
                OnPropertyChanged(nameof(IsEmailErrorMsg));
            }
        }

        public string PhoneNoErrorMsg
        {
            get => phoneNoErrorMsg;
            set
            {
                phoneNoErrorMsg = value;
                OnPropertyChanged(nameof(PhoneNoErrorMsg));
            }
        }

        public bool IsPhoneNoErrorMsg
        {
            get => isPhoneNoErrorMsg;
            set
            {
                isPhoneNoErrorMsg = value;
                OnPropertyChanged(nameof(IsPhoneNoErrorMsg));
            }
        }

        public string PasswordErrorMsg
        {
            get => passwordErrorMsg;
            set
            {
                passwordErrorMsg = value;
                OnPropertyChanged(nameof(PasswordErrorMsg));
            }
        }

        public bool IsPasswordErrorMsg
        {
            get => isPasswordErrorMsg;
            set
            {
                isPasswordErrorMsg = value;
                OnPropertyChanged(nameof(IsPasswordErrorMsg));
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Hides the popup that SaveCmd opens on failure.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get => closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
            {
                IsErrorPopupView = false;
            }));
        }

        public Command SaveCmd
        {
            get => saveCmd ?? (saveCmd = new Command(async () =>
            {
                try
                {
                    // Validation runs first and sets the error flags the page shows, so nothing is
                    // sent while any flag is up.
                    if (!ValidateSettings())
                    {
                        return;
                    }
                    if (!Helper.IsNetworkAvailablity())
                    {
                        AlertMessage = SelriTorResource.NoInternetAvailable;
                        IsErrorPopupView = true;
                        return;
                    }
                    IsBusy = true;
                    // The stored login supplies the values the page does not edit: user name, city
                    // and zipcode.
                    var loginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    // Email and phone are sent trimmed, as validation checked them. Names,
                    // address, gender and password go as typed.
                    var response = await SelriTorService.UpdateUser(new UpdateUserRequest
                    {
                        UserName = loginResponse.data.userName,
                        FirstName = FirstName,
                        LastName = LastName,
                        Email = Email.Trim(),
                        PhoneNumber = PhoneNo.Trim(),
                        Address = Address,
                        City = loginResponse.data.city,
                        Zipcode = loginResponse.data.zipcode,
                        Gender = Gender,
                        Password = Password,
                        userDashboardApiRequest = new UserDashboardApiRequest { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId },
                    });
                    // IsBusy is cleared here and again in finally, so it ends false on every path.
                    IsBusy = false;
                    // A null reply and Success false both lead to the generic update error.
                    if (response != null && response.Success)
                    {
                        // The stored login keeps the new profile, so the menu's greeting and this
                        // page show it from now on.
                        loginResponse.data.firstName = response.FirstName;
                        loginResponse.data.lastName = response.LastName;
                        loginResponse.data.email = response.Email;
                        // The user name also takes the reply's value, although the request sent
                        // the stored one.
                        loginResponse.data.userName = response.UserName;
                        loginResponse.data.phoneNumber = response.PhoneNumber;
                        loginResponse.data.address = response.Address;
                        loginResponse.data.gender = response.Gender;
                        // The whole UserData entry is rewritten. Fields not set above, such as
                        // city and the ids, keep their stored values.
                        Helper.AddPreferencesData("UserData", JsonConvert.SerializeObject(loginResponse));
                        // After this, a second save fails validation until the password is typed
                        // again.
                        Password = string.Empty;
                    }
                    else
                    {
                        AlertMessage = SelriTorResource.SettingUpdateError;
                        IsErrorPopupView = true;
                    }
                }
                catch (Exception ex)
                {
                    // This error covers exceptions from reading the stored login as well as from
                    // the service call.
                    IsBusy = false;
                    AlertMessage = SelriTorResource.SettingUpdateError;
                    IsErrorPopupView = true;
                    Helper.GlobalErrorTrashing(ex);
                }
                finally { IsBusy = false; }
            }));
        }
        #endregion

        #region Basic Validation
        /// <summary>
        /// Called by the page for a non-blank password: shows the format message unless it is a
        /// valid password.
        /// </summary>
        public void PasswordCheck()
        {
            if (Helper.IsValidPassword(Password))
            {
                IsPasswordErrorMsg = false;
            }
            else
            {
                PasswordErrorMsg = SelriTorResource.PasswordFormat;
                IsPasswordErrorMsg = true;
            }
        }

        /// <summary>
        /// The same checks as the page's Unfocused handlers, run on every field; true only when
        /// none fails.
        /// </summary>
        bool ValidateSettings()
        {
            if (string.IsNullOrWhiteSpace(Email))
            {
                EmailErrormsg = SelriTorResource.EmailErrorMsg;
                IsEmailErrorMsg = true;
            }
            else if (!Helper.IsValidEmail(Email.Trim()))
            {
                EmailErrormsg = SelriTorResource.InvalidEmailFormat;
                IsEmailErrorMsg = true;
            }
            else
            {
                IsEmailErrorMsg = false;
            }

            // IsNullOrEmpty lets a value of only spaces past this test. That value then reaches
            // IsPhoneValue as an empty string after Trim.
            if (string.IsNullOrEmpty(PhoneNo))
            {
                PhoneNoErrorMsg = SelriTorResource.PhoneErrorMsg;
                IsPhoneNoErrorMsg = true;
            }
            else if (!Helper.IsPhoneValue(PhoneNo.Trim()))
            {
                PhoneNoErrorMsg = SelriTorResource.InvalidPhoneFormat;
                IsPhoneNoErrorMsg = true;
            }
            else
            {
                IsPhoneNoErrorMsg = false;
            }

            // A blank password gets the required message. Otherwise PasswordCheck sets or clears
            // the format message.
            if (string.IsNullOrWhiteSpace(Password))
            {
                PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
                IsPasswordErrorMsg = true;
            }
            else
            {
                PasswordCheck();
            }

            // All three checks have run before this line, so every failing field shows its message
            // at once, not just the first one.
            return !IsEmailErrorMsg && !IsPhoneNoErrorMsg && !IsPasswordErrorMsg;
        }
        #endregion
    }
}
