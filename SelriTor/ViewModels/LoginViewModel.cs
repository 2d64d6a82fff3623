/*
 * Backs the login screen and its popups through data binding. Each bindable property raises
 * OnPropertyChanged so the view refreshes, and each command is built on the first read of its
 * property and then cached in its backing field. A login attempt flows from UserName and
 * LoginPassword through ValidateLogIn into SelriTorService.DoLoginIn. The reply either replaces
 * Application.Current.MainPage or raises one of the error popups. The forgot-password and
 * email-activation flows share UserEmail, whose setter validates it, and a set of popup flags that
 * commands switch on and off. Several setters also validate as the user types, updating the
 * matching error flags and messages.
 */
using System;
using System.Net.Http;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// IsBusy, AlertMessage, IsErrorPopupView, IsRemovePopup, IsSuccessPopupView and
    /// OnPropertyChanged are not declared in this class, so they come from BaseViewModel.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// The three checkbox flags are sent by CommandAccept as the terms, privacy and
        /// personal-information consents, in that order.
        /// </summary>
        bool chk1, chk2, chk3, isVisableTermsCondition;
        /// <summary>
        /// Each command field stays null until its property is first read, and later reads return
        /// the same Command instance.
        /// </summary>
        Command closeEnterOTPPopupCmd, closeEnterActivationPopUpCmd, submitOTPCmd, sendOTPCommand, sendEmailActivate, resetPasswrodCmd, showConfirmPasswordLableCmd, hideConfirmPasswordLableCmd, goValidateOTPCmd, forgotPasswordCmd, activateEmailCmd;
        /// <summary>
        /// Popup visibility flags; the close commands clear most of them together rather than one
        /// at a time.
        /// </summary>
        bool isEnterOTPPopup, isForgotPasswordPopupView, isActivateErrorPopupView, isActivatePopupView, isOTPErrorMsg;
        Command loginCmd;
        /// <summary>
        /// Backing fields for the OTP entry and its error message.
        /// </summary>
        string otpErrorMsg, otpACtivateErrorMsg, otp;
        Command closeErrorPopupCmd, loginCommand, hideLableCmd, showLableCmd;
        #endregion

        /// <summary>
        /// Raises change notification on every set, even when the value is unchanged, because there
        /// is no equality check.
        /// </summary>
        public bool Chk1
        {
            get => chk1;
            set
            {
                chk1 = value;
                OnPropertyChanged(nameof(Chk1));
            }
        }

        public bool Chk2
        {
            get => chk2;
            set
            {
                chk2 = value;
                OnPropertyChanged(nameof(Chk2));
            }
        }

        public bool Chk3
        {
            get => chk3;
            set
            {
                chk3 = value;
                OnPropertyChanged(nameof(Chk3));
            }
        }

        /// <summary>
        /// Bindable flag for the terms-and-conditions view; like the other properties here, it
        /// notifies on every assignment.
        /// </summary>
        public bool IsVisableTermsCondition
        {
            get => isVisableTermsCondition;
            set
            {
                isVisableTermsCondition = value;
                OnPropertyChanged(nameof(IsVisableTermsCondition));
            }
        }

        /// <summary>
        /// Starts with the password masked and the show label visible, which is the same state
        /// HideLableCmd restores.
        /// </summary>
        public LoginViewModel()
        {
            IsPassword = true;
            IsShowLable = true;
            IsHideLable = false;
            // Formats with the current culture as full month name, two-digit day, four-digit year
            // and 12-hour time with an AM/PM designator. The value is captured once and is not
            // refreshed later.
            CurrentDate = DateTime.Now.ToString("MMMM dd, yyyy h:mm tt");

        }

        #region Properties

        #region Command
        /// <summary>
        /// Hides six popup flags at once, including the base error popup, so closing any one of
        /// them returns the user to the bare login form. IsRemovePopup and IsSuccessPopupView are
        /// left as they are.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get => closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
            {
                try
                {

                    IsForgotPasswordPopupView = false;
                    IsEnterOTPPopup = false;
                    IsResetPasswordPopup = false;
                    IsActivateErrorPopupView = false;
                    IsActivatePopupView = false;
                    IsErrorPopupView = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Login flow: check the network, then validate the fields, then call the service. When
        /// validation fails the command ends without a request, because ValidateLogIn has already
        /// set the field messages.
        /// </summary>
        public Command LoginCommand
        {
            get => loginCommand ??
                  (loginCommand = new Command(async () =>
                  {
                      try
                      {
                          // Without a network no validation runs; the no-internet text goes into
                          // the shared error popup.
                          if (Helper.IsNetworkAvailablity())
                          {
                              IsBusy = true;
                              if (ValidateLogIn())
                              {
                                  // Sends the backing fields as they are, so the user name goes
                                  // out untrimmed even though validation checked its trimmed form.
                                  var Data = await SelriTorService.DoLoginIn(userName, loginPassword);
                                  if (Data.success && Data != null)
                                  {
                                      // On success the whole page stack is replaced by the
                                      // master-detail page, which receives the server's
                                      // showInstructions flag. The login page is not kept
                                      // underneath it.
                                      Application.Current.MainPage = new SelriTorMasterDetailPage("",Data.showInstructions, 0,false);
                                  }
                                  else if (Data.errorStatus == 1 && Data != null)
                                  {
                                      // An errorStatus of 1 is answered with the activation-error
                                      // popup and the Email_activate_response message. From that
                                      // popup, ActivateEmailCmd leads on to SendEmailActivate.
                                      IsActivateErrorPopupView = true;
                                      AlertMessage = SelriTorResource.Email_activate_response;
                                  }
                                  else
                                  {
                                      // Any other unsuccessful reply gets the generic
                                      // incorrect-login message in the shared error popup.
                                      IsErrorPopupView = true;
                                      AlertMessage = SelriTorResource.Login_incorrect_response;
                                  }
                                  IsBusy = false;
                              }
                          }
                          else
                          {
                              AlertMessage = SelriTorResource.NoInternetAvailable;
                              IsErrorPopupView = true;
                          }
                          IsBusy = false;
                      }
                      catch (Exception ex)
                      {
                          // An exception, including one from the request itself, is shown to the
                          // user as an incorrect login rather than a network problem, and is then
                          // passed to Helper.GlobalErrorTrashing.
                          IsBusy = false;
                          AlertMessage = SelriTorResource.Login_incorrect_response;
                          IsErrorPopupView = true;
                          Helper.GlobalErrorTrashing(ex);
                      }
                      finally { IsBusy = false; }
                  }));
        }

        /// <summary>
        /// HideLableCmd and ShowLableCmd switch the password entry between masked and plain. The
        /// constructor and these two commands always set IsShowLable and IsHideLable to opposite
        /// values, so only one toggle label is shown.
        /// </summary>
        public Command HideLableCmd
        {
            get => hideLableCmd ?? (hideLableCmd = new Command(() =>
            {
                try
                {

                    IsPassword = true;
                    IsHideLable = false;
                    IsShowLable = true;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Unmasks the password by clearing IsPassword and swaps which of the two labels is
        /// visible.
        /// </summary>
        public Command ShowLableCmd
        {
            get => showLableCmd ?? (showLableCmd = new Command(() =>
            {
                try
                {

                    IsPassword = false;
                    IsHideLable = true;
                    IsShowLable = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command signUpCmd;
        /// <summary>
        /// Replaces the main page with a new navigation stack rooted at SignUpPage. The login page
        /// is dropped rather than pushed beneath the sign-up page.
        /// </summary>
        public Command SignUpCmd
        {
            get => signUpCmd ?? (signUpCmd = new Command(() =>
            {
                try
                {
                    IsBusy = true;
                    Application.Current.MainPage = new NavigationPage(new SignUpPage());
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                    IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Forgot-password request. UserEmail is checked in order: blank first, then email format
        /// on the trimmed text, then the network. Each failure sets its own message, and no request
        /// is sent.
        /// </summary>
        public Command SendOTPCommand
        {
            get => sendOTPCommand ?? (sendOTPCommand = new Command(async () =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(UserEmail))
                    {
                        if (Helper.IsValidEmail(UserEmail.Trim()))
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                IsBusy = true;
                                // Sends the untrimmed backing field; only the format check used
                                // the trimmed text.
                                var result = await SelriTorService.DoForgotPassword(userEmail);
                                IsBusy = false;
                                // On success every popup flag this class touches is closed and
                                // UserEmail is cleared. Clearing it runs the UserEmail setter,
                                // which sets the empty-email message and raises
                                // IsUserEmailErrorMsg, so that flag stays raised afterwards.
                                if (result.success && result != null)
                                {
                                    IsForgotPasswordPopupView = false;
                                    IsActivateErrorPopupView = false;
                                    IsActivatePopupView = false;
                                    IsEnterOTPPopup = false;
                                    IsResetPasswordPopup = false;
                                    IsRemovePopup = false;
                                    IsSuccessPopupView = false;
                                    UserEmail = string.Empty;
                                    Helper.DisplayAlert(SelriTorResource.ForgetSuccessMessage);
                                }
                                else if (result != null)
                                {
                                    // The entered email is passed as the format argument to
                                    // ForgotPassFailMsg.
                                    Helper.DisplayAlert(string.Format(SelriTorResource.ForgotPassFailMsg,userEmail));
                                }
                            }
                            else
                            {
                                IsBusy = false;
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }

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
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
        
        
        /// <summary>
        /// Follows the same validation ladder and success handling as SendOTPCommand, but calls
        /// DoActivateEmail and maps each failure reply to its own alert.
        /// </summary>
        public Command SendEmailActivate
        {
            get => sendEmailActivate ?? (sendEmailActivate = new Command(async () =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(UserEmail))
                    {
                        if (Helper.IsValidEmail(UserEmail.Trim()))
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                IsBusy = true;
                                var result = await SelriTorService.DoActivateEmail(userEmail);
                                IsBusy = false;
                                if (result.success && result != null)
                                {
                                    IsForgotPasswordPopupView = false;
                                    IsActivateErrorPopupView = false;
                                    IsActivatePopupView = false;
                                    IsEnterOTPPopup = false;
                                    IsResetPasswordPopup = false;
                                    IsRemovePopup = false;
                                    IsSuccessPopupView = false;
                                    UserEmail = string.Empty;
                                    Helper.DisplayAlert(SelriTorResource.ActivateEmailSuccessMsg);
                                }
                                else if (result != null)
                                {
                                    // The reply's message string picks the alert. "AlreadySent",
                                    // "InvalidEmail" and "Activated" each have their own text, and
                                    // any other value, including null, shows UnknownError.
                                    if (result.message == "AlreadySent")
                                    {
                                        Helper.DisplayAlert(SelriTorResource.ActivateLinkSent);
                                    }
                                    else if (result.message == "InvalidEmail")
                                    {
                                        Helper.DisplayAlert(String.Format(SelriTorResource.ActivateEmailInvalid, UserEmail));
                                    }
                                    else if (result.message == "Activated")
                                    {
                                        Helper.DisplayAlert(SelriTorResource.ActivatedAlready);
                                    }
                                    else
                                    {
                                        Helper.DisplayAlert(SelriTorResource.UnknownError);
                                    }
                                    
                                }
                            }
                            else
                            {
                                IsBusy = false;
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }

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
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Moves from the forgot-password popup to the OTP popup and also hides the success popup.
        /// </summary>
        public Command GoValidateOTPCmd
        {
            get => goValidateOTPCmd ?? (goValidateOTPCmd = new Command(() =>
            {
                try
                {
                    IsForgotPasswordPopupView = false;
                    IsEnterOTPPopup = true;
                    IsSuccessPopupView = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Clears the same six flags as CloseErrorPopupCmd, so closing the OTP popup also dismisses
        /// any other login popup that is open.
        /// </summary>
        public Command CloseEnterOTPPopupCmd
        {
            get => closeEnterOTPPopupCmd ?? (closeEnterOTPPopupCmd = new Command(() =>
            {
                try
                {

                    IsForgotPasswordPopupView = false;
                    IsEnterOTPPopup = false;
                    IsResetPasswordPopup = false;
                    IsActivateErrorPopupView = false;
                    IsActivatePopupView = false;
                    IsErrorPopupView = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Identical to CloseEnterOTPPopupCmd; both popups share one closing behaviour.
        /// </summary>
        public Command CloseEnterActivationPopUpCmd
        {
            get => closeEnterActivationPopUpCmd ?? (closeEnterActivationPopUpCmd = new Command(() =>
            {
                try
                {

                    IsForgotPasswordPopupView = false;
                    IsEnterOTPPopup = false;
                    IsResetPasswordPopup = false;
                    IsActivateErrorPopupView = false;
                    IsActivatePopupView = false;
                    IsErrorPopupView = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
        /// <summary>
        /// Only opens the forgot-password popup. UserEmail keeps whatever it held, unlike
        /// ActivateEmailCmd, which prefills it.
        /// </summary>
        public Command ForgotPasswordCmd
        {
            get => forgotPasswordCmd ?? (forgotPasswordCmd = new Command(() =>
            {
                try
                {
                    IsForgotPasswordPopupView = true;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Switches from the activation-error popup to the activation popup and copies UserName
        /// into UserEmail, since login accepts only an email as the user name. The assignment runs
        /// the UserEmail setter, so the email format check and its error flag update at once.
        /// </summary>
        public Command ActivateEmailCmd
        {
            get => activateEmailCmd ?? (activateEmailCmd = new Command(() =>
            {
                try
                {
                    IsActivateErrorPopupView = false;
                    IsActivatePopupView = true;
                    UserEmail = UserName;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Pops the top modal page of the current main page. The returned task is not awaited, so
        /// the command returns before the pop completes.
        /// </summary>
        public Command LoginCmd
        {
            get => loginCmd ?? (loginCmd = new Command(() =>
            {
                try
                {
                    Application.Current.MainPage.Navigation.PopModalAsync();
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
        

        /// <summary>
        /// A blank or whitespace OTP shows the OTP-required message; a non-blank OTP leaves every
        /// flag and message as it was.
        /// </summary>
        public Command SubmitOTPCmd
        {
            get => submitOTPCmd ?? (submitOTPCmd = new Command(() =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(OTP))
                    {
                        OTPErrorMsg = SelriTorResource.OTPErrorMsg;
                        IsOTPErrorMsg = true;
                    }
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// The same masking toggle as HideLableCmd, applied to the confirm-password entry through
        /// its own three flags.
        /// </summary>
        public Command HideConfirmPasswordLableCmd
        {
            get => hideConfirmPasswordLableCmd ?? (hideConfirmPasswordLableCmd = new Command(() =>
            {
                try
                {

                    IsConfirmPasswordPassword = true;
                    IsConfirmPasswordHideLable = false;
                    IsConfirmPasswordShowLable = true;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Unmasks the confirm-password entry and swaps its two toggle labels.
        /// </summary>
        public Command ShowConfirmPasswordLableCmd
        {
            get => showConfirmPasswordLableCmd ?? (showConfirmPasswordLableCmd = new Command(() =>
            {
                try
                {

                    IsConfirmPasswordPassword = false;
                    IsConfirmPasswordHideLable = true;
                    IsConfirmPasswordShowLable = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        /// <summary>
        /// Validates the reset form, treating LoginPassword as the new password. If ConfirmPassword
        /// is filled but LoginPassword is empty, no flag changes here.
        /// </summary>
        public Command ResetPasswrodCmd
        {
            get => resetPasswrodCmd ?? (resetPasswrodCmd = new Command(() =>
            {
                try
                {
                    // An empty confirm password is reported first, before the new password is
                    // examined.
                    if (string.IsNullOrEmpty(ConfirmPassword))
                    {
                        IsConfirmPasswordErrorMsg = true;
                        ConfirmPasswordErrorMsg = SelriTorResource.ConfirmPasswordErrorMessage;
                    }
                    else if (!string.IsNullOrEmpty(loginPassword))
                    {
                        // A mismatch takes priority over the format check. For example, "abc"
                        // against "abd" shows the mismatch message, while a matching pair goes on
                        // to Helper.IsValidPassword.
                        if (LoginPassword != ConfirmPassword)
                        {
                            IsConfirmPasswordErrorMsg = true;
                            ConfirmPasswordErrorMsg = SelriTorResource.ConfirmPasswordMismatchErrMsg;
                        }
                        else if (Helper.IsValidPassword(LoginPassword))
                        {
                            // Both error flags clear only when the pair matches and the password
                            // passes IsValidPassword.
                            IsPasswordErrorMsg = false;
                            IsConfirmPasswordErrorMsg = false;
                        }
                        else
                        {
                            IsPasswordErrorMsg = true;
                            PasswordErrorMsg = SelriTorResource.PasswordFormat;
                        }
                    }

                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command commandAccept;
        /// <summary>
        /// Sends the three consent checkboxes, together with Helper.LoginUserId and
        /// Helper.LoginUserRoleId, in one TermsConditionRequest. The reply is not read, and
        /// exceptions go only to Helper.GlobalErrorTrashing, so nothing in the view changes from
        /// this command.
        /// </summary>
        public Command CommandAccept
        {
            get => commandAccept ?? (commandAccept = new Command(async () =>
            {
                try
                {
                    await SelriTorService.AcceptTermsConditions(new TermsConditionRequest()
                    {
                        TermsAndConditions = Chk1,
                        PrivacyStatement = Chk2,
                        AllowMyPersonalInformation = Chk3,
                        RoleId = new UserAndRoleId()
                        {
                            LoginUserId = Helper.LoginUserId,
                            LoginUserRoleId = Helper.LoginUserRoleId
                        }
                    });
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        #endregion

        #region String

        /// <summary>
        /// Set once by the constructor; the shown text does not advance unless something assigns it
        /// again.
        /// </summary>
        public string CurrentDate
        {
            get => currentDate;
            set
            {
                currentDate = value;
                OnPropertyChanged(nameof(CurrentDate));
            }
        }

        
        /// <summary>
        /// Clears the user-name error as soon as non-blank text arrives but never raises it.
        /// Raising happens only in ValidateLogIn, so a name that is not an email stays unflagged
        /// until the next login attempt.
        /// </summary>
        public string UserName
        {
            get => userName;
            set
            {
                userName = value;
                if (!string.IsNullOrWhiteSpace(UserName))
                {
                    IsUserNameErrorMsg = false;
                }
                OnPropertyChanged(nameof(UserName));
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Starts true from the constructor and is switched only by HideLableCmd and ShowLableCmd
        /// in this class.
        /// </summary>
        public bool IsPassword
        {

            get => isPassword;
            set
            {
                isPassword = value;
                OnPropertyChanged(nameof(IsPassword));
            }
        }

        public bool IsShowLable
        {
            get => isShowLable;
            set
            {
                isShowLable = value;
                OnPropertyChanged(nameof(IsShowLable));
            }
        }

        public bool IsHideLable
        {
            get => isHideLable;
            set
            {
                isHideLable = value;
                OnPropertyChanged(nameof(IsHideLable));
            }
        }

        /// <summary>
        /// Validates on every change: null or empty raises the required-password message, and
        /// anything else clears the flag, including whitespace-only text. Changing the password
        /// does not recheck ConfirmPassword; the match is checked again only when ConfirmPassword
        /// is set or ResetPasswrodCmd runs.
        /// </summary>
        public string LoginPassword
        {
            get => loginPassword;
            set
            {
                loginPassword = value;
                OnPropertyChanged(nameof(LoginPassword));
                if (string.IsNullOrEmpty(LoginPassword))
                {
                    PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
                    IsPasswordErrorMsg = true;
                }
                else
                {
                    IsPasswordErrorMsg = false;
                }
            }
        }
        public string UserNameErrorMsg
        {
            get => userNameErrorMsg;
            set
            {
                userNameErrorMsg = value;
                OnPropertyChanged(nameof(UserNameErrorMsg));
            }
        }

        public int TripStatus
        {
            get => tripStatus;
            set
            {
                tripStatus = value;
                OnPropertyChanged(nameof(TripStatus));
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

        public string LogInErrorMsg
        {
            get => logInErrorMsg;
            set
            {
                logInErrorMsg = value;
                OnPropertyChanged(nameof(LogInErrorMsg));
            }
        }
        #region Flags

        public bool IsUserNameErrorMsg
        {
            get => isUserNameErrorMsg;
            set
            {
                isUserNameErrorMsg = value;
                OnPropertyChanged(nameof(IsUserNameErrorMsg));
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

        public bool IsLogInErrorMsg
        {
            get => isLogInErrorMsg;
            set
            {
                isLogInErrorMsg = value;
                OnPropertyChanged(nameof(IsLogInErrorMsg));
            }
        }
        /// <summary>
        /// These popup flags only raise notification and do not hide one another. Commands that
        /// open a popup clear the others themselves where they need to.
        /// </summary>
        public bool IsForgotPasswordPopupView
        {
            get => isForgotPasswordPopupView;
            set
            {
                isForgotPasswordPopupView = value;
                OnPropertyChanged(nameof(IsForgotPasswordPopupView));
            }
        }

        public bool IsActivateErrorPopupView
        {
            get => isActivateErrorPopupView;
            set
            {
                isActivateErrorPopupView = value;
                OnPropertyChanged(nameof(IsActivateErrorPopupView));
            }
        }

        public bool IsActivatePopupView
        {
            get => isActivatePopupView;
            set
            {
                isActivatePopupView = value;
                OnPropertyChanged(nameof(IsActivatePopupView));
            }
        }
        public bool IsEnterOTPPopup
        {
            get => isEnterOTPPopup;
            set
            {
                isEnterOTPPopup = value;
                OnPropertyChanged(nameof(IsEnterOTPPopup));
            }

        }

        public bool IsResetPasswordPopup
        {
            get => isResetPasswordPopup;
            set
            {
                isResetPasswordPopup = value;
                OnPropertyChanged(nameof(IsResetPasswordPopup));
            }
        }



        bool isResetPasswordPopup;

        bool isUserNameErrorMsg, isPasswordErrorMsg, isLogInErrorMsg, isUserEmailErrorMsg;

        /// <summary>
        /// The constructor sets none of these, so all four start false until a confirm-password
        /// toggle command or ResetPasswrodCmd changes them.
        /// </summary>
        bool isConfirmPasswordPassword, isConfirmPasswordShowLable, isConfirmPasswordHideLable, isConfirmPasswordErrorMsg;

        public bool IsUserEmailErrorMsg
        {
            get => isUserEmailErrorMsg;
            set
            {
                isUserEmailErrorMsg = value;
                OnPropertyChanged(nameof(IsUserEmailErrorMsg));
            }
        }

        public bool IsOTPErrorMsg
        {
            get => isOTPErrorMsg;
            set
            {
                isOTPErrorMsg = value;
                OnPropertyChanged(nameof(IsOTPErrorMsg));
            }
        }

        public string OTPErrorMsg
        {
            get => otpErrorMsg;
            set
            {
                otpErrorMsg = value;
                OnPropertyChanged(nameof(OTPErrorMsg));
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

        /// <summary>
        /// Validates on every assignment, including ones made in code. Blank text gives
        /// EmailErrorMsg, a failed format check gives InvalidEmailFormat, and a passing trimmed
        /// value clears the flag. Surrounding spaces are ignored by the check but kept in the
        /// stored value.
        /// </summary>
        public string UserEmail
        {
            get => userEmail;
            set
            {
                userEmail = value;
                OnPropertyChanged(nameof(UserEmail));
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
        }

        /// <summary>
        /// Blank or whitespace text shows the OTP-required message at once; any other text clears
        /// it, with no length or digit check here.
        /// </summary>
        public string OTP
        {
            get => otp;
            set
            {
                otp = value;
                OnPropertyChanged(nameof(OTP));
                if (!string.IsNullOrWhiteSpace(OTP))
                {
                    IsOTPErrorMsg = false;
                }
                else
                {
                    OTPErrorMsg = SelriTorResource.OTPErrorMsg;
                    IsOTPErrorMsg = true;
                }

            }
        }

        public bool IsConfirmPasswordPassword
        {

            get => isConfirmPasswordPassword;
            set
            {
                isConfirmPasswordPassword = value;
                OnPropertyChanged(nameof(IsConfirmPasswordPassword));
            }
        }

        public bool IsConfirmPasswordShowLable
        {
            get => isConfirmPasswordShowLable;
            set
            {
                isConfirmPasswordShowLable = value;
                OnPropertyChanged(nameof(IsConfirmPasswordShowLable));
            }
        }

        public bool IsConfirmPasswordHideLable
        {
            get => isConfirmPasswordHideLable;
            set
            {
                isConfirmPasswordHideLable = value;
                OnPropertyChanged(nameof(IsConfirmPasswordHideLable));
            }
        }

        public string ConfirmPasswordErrorMsg
        {
            get => confirmPasswordErrorMsg;
            set
            {
                confirmPasswordErrorMsg = value;
                OnPropertyChanged(nameof(ConfirmPasswordErrorMsg));
            }
        }

        public bool IsConfirmPasswordErrorMsg
        {
            get => isConfirmPasswordErrorMsg;
            set
            {
                isConfirmPasswordErrorMsg = value;
                OnPropertyChanged(nameof(IsConfirmPasswordErrorMsg));

            }

        }
        #endregion

        /// <summary>
        /// Revalidates the match each time the confirm password changes. An empty value raises the
        /// required message before any comparison is made.
        /// </summary>
        public string ConfirmPassword
        {
            get => confirmPassword;
            set
            {
                confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
                if (string.IsNullOrEmpty(ConfirmPassword))
                {
                    IsConfirmPasswordErrorMsg = true;
                    ConfirmPasswordErrorMsg = SelriTorResource.ConfirmPasswordErrorMessage;
                }
                else
                {
                    // If no password has been entered yet, the match is not checked and the
                    // confirm-password flag keeps its earlier value.
                    if (!string.IsNullOrEmpty(LoginPassword))
                    {
                        if (LoginPassword != ConfirmPassword)
                        {
                            IsConfirmPasswordErrorMsg = true;
                            ConfirmPasswordErrorMsg = SelriTorResource.ConfirmPasswordMismatchErrMsg;
                        }
                        else
                        {
                            IsConfirmPasswordErrorMsg = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region private Variables
        private bool isChecked, isPassword, isShowLable, isHideLable;
        private string loginPassword;
        string userNameErrorMsg, passwordErrorMsg, logInErrorMsg;
        int tripStatus;
        string currentDate, userName, userEmail;
        string confirmPassword, confirmPasswordErrorMsg, userEmailErrorMsg;
        #endregion 
        #endregion

        #region Basic Validation
        /// <summary>
        /// Sets the login field errors and returns true only when the password is not blank and the
        /// trimmed user name passes Helper.IsValidEmail. The first if/else chain chooses messages
        /// for combinations of blank fields. The blocks after it re-evaluate each field on its own
        /// and can overwrite flags the chain set.
        /// </summary>
        bool ValidateLogIn()
        {
            bool isValid = false;
            try
            {

                // Both fields blank gives both required messages.
                if ((string.IsNullOrWhiteSpace(UserName)) && (string.IsNullOrEmpty(LoginPassword)))
                {
                    UserNameErrorMsg = SelriTorResource.UserNameErroMsg;
                    PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
                    IsUserNameErrorMsg = true;
                    IsPasswordErrorMsg = true;
                }
                else if ((!string.IsNullOrWhiteSpace(UserName)) && ((string.IsNullOrEmpty(LoginPassword))))
                {
                    // User name present with an empty password: the user-name flag is cleared,
                    // then raised again with InvalidUsername if the trimmed name fails the email
                    // check. The password error is raised in either case.
                    IsUserNameErrorMsg = false;
                    if (!Helper.IsValidEmail(UserName.Trim()))
                    {
                        UserNameErrorMsg = SelriTorResource.InvalidUsername;
                        IsUserNameErrorMsg = true;
                        IsPasswordErrorMsg = true;
                        PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
                    }
                }
                else if ((!string.IsNullOrWhiteSpace(LoginPassword)) && ((string.IsNullOrEmpty(UserName))))
                {
                    // The name is tested with IsNullOrEmpty here. So a whitespace-only name with a
                    // password matches none of the three branches, and the later user-name block
                    // skips it too, leaving no user-name message.
                    IsPasswordErrorMsg = false;
                    IsUserNameErrorMsg = true;
                    UserNameErrorMsg = SelriTorResource.UserNameErroMsg;
                }

                // Re-evaluates the password on its own, replacing whatever the chain set for
                // IsPasswordErrorMsg.
                if ((string.IsNullOrEmpty(LoginPassword)))
                {
                    PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
                    IsPasswordErrorMsg = true;
                }
                else
                {

                    IsPasswordErrorMsg = false;
                }
                // Likewise re-evaluates a non-blank user name, which counts as valid only if its
                // trimmed form passes IsValidEmail.
                if (!string.IsNullOrWhiteSpace(UserName))
                {
                    if (Helper.IsValidEmail(UserName.Trim()))
                    {
                        IsUserNameErrorMsg = false;
                    }
                    else
                    {
                        UserNameErrorMsg = SelriTorResource.InvalidUsername;
                        IsUserNameErrorMsg = true;
                    }
                }

                // Example: a user name that passes the email check with the password "   ". The
                // earlier block cleared the password error because the string is not empty, but
                // IsNullOrWhiteSpace fails here, so the method returns false with no password
                // message shown.
                if ((!string.IsNullOrWhiteSpace(LoginPassword)) && ((!string.IsNullOrEmpty(UserName))) && Helper.IsValidEmail(UserName.Trim()))
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                }


            }
            catch (Exception ex)
            {
                // Any exception leaves isValid false, so LoginCommand sends no request.
                Helper.GlobalErrorTrashing(ex);
            }
            return isValid;
        }
        #endregion
    }
}
