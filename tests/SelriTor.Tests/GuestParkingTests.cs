/*
 * Walks the guest-vehicle screens through the in-process backend: adding vehicles, starting,
 * stopping and planning guest parkings, deleting plans and vehicles, and the limits an agreement
 * sets. NewVehicleForm opens the list, finds the seeded card GU11111 and opens the add form. Add
 * fills the form's single row and submits it. Each step checks both the screen, through view-model
 * flags and Host.Describe text, and what Store holds, so a change that reaches only one side
 * fails. Most tests use agreement 101. The company role's GU22222 belongs to an agreement without
 * planning.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.APIServices;
using SelriTor.Headless;
using SelriTor.Server;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xunit;

namespace SelriTor.Tests
{
    public class GuestParkingTests : AppTest
    {
        GuestParkingViewModel NewVehicleForm()
        {
            var vm = (GuestVehicleViewModal)OpenFromMenu<GuestVehivleListPage>().BindingContext;
            Card(vm, "GU11111");
            ((ICommand)vm.CommandGuestParkingNavi).Execute(null);
            var form = (GuestParkingViewModel)Shown<GuestParkingPage>().BindingContext;
            // Waiting on both flags makes sure the form's row is in place before Add reads it with
            // Single().
            Wait(() => form.GuestParkingModels != null && form.IsNotEmptyData);
            return form;
        }

        static void Add(GuestParkingViewModel form, string plate, string comment)
        {
            // The form offers exactly one editable row. Single() fails the test if there is ever
            // another.
            var row = form.GuestParkingModels.Single();
            row.PlateNumber = plate;
            row.Comment = comment;
            ((ICommand)row.EditGuestParkingCmd).Execute(row);
        }

        [Fact]
        public void AddAGuestVehicle_StartStopPlanAndDelete_EachStoredByTheBackend()
        {
            var form = NewVehicleForm();
            // A blank plate is rejected before anything is stored, so agreement 101 still has only
            // its seeded vehicle.
            Add(form, " ", "Uncle");
            Wait(() => form.IsErrorPopupView);
            Assert.Equal("Please enter a plate number.", form.AlertMessage);
            Assert.Single(Store.GuestVehicles, v => v.AgreementDetailId == 101);

            form.CloseErrorPopupCmd.Execute(null);
            Add(form, "EL12345", "Uncle");
            var vm = (GuestVehicleViewModal)Shown<GuestVehivleListPage>().BindingContext;
            var car = Card(vm, "EL12345");
            var stored = Store.GuestVehicles.Single(v => v.PlateNumber == "EL12345");
            Assert.Equal(101, stored.AgreementDetailId);
            Assert.Equal("Uncle", stored.Comment);
            // The time bank's info names its period: it renews with each month.
            Run(car.ShowTimebankInfo, car);
            // The period is the number of days in the current month, so the expected text is built
            // the same way. For example, in a 31-day month it reads "10 hours per 31 days".
            Assert.Contains($"10 hours per {DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)} days", vm.InfoMessage);

            // Start now, from the start popup.
            ((ICommand)car.StartCommand).Execute(car);
            // This agreement allows planning, so Start opens a popup instead of starting at once.
            Assert.True(vm.IsVisableStartGuestParkingPopUp);
            vm.GuestParkingStartPopStartButton.Execute(null);
            Wait(() => vm.IsSuccessPopupView);
            Assert.Equal("The guest parking has been started.", vm.AlertMessage);
            // An ongoing parking has no End, and Single() also proves exactly one parking was
            // created.
            Assert.Null(stored.Parkings.Single().End);
            vm.RemovePopupCmd.Execute(null);
            Wait(() => Card(vm, "EL12345").IsVisiableStopParking);
            Assert.Contains("Ongoing", Host.Describe());

            // Stop now, from the stop popup.
            car = Card(vm, "EL12345");
            ((ICommand)car.StopCommand).Execute(car);
            vm.GuestParkingStopPopButton.Execute(null);
            Wait(() => vm.IsSuccessPopupView);
            Assert.Equal("The guest parking has been stopped.", vm.AlertMessage);
            // Stopping now sets End to the current time, so End cannot be later than the moment of
            // this check.
            Assert.True(stored.Parkings.Single().End <= DateTime.Now);
            vm.RemovePopupCmd.Execute(null);

            // Plan tomorrow 09:00-11:00, then delete the plan.
            car = Card(vm, "EL12345");
            Wait(() => car.IsVisiableStartParking);
            ((ICommand)car.StartCommand).Execute(car);
            // Turning on both plan switches makes the start button use the chosen dates and times
            // instead of now.
            vm.IsPlanGuestStartVisible = true;
            vm.StartGuestParkingDate = DateTime.Today.AddDays(1);
            vm.StartGuestParkingTime = new TimeSpan(9, 0, 0);
            vm.IsPlanGuestStopVisible = true;
            vm.EndGuestParkingDate = DateTime.Today.AddDays(1);
            vm.EndGuestParkingTime = new TimeSpan(11, 0, 0);
            vm.GuestParkingStartPopStartButton.Execute(null);
            Wait(() => vm.IsSuccessPopupView);
            Assert.Equal("The guest parking has been planned.", vm.AlertMessage);
            var plan = stored.Parkings.Last();
            // The stored plan runs from tomorrow plus 9 hours to tomorrow plus 11 hours, the same
            // values entered above.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(9), plan.Start);
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(11), plan.End);
            vm.RemovePopupCmd.Execute(null);
            Wait(() => Card(vm, "EL12345").PlannedParkings != null);
            Assert.Contains("Planned parkings", Host.Describe());

            var planned = Card(vm, "EL12345").PlannedParkings.Single();
            ((ICommand)planned.DeletePlannedParking).Execute(planned);
            // Deleting a plan first asks for confirmation. Only Yes removes the plan from the
            // Store.
            Assert.True(vm.IsVisiableDecisionBox);
            vm.CmdDecisionYes.Execute(null);
            // Waiting on the rendered text, not on the view model, checks that the page itself
            // dropped the planned section.
            Wait(() => !Host.Describe().Contains("Planned parkings"));
            Assert.DoesNotContain(plan, stored.Parkings);

            // Delete the vehicle.
            car = Card(vm, "EL12345");
            ((ICommand)car.DeleteVehicleCommand).Execute(car);
            vm.CmdDecisionYes.Execute(null);
            Wait(() => !Host.Describe().Contains("EL12345"));
            Assert.DoesNotContain(stored, Store.GuestVehicles);
        }

        [Fact]
        public void OnAnAgreementWithoutPlanning_StartAndStopHappenAtOnce()
        {
            // Kari's last session was her User role, whose agreement has no planned guest parking.
            Helper.AddPreferencesData("LangSelection", "en-US");
            // The login goes straight to the service with an explicit role id before Start. The
            // app therefore opens in that role without passing through the login page.
            Assert.True(SelriTorService.DoLoginIn("kari.admin@company.example", "Company123!", null, "9e6f1a2b-3c4d-4e5f-8a6b-7c8d9e0f1a2b").Result.success);
            Start();
            var vm = (GuestVehicleViewModal)TapMenu<GuestVehivleListPage>().BindingContext;
            var stored = Store.GuestVehicles.Single(v => v.PlateNumber == "GU22222");

            var car = Card(vm, "GU22222");
            ((ICommand)car.StartCommand).Execute(car);
            // On this agreement no start popup appears, and the success popup follows directly.
            Assert.False(vm.IsVisableStartGuestParkingPopUp);
            Wait(() => vm.IsSuccessPopupView);
            Assert.Null(stored.Parkings.Single().End);
            vm.RemovePopupCmd.Execute(null);

            Wait(() => Card(vm, "GU22222").IsVisiableStopParking);
            car = Card(vm, "GU22222");
            ((ICommand)car.StopCommand).Execute(car);
            Assert.False(vm.IsVisableStopGuestParkingPopUp);
            Wait(() => vm.IsSuccessPopupView);
            Assert.Equal("The guest parking has been stopped.", vm.AlertMessage);
            Assert.NotNull(stored.Parkings.Single().End);
        }

        [Fact]
        public void AddingPastTheAgreementsGuestVehicles_ShowsTheMaximumMessage_AndStoresNothing()
        {
            var form = NewVehicleForm();
            // After each successful add the app shows the list again. Popping it returns to the
            // same form for the next vehicle.
            Add(form, "EL22222", "");
            Shown<GuestVehivleListPage>();
            App.MasterDetailPage.Detail.Navigation.PopAsync();
            Add(form, "EL33333", "");
            Shown<GuestVehivleListPage>();
            App.MasterDetailPage.Detail.Navigation.PopAsync();
            // Three vehicles: the seeded one and the two just added. The next add shows this is
            // the agreement's limit.
            Assert.Equal(3, Store.GuestVehicles.Count(v => v.AgreementDetailId == 101));

            Add(form, "EL44444", "");
            Wait(() => form.IsSuccessPopupView);
            // The limit is reported through the success popup, not the error popup, and the app
            // stays on the form.
            Assert.Equal("The maximum number of vehicles has been reached.", form.AlertMessage);
            Assert.IsType<GuestParkingPage>(Host.CurrentPage);
            Assert.Equal(3, Store.GuestVehicles.Count(v => v.AgreementDetailId == 101));
        }
        [Fact]
        public void TheListsRefresh_KeepsAnOpenedCardOpen()
        {
            var vm = (GuestVehicleViewModal)OpenFromMenu<GuestVehivleListPage>().BindingContext;
            var car = Card(vm, "GU11111");
            Run(car.ViewMoreCommand, car);
            Assert.True(car.ViewMoreVisiable);

            // The backend's comment changes; the next refresh shows it on the card, which stays open.
            lock (Store)
                Store.GuestVehicles.Single(v => v.PlateNumber == "GU11111").Comment = "Grandpa";
            // The comparison lets Advance run inside the polled condition. Each poll moves the
            // host's clock forward by one refresh interval, until the reloaded card shows the new
            // comment.
            Wait(() => Host.Advance(TimeSpan.FromMilliseconds(Utility.Constants.Constants.RefreshTimeInMilisecond)) >= 0 && Card(vm, "GU11111").Comment == "Grandpa");
            // The card is looked up again after the refresh, and its opened state must have
            // carried over.
            Assert.True(Card(vm, "GU11111").ViewMoreVisiable);
        }

        [Fact]
        public void InNorwegian_TheAgreementsGuestCarLimit_StillKeepsASecondGuestFromStarting()
        {
            // Agreement 101 lets one guest park at a time: GU11111 parks, GU33333 waits.
            lock (Store)
            {
                var parked = Store.GuestVehicles.Single(v => v.PlateNumber == "GU11111");
                // A parking with a start and no end makes GU11111 ongoing, which uses up the
                // agreement's one guest slot.
                parked.Parkings.Add(new GuestParking { Id = Store.NextId(), Start = DateTime.Now.AddHours(-1) });
                Store.GuestVehicles.Add(new GuestVehicle { Id = Store.NextId(), AgreementDetailId = 101, UserRoleId = parked.UserRoleId, PlateNumber = "GU33333" });
            }
            // The language argument runs the app in Norwegian. The car-limit rule must hold
            // regardless of display language.
            var vm = (GuestVehicleViewModal)OpenFromMenu<GuestVehivleListPage>(language: "nb-NO").BindingContext;
            Assert.True(Card(vm, "GU11111").IsVisiableStopParking);
            var waiting = Card(vm, "GU33333");
            Assert.False(waiting.IsVisiableStartParking);
            // The agreement allows paid guest parking, which is offered instead.
            Assert.True(waiting.IsNotAvailableTimeBankOrCarLimit);
        }
    }
}
