/*
 * Drives the company-agreement screens as the company admin. Each test logs in through
 * OpenCompanyAgreements, which waits for the agreement list to load, then runs the agreement's
 * commands and checks both the view models and the backend's Store. The add-user test first
 * submits an incomplete email and expects the email error with agreement 201 unchanged. It then
 * retries with a full address and follows the success popup back to the user list. The
 * active-parking test seeds a session on agreement 201 before logging in, so the first load
 * already includes it.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Server;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class CompanyAgreementTests : AppTest
    {
        /// <summary>Logs in as the company user from the start and opens the agreements entry of the menu.</summary>
        AgreementListViewModel OpenCompanyAgreements()
        {
            var vm = (AgreementListViewModel)OpenFromMenu<AgreementList>("kari.admin@company.example", "Company123!").BindingContext;
            // Both conditions are needed: the list can be non-null while a load is still running,
            // and callers read it with Single() at once.
            Wait(() => vm.CompanyUsersAgreement != null && !vm.IsBusy);
            return vm;
        }

        [Fact]
        public void CompanyAgreement_AddUser_ShowsInUserList()
        {
            var agreement = OpenCompanyAgreements().CompanyUsersAgreement.Single();
            ((ICommand)agreement.AddUser).Execute(agreement);
            // The add form is pushed modally and asynchronously, so the test polls the modal stack
            // instead of reading it right away.
            Wait(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is AddToAgreementCompanyUser);
            var add = (AddToAgreementCompanyUserViewModel)Application.Current.MainPage.Navigation.ModalStack.Last().BindingContext;

            add.UserEmail = "lise.terms@";
            add.CarLimit = 1;
            add.AddNewAgreement.Execute(null);
            Wait(() => add.IsErrorPopupView);
            Assert.True(add.IsUserEmailErrorMsg);
            // The rejected attempt must leave the agreement's one existing user as the only user
            // in the store.
            Assert.Single(Store.Agreements.First(a => a.Id == 201).Users);

            // The error popup is dismissed before the retry, as a user would do.
            add.IsErrorPopupView = false;
            add.UserEmail = "lise.terms@example.com";
            add.AddNewAgreement.Execute(null);
            Wait(() => add.IsSuccessPopupView);
            add.RemovePopupCmd.Execute(null);
            var users = (AgreementUserListViewModel)Shown<AgreementUserList>().BindingContext;
            // Two users means the existing one plus the new address. The null-conditional keeps
            // the wait polling while the list is still null.
            Wait(() => users.AgreementUserList?.Count == 2);
            Assert.Contains("lise.terms@example.com", Host.Describe());
            Assert.Equal(1, Store.Agreements.First(a => a.Id == 201).Users.Single(u => u.Email == "lise.terms@example.com").CarsLimit);
        }

        [Fact]
        public void ActiveParking_IsFoundByTheParkerName()
        {
            // Added before the login, so the list loaded at open time already contains it. Entry
            // is an hour ago and exit three hours ahead, so the session is ongoing now.
            Store.Sessions.Add(new Session { Id = 901, UserRoleId = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81", LicensePlate = "AB12345", ZoneId = 1, AgreementDetailId = 201, Entry = DateTime.Now.AddHours(-1), Exit = DateTime.Now.AddHours(3), Paid = true, FirstName = "Ola", LastName = "Nordmann" });
            var agreement = OpenCompanyAgreements().CompanyUsersAgreement.Single();
            agreement.ShowActiveList.Execute(agreement);
            Wait(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is AgreementActiveParking);
            var active = (AgreementActiveParkingViewModel)Application.Current.MainPage.Navigation.ModalStack.Last().BindingContext;

            // The search term is lower case while the stored last name is capitalised, so this
            // also shows that matching ignores case.
            active.SearchAgreementList("nordmann");
            Assert.Equal("AB12345", active.AgreementActiveParkingList.Single().LicensePlate);
            Assert.Equal(string.Format(SelriTorResource.ActiveParkingCount, 1, 5), active.ActiveParkingCount);
        }
    }
}
