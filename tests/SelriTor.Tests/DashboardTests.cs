/*
 * Checks the pages a user sees before accepting the terms. The seeded user's TermsAccepted flag is
 * cleared in the Store before login, so the app asks for the terms first. Acceptance needs both
 * check boxes ticked; without them the accept command only raises a validation popup.
 * Browser.Opened records every URL the app asks to open, so link commands can be counted without a
 * real browser.
 */
using System.Linq;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class DashboardTests : AppTest
    {
        [Fact]
        public void Dashboard_ShowsTheUsersCountsAndTheNewAgreement_AndNoTermsOnceAccepted()
        {
            var ola = Store.UserOfEmail("ola.nordmann@example.com");
            ola.TermsAccepted = false;
            LogIn(ola.Email, ola.Password);
            // The first page asks for the terms, and Ola accepts them there.
            var history = (ParkingSessionHistoryViewModel)Shown<ParkingSessionHistory>().BindingContext;
            Wait(() => history.IsVisableTermsCondition);
            // Both boxes must be set before CommandAccept runs, or acceptance is refused with a
            // validation message.
            history.ChktermsCondition = history.ChkPrivacyState = true;
            Run(history.CommandAccept);
            Wait(() => !history.IsVisableTermsCondition);

            var vm = (GuestParkingViewModel)TapMenu<SelriTorMasterDetailPageDetail>().BindingContext;
            // The counts are compared as strings, the form in which the view model exposes them
            // for display.
            Assert.Equal(("2", "1"), (vm.ParkingSession, vm.VehicleCount));
            Assert.False(vm.IsVisableTermsCondition);
            Assert.True(vm.IsVisableAgreeMent);
            Assert.Equal("Household parking", Assert.Single(vm.AgreementList).AgreementName);
        }

        [Fact]
        public void InstructionsShowTheUsersGuides_TermsLinksOpen_AndTheTermsAreAccepted()
        {
            var ola = Store.UserOfEmail("ola.nordmann@example.com");
            ola.TermsAccepted = false;
            var page = OpenFromMenu<InstructionCategory>(ola.Email, ola.Password);
            var vm = (InstructionCategoryViewModel)page.BindingContext;
            Wait(() => vm.IsVisableTermsCondition && vm.GuestVisible && vm.AgreementVisible);
            Assert.Contains(SelriTorResource.AgreementInstructionButtonText, Host.Describe());

            Run(vm.CommandURL1);
            Run(vm.CommandURL2);
            // Each link command opens one page, so the two commands give exactly two recorded
            // openings.
            Assert.Equal(2, Browser.Opened.Count);

            Run(vm.CommandAccept);
            Assert.True(vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.AccpetTermConditionValidationMsg, vm.AlertMessage);
            Run(vm.CloseErrorPopupCmd);
            vm.ChktermsCondition = vm.ChkPrivacyState = true;
            Run(vm.CommandAccept);
            Wait(() => !vm.IsVisableTermsCondition);
            // Checked on the Store's own user object, which proves that acceptance reached the
            // backend and not only the view model.
            Assert.True(ola.TermsAccepted);

            // The argument "3" selects the third guide category. The checks below confirm its
            // title and its carousel of seven items.
            Run(vm.InstrcutionCommand, "3");
            var guide = Shown<Instruction>();
            Assert.Equal(SelriTorResource.InstructionCategoryThird, guide.Title);
            Assert.Equal(7, guide.FindByName<CarouselView>("Carousel").ItemsSource.Cast<object>().Count());
        }
    }
}
