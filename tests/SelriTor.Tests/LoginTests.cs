/*
 * The tests drive the login view model by setting its bound properties and running its commands.
 * Results are read from the host's rendered description, its alerts, the service's bearer token
 * and the store's user records. Expected messages are given as resource keys and resolved to the
 * current text through reflection, so the assertions follow the active language. The terms,
 * forgot-password and activation tests move through popups step by step, and each command's effect
 * is checked before the next one runs.
 */
using System.Linq;
using SelriTor.APIServices;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class LoginTests : AppTest
    {
        static void LogIn(LoginViewModel vm, string email, string password)
        {
            vm.UserName = email;
            vm.LoginPassword = password;
            Run(vm.LoginCommand);
        }

        /// <summary>
        /// GetProperty returns null for an unknown name, so a misspelt key fails here with a
        /// NullReferenceException rather than an assertion. The nameof calls in the test data keep
        /// the keys valid.
        /// </summary>
        static string Text(string key) => (string)typeof(SelriTorResource).GetProperty(key).GetValue(null);

        /// <summary>
        /// This polls until some alert's message equals this text exactly; a partial match does not
        /// count.
        /// </summary>
        void WaitForAlert(string message) => Wait(() => Host.Alerts.Any(a => a.Message == message));

        [Fact]
        public void RightLogIn_OpensTheMainPageWithTheUsersName()
        {
            var vm = OpenLogin();
            LogIn(vm, "ola.nordmann@example.com", "Parking123!");

            // The main page is replaced after the login command returns, so the cast waits until
            // the replacement has happened.
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
            var shell = (SelriTorMasterDetailPage)Application.Current.MainPage;
            Assert.Contains("Welcome Ola Nordmann", Host.Describe(shell.Flyout));
            // The store maps the service's current token back to a user, which shows the token
            // belongs to the account just logged in.
            Assert.Equal("ola.nordmann@example.com", Store.UserOfToken(SelriTorService.BearerToken).Email);
        }

        /// <summary>
        /// The four cases are empty fields, a malformed address, a wrong password and an account
        /// that is not yet activated. Each case must leave LoginPage showing and no token set.
        /// </summary>
        [Theory]
        [InlineData("", "", nameof(SelriTorResource.UserNameErroMsg))]
        [InlineData("ola.nordmann@", "Parking123!", nameof(SelriTorResource.InvalidUsername))]
        [InlineData("ola.nordmann@example.com", "Wrong123!", nameof(SelriTorResource.Login_incorrect_response))]
        [InlineData("per.new@example.com", "Newuser123!", nameof(SelriTorResource.Email_activate_response))]
        public void FailedLogIn_StaysOnLoginWithTheCodesMessage(string email, string password, string message)
        {
            var vm = OpenLogin();
            LogIn(vm, email, password);

            // The message is searched for in the whole host description before the page and the
            // token are checked.
            Wait(() => Host.Describe().Contains(Text(message)));
            Assert.IsType<LoginPage>(Host.CurrentPage);
            Assert.Null(SelriTorService.BearerToken);
        }

        [Fact]
        public void TermsAskedByTheServer_AreAcceptedOnce()
        {
            var vm = OpenLogin();
            LogIn(vm, "lise.terms@example.com", "Terms123!");
            var history = (ParkingSessionHistoryViewModel)Shown<ParkingSessionHistory>().BindingContext;
            // The popup shows once the view model's change has reached it through the main thread.
            Wait(() => history.IsVisableTermsCondition && Host.Describe().Contains(Text(nameof(SelriTorResource.AgreeMentBtnText))));

            history.ChktermsCondition = true;
            // With only the terms ticked, Accept is refused with the privacy message and the store
            // is left unchanged. Both boxes are needed.
            Run(history.CommandAccept);
            Assert.Equal(Text(nameof(SelriTorResource.AcceptPrivacyValidationMsg)), history.AlertMessage);
            Assert.False(Store.UserOfEmail("lise.terms@example.com").TermsAccepted);

            history.ChkPrivacyState = true;
            Run(history.CommandAccept);
            Wait(() => !history.IsVisableTermsCondition);
            Assert.True(Store.UserOfEmail("lise.terms@example.com").TermsAccepted);

            // The next start with the stored session asks the server again: no popup.
            Helper.AddPreferencesData("IndexData", null);
            // Clearing "IndexData" and then waiting for it to be filled again shows that the
            // dashboard data came back from the server after the restart. RunPending then flushes
            // queued main-thread work, so a popup set by that load would already show.
            Start();
            history = (ParkingSessionHistoryViewModel)Shown<ParkingSessionHistory>().BindingContext;
            Wait(() => !string.IsNullOrEmpty(Helper.GetUserData("IndexData")));
            Host.RunPending();
            Assert.False(history.IsVisableTermsCondition);
        }

        [Fact]
        public void ForgotPassword_SendsAResetCode()
        {
            var vm = OpenLogin();
            Run(vm.ForgotPasswordCmd);
            Assert.True(vm.IsForgotPasswordPopupView);

            vm.UserEmail = "ola.nordmann@example";
            Run(vm.SendOTPCommand);
            Assert.Contains(Text(nameof(SelriTorResource.InvalidEmailFormat)), Host.Describe());
            // The malformed address is refused before any user gets a reset code.
            Assert.All(Store.Users, u => Assert.Null(u.Otp));

            vm.UserEmail = "ola.nordmann@example.com";
            Run(vm.SendOTPCommand);
            WaitForAlert(Text(nameof(SelriTorResource.ForgetSuccessMessage)));
            Assert.False(vm.IsForgotPasswordPopupView);
            // The store holds exactly six digits for Ola's code.
            Assert.Matches("^[0-9]{6}$", Store.UserOfEmail("ola.nordmann@example.com").Otp);
        }

        [Fact]
        public void NotActivatedEmail_IsActivatedFromItsPopup_ThenLogsIn()
        {
            var vm = OpenLogin();
            LogIn(vm, "per.new@example.com", "Newuser123!");
            // A login to an account that is not activated opens the activation error popup, which
            // offers the activation command.
            Wait(() => vm.IsActivateErrorPopupView);

            Run(vm.ActivateEmailCmd);
            Assert.True(vm.IsActivatePopupView);
            // The activation popup's entry comes filled with the address used to log in.
            Assert.Contains("Entry: per.new@example.com", Host.Describe());
            Run(vm.SendEmailActivate);
            WaitForAlert(Text(nameof(SelriTorResource.ActivateEmailSuccessMsg)));
            Assert.True(Store.UserOfEmail("per.new@example.com").Activated);

            // The same UserName and LoginPassword are still on the view model, so rerunning the
            // command repeats the first login.
            Run(vm.LoginCommand);
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
        }

        [Theory]
        [InlineData("ola.nordmann@example.com", nameof(SelriTorResource.ActivatedAlready))]
        [InlineData("nobody@example.com", nameof(SelriTorResource.ActivateEmailInvalid))]
        public void ActivationRefused_ShowsTheServersReason(string email, string message)
        {
            var vm = OpenLogin();
            vm.UserEmail = email;
            Run(vm.SendEmailActivate);
            // The resource text is a format string. The alert shows it with the email filled into
            // its placeholder.
            WaitForAlert(string.Format(Text(message), email));
        }
    }
}
