/*
 * Holds the sign-up form's six fields and their error flags for binding. SignUpCmd runs
 * ValidateSignUp and stops on any error or a missing network. Otherwise it sends the trimmed
 * values as an UpdateUserRequest that uses the email as the user name. A success replaces the main
 * page with a new login page. Refusals and exceptions set AlertMessage and open the inherited
 * error popup.
 */
using System;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// Backs the sign-up page. The page's Unfocused handlers set the field error flags as the user
    /// leaves a field; SignUpCmd checks every field again before it sends the account to the
    /// service, and on success goes to the login page.
    /// </summary>
    public class SignUpViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Field text as the page binds it. Each is null until typed, which ValidateSignUp treats
        /// as blank.
        /// </summary>
        string firstName, lastName, userEmail, userContact, password, address;
        /// <summary>
        /// Each message has a bool that shows it, and IsAddresVisiable is the address field's bool.
        /// Only the bools decide whether sign-up goes ahead.
        /// </summary>
        string firstNameErrorMsg, lastNameErrorMsg, userEmailErrorMsg, contactErrorMsg, passwordErrorMsg, addressErrorMsg;
        bool isFirstNameErrorMsg, isLastNameErrorMsg, isUserEmailErrorMsg, isUserContactErrorMsg, isPasswordErrorMsg, isAddresVisiable;
        /// <summary>
        /// Each command is created on its first get and reused afterwards.
        /// </summary>
        Command signUpCmd, loginCmd, closeErrorPopupCmd;
        #endregion

        #region Properties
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

        public string UserEmail
        {
            get => userEmail;
            set
            {
                userEmail = value;
                OnPropertyChanged(nameof(UserEmail));
            }
        }

        public string UserContact
        {
            get => userContact;
            set
            {
                userContact = value;
                OnPropertyChanged(nameof(UserContact));
            }
        }

        public string Password
        {
            get => password;
            set
            {
                password = value;
                OnPropertyChanged(nameof(Password));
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

        public string FirstNameErrorMsg
        {
            get => firstNameErrorMsg;
            set
            {
                firstNameErrorMsg = value;
                OnPropertyChanged(nameof(FirstNameErrorMsg));
            }
        }

        public bool IsFirstNameErrorMsg
        {
            get => isFirstNameErrorMsg;
            set
            {
                isFirstNameErrorMsg = value;
                OnPropertyChanged(nameof(IsFirstNameErrorMsg));
            }
        }

        public string LastNameErrorMsg
        {
            get => lastNameErrorMsg;
            set
            {
                lastNameErrorMsg = value;
                OnPropertyChanged(nameof(LastNameErrorMsg));
            }
        }

        public bool IsLastNameErrorMsg
        {
            get => isLastNameErrorMsg;
            set
            {
                isLastNameErrorMsg = value;
                OnPropertyChanged(nameof(IsLastNameErrorMsg));
            }
        }

        public string UserEmailErrorMsg
        {
            get => userEmailErrorMsg;
            set
            {
                userEmailErrorMsg = value;
                OnPropertyChanged(nameof(UserEmailErrorMsg));
            }
        }

        public bool IsUserEmailErrorMsg
        {
            get => isUserEmailErrorMsg;
            set
            {
                isUserEmailErrorMsg = value;
                OnPropertyChanged(nameof(IsUserEmailErrorMsg));
            }
        }

        public string ContactErrorMsg
        {
            get => contactErrorMsg;
            set
            {
                contactErrorMsg = value;
                OnPropertyChanged(nameof(ContactErrorMsg));
            }
        }

        public bool IsUserContactErrorMsg
        {
            get => isUserContactErrorMsg;
            set
            {
                isUserContactErrorMsg = value;
                OnPropertyChanged(nameof(IsUserContactErrorMsg));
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

        public string AddressErrorMsg
        {
            get => addressErrorMsg;
            set
            {
                addressErrorMsg = value;
                OnPropertyChanged(nameof(AddressErrorMsg));
            }
        }

        /// <summary>
        /// Shows the address error (the name is kept as the page spells it).
        /// </summary>
        public bool IsAddresVisiable
        {
            get => isAddresVisiable;
            set
            {
                isAddresVisiable = value;
                OnPropertyChanged(nameof(IsAddresVisiable));
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Hides the popup that SignUpCmd opens on failure.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get => closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
            {
                IsErrorPopupView = false;
            }));
        }

        /// <summary>
        /// Back to the login page, which becomes the root again.
        /// </summary>
        public Command LoginCmd
        {
            get => loginCmd ?? (loginCmd = new Command(() =>
            {
                try
                {
                    // Replacing MainPage drops the sign-up page, so Back cannot return to it.
                    Application.Current.MainPage = new NavigationPage(new LoginPage());
                }
                catch (Exception ex)
                {
                    // A failure is only logged, and the sign-up page stays shown.
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        public Command SignUpCmd
        {
            get => signUpCmd ?? (signUpCmd = new Command(async () =>
            {
                try
                {
                    // ValidateSignUp only sets flags. A failed check returns here with the typed
                    // values untouched.
                    if (!ValidateSignUp())
                    {
                        return;
                    }
                    // Checked only after validation passes, so an offline user still sees field
                    // errors first.
                    if (!Helper.IsNetworkAvailablity())
                    {
                        AlertMessage = SelriTorResource.NoInternetAvailable;
                        IsErrorPopupView = true;
                        return;
                    }
                    IsBusy = true;
                    // Every field is trimmed except the password, which is sent exactly as typed.
                    // The email is used both as user name and as email.
                    var result = await SelriTorService.DoSignUp(new UpdateUserRequest
                    {
                        FirstName = FirstName.Trim(),
                        LastName = LastName.Trim(),
                        UserName = UserEmail.Trim(),
                        Email = UserEmail.Trim(),
                        PhoneNumber = UserContact.Trim(),
                        Password = Password,
                        Address = Address.Trim(),
                    });
                    // IsBusy is cleared here and again in finally, so it ends false on every path.
                    IsBusy = false;
                    // A null result and success false both take the else branch.
                    if (result != null && result.success)
                    {
                        // The new account signs in from the login page; an account that still
                        // needs activation is told so there.
                        Application.Current.MainPage = new NavigationPage(new LoginPage());
                    }
                    else
                    {
                        // Only the exact message "EmailExists" gets its own text. Any other
                        // message, or no reply at all, gives the unknown error.
                        AlertMessage = result?.message == "EmailExists" ? SelriTorResource.EmailExists : SelriTorResource.UnknownError;
                        IsErrorPopupView = true;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the trims or from the service call end here with the generic
                    // error.
                    IsBusy = false;
                    AlertMessage = SelriTorResource.UnknownError;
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
        /// Sets every field's error flag, with the same messages as the page's Unfocused handlers,
        /// and returns true only when no field has an error.
        /// </summary>
        bool ValidateSignUp()
        {
            // First and last name only need non-blank text. The message is set every time, and the
            // bool alone decides whether it shows.
            IsFirstNameErrorMsg = string.IsNullOrWhiteSpace(FirstName);
            FirstNameErrorMsg = SelriTorResource.FormValidationError;
            IsLastNameErrorMsg = string.IsNullOrWhiteSpace(LastName);
            LastNameErrorMsg = SelriTorResource.FormValidationError;

            if (string.IsNullOrWhiteSpace(UserEmail))
            {
                UserEmailErrorMsg = SelriTorResource.EmailErrorMsg;
                IsUserEmailErrorMsg = true;
            }
            else if (!Helper.IsValidEmail(UserEmail.Trim()))
            {
                UserEmailErrorMsg = SelriTorResource.InvalidEmailFormat;
                IsUserEmailErrorMsg = true;
            }
            else
            {
                IsUserEmailErrorMsg = false;
            }

            // IsNullOrEmpty lets a value of only spaces past this test. That value then reaches
            // IsPhoneValue as an empty string after Trim.
            if (string.IsNullOrEmpty(UserContact))
            {
                ContactErrorMsg = SelriTorResource.PhoneErrorMsg;
                IsUserContactErrorMsg = true;
            }
            else if (!Helper.IsPhoneValue(UserContact.Trim()))
            {
                ContactErrorMsg = SelriTorResource.InvalidPhoneFormat;
                IsUserContactErrorMsg = true;
            }
            else
            {
                IsUserContactErrorMsg = false;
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

            // IsNullOrEmpty lets an address of only spaces pass. SignUpCmd's Trim then sends it as
            // an empty string.
            if (string.IsNullOrEmpty(Address))
            {
                AddressErrorMsg = SelriTorResource.AddressMsg;
                IsAddresVisiable = true;
            }
            else
            {
                IsAddresVisiable = false;
            }

            // Every check above has already run, so all failing fields show their messages
            // together.
            return !IsFirstNameErrorMsg && !IsLastNameErrorMsg && !IsUserEmailErrorMsg && !IsUserContactErrorMsg && !IsPasswordErrorMsg && !IsAddresVisiable;
        }
        #endregion
    }
}
