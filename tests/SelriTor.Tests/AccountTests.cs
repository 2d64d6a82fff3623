/*
 * Drives sign-up, login with account activation, and the settings page through their view models'
 * commands. Each step checks both the screen text from Host.Describe and the records in Store.
 * OpenSignUp opens the sign-up page from a Norwegian-language login and fills every field but the
 * e-mail, which each test then sets itself.
 */
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xunit;

namespace SelriTor.Tests
{
    public class AccountTests : AppTest
    {
        /// <summary>
        /// Returns the form with a valid name, phone, password and address already typed, so each
        /// test's outcome depends only on the e-mail it enters.
        /// </summary>
        SignUpViewModel OpenSignUp()
        {
            Run(OpenLogin("nb-NO").SignUpCmd);
            var vm = (SignUpViewModel)Shown<SignUpPage>().BindingContext;
            // The label checked here is in the nb-NO language the login was opened with, so the
            // chosen culture has carried over to the sign-up page.
            Assert.Contains("Fornavn", Host.Describe());
            vm.FirstName = "Per";
            vm.LastName = "Hansen";
            vm.UserContact = "912-345-678";
            vm.Password = "Secret123";
            vm.Address = "Kirkegata 2";
            return vm;
        }

        [Fact]
        public void SignUp_MalformedEmailIsShown_ThenTheNewUserLogsInOnceActivated()
        {
            var vm = OpenSignUp();
            // An address with no top-level domain: the form must flag it, and no user may be
            // stored.
            vm.UserEmail = "per.hansen@example";
            Run(vm.SignUpCmd);
            Assert.True(vm.IsUserEmailErrorMsg);
            Assert.Contains(SelriTorResource.InvalidEmailFormat, Host.Describe());
            Assert.Null(Store.UserOfEmail("per.hansen@example"));

            vm.UserEmail = "per.hansen@example.com";
            // Once the e-mail is well formed, sign-up returns to the login page and stores the
            // user with the typed fields and Activated set to false.
            Run(vm.SignUpCmd);
            var login = (LoginViewModel)Shown<LoginPage>().BindingContext;
            var user = Store.UserOfEmail("per.hansen@example.com");
            Assert.Equal(("Per", "Hansen", "912-345-678", "Kirkegata 2", "Secret123", false), (user.FirstName, user.LastName, user.PhoneNumber, user.Address, user.Password, user.Activated));

            login.UserName = "per.hansen@example.com";
            login.LoginPassword = "Secret123";
            // A login before activation is refused with the activation popup.
            Run(login.LoginCommand);
            Wait(() => login.IsActivateErrorPopupView);
            Assert.Equal(SelriTorResource.Email_activate_response, login.AlertMessage);

            user.Activated = true; // the activation link in the e-mail
            // The same credentials, run again after activation, now reach the instruction page and
            // set the logged-in user id.
            Run(login.LoginCommand);
            Shown<InstructionCategory>();
            Assert.Equal(user.Id, Helper.LoginUserId);
        }

        [Fact]
        public void SignUp_WithARegisteredEmail_SaysSo()
        {
            var vm = OpenSignUp();
            // This address belongs to a user already in the store, so sign-up must stop with the
            // exists message.
            vm.UserEmail = "ola.nordmann@example.com";
            Run(vm.SignUpCmd);
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.EmailExists, vm.AlertMessage);
            // Still exactly one user has that e-mail, so the refused sign-up created no second
            // one.
            Assert.Single(Store.Users, u => u.Email == "ola.nordmann@example.com");
        }

        [Fact]
        public void Settings_ShowsTheProfile_AMistakeIsShown_AndAChangeIsStored()
        {
            // Opened in nb-NO for a user already in the store, whose stored last name and phone
            // the form must show in its entries.
            var vm = (SettingsViewModal)OpenFromMenu<Settings>("ola.nordmann@example.com", "Parking123!", "nb-NO").BindingContext;
            var shown = Host.Describe();
            Assert.Contains("Innstillinger", shown);
            Assert.Contains("Entry: Nordmann", shown);
            Assert.Contains("Entry: +4791234567", shown);

            // With a two-digit phone the save is refused: the format message shows and the stored
            // phone stays unchanged.
            vm.PhoneNo = "12";
            vm.Password = "Newpass123";
            Run(vm.SaveCmd);
            Assert.Contains(SelriTorResource.InvalidPhoneFormat, Host.Describe());
            var user = Store.UserOfEmail("ola.nordmann@example.com");
            Assert.Equal("+4791234567", user.PhoneNumber);

            vm.PhoneNo = "+4798765432";
            vm.Address = "Kongens gate 5";
            // Item 1 of the gender list is stored as Female, as the assertion below expects.
            vm.SelectedGender = vm.GenderItemSource[1];
            Run(vm.SaveCmd);
            // Waits for both the stored phone and the end of the busy state, so the other fields
            // are read after the save has finished.
            Wait(() => user.PhoneNumber == "+4798765432" && !vm.IsBusy);
            Assert.Equal(("Kongens gate 5", "Female", "Newpass123"), (user.Address, user.Gender, user.Password));
            Assert.False(vm.IsErrorPopupView);
            // The login session saved under UserData must carry the new values too, not only the
            // store.
            var session = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData")).data;
            Assert.Equal(("+4798765432", "Kongens gate 5", "Female"), (session.phoneNumber, session.address, session.gender));
        }
    }
}
