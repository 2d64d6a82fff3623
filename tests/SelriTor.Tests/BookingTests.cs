/*
 * Books a parking place end to end and then checks the session the store recorded. The path runs
 * from the side menu to the area's agreement, through the calendar and time picker and the
 * personal info form, and on to payment. A second test fills both places of the area while the
 * user is still on the form, and expects a refusal and a restart of the choice. PickDay and
 * PickTime wait for each booking stage, then execute the controls' tap commands. Find locates
 * those controls in the page.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.Models.Booking;
using SelriTor.Resources;
using SelriTor.Server;
using SelriTor.ViewModels.Booking;
using SelriTor.ViewModels.Booking.Controls;
using SelriTor.Views;
using SelriTor.Views.Booking;
using SelriTor.Views.Booking.Controls;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class BookingTests : AppTest
    {
        /// <summary>
        /// Midnight tomorrow, fixed when the class is built. xUnit builds a new instance for each
        /// test, so every test books the day after its own start.
        /// </summary>
        readonly DateTime day = DateTime.Today.AddDays(1);

        /// <summary>
        /// Logs in, opens booking from the menu, picks the area's agreement and, on the calendar and time
        /// picker, tomorrow from 10:00 till 12:00; returns the details page's view model with the form shown.
        /// </summary>
        BookingDetailPageViewModel ChooseTomorrowTenToTwelve()
        {
            var areas = (BookParkingPageViewModel)OpenFromMenu<BookParkingPage>().BindingContext;
            // The area list loads after the page appears, so the test waits before expecting
            // exactly one area.
            Wait(() => areas.ParkingList.Count > 0);
            var area = areas.ParkingList.Single();
            Assert.Equal("Stasjonen", area.Name);
            ((ICommand)area.AgreementSelectCommand).Execute(area.Agreements.Single());

            var page = Shown<BookingDetailPage>();
            var vm = (BookingDetailPageViewModel)page.BindingContext;
            // Both controls are found in the page's logical tree. The calendar serves the from and
            // till dates and the clock serves both times, with the stage telling which one is
            // being chosen.
            var calendar = Find<CalendarView>(page);
            var clock = Find<TimePickerView>(page);
            PickDay(vm, calendar, BookingStage.FromDateSelecting);
            PickTime(vm, clock, BookingStage.FromTimeSelecting, 10);
            PickDay(vm, calendar, BookingStage.TillDateSelecting);
            PickTime(vm, clock, BookingStage.TillTimeSelecting, 12);
            Wait(() => vm.CurrentStage == BookingStage.BookingInfoFilling && !vm.IsBusy);
            return vm;
        }

        void PickDay(BookingDetailPageViewModel vm, CalendarView calendar, BookingStage stage)
        {
            // Waits for the stage and for the calendar to be visible before any tap is sent.
            Wait(() => vm.CurrentStage == stage && !vm.IsBusy && calendar.IsVisible);
            var cell = calendar.DaysCollection.FirstOrDefault(c => c.DateTime.Date == day && !c.IsInactive);
            // On a month's last day the calendar shows tomorrow on its next page: the tap's command then.
            if (cell != null)
                calendar.OnCellTappedCommand.Execute(cell);
            else
                calendar.DateSelectCommand.Execute(day);
        }

        static void PickTime(BookingDetailPageViewModel vm, TimePickerView clock, BookingStage stage, int hour)
        {
            Wait(() => vm.CurrentStage == stage && !vm.IsBusy && clock.IsVisible);
            // Single throws unless exactly one active cell has the hour, so a missing or disabled
            // 10:00 or 12:00 fails the test here.
            clock.OnCellTappedCommand.Execute(clock.ItemsCollection.Single(c => c.Value == hour && !c.IsInactive));
            // Then the minute: an hourly agreement offers only :00.
            clock.OnCellTappedCommand.Execute(clock.ItemsCollection.Single(c => !c.IsInactive));
        }

        static T Find<T>(Element element) where T : Element
        {
            // Depth-first over the logical children: returns the element itself if it is a T,
            // otherwise the first match in its subtree. Since Select is lazy, the search stops at
            // the first hit, and it gives null when there is none.
            return element as T ?? ((IElementController)element).LogicalChildren.Select(Find<T>).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void BookingTwoHours_ReservesThePlace_AndOpensPaymentForIt()
        {
            var vm = ChooseTomorrowTenToTwelve();
            // 2 hours at 20 kr, and the transaction fee.
            Assert.StartsWith("43.00 kr", vm.PriceText);
            string shown = Headless.Host.Describe();
            Assert.Contains("10:00", shown);
            Assert.Contains("12:00", shown);
            Assert.Contains("Picker: B1 - Near the exit", shown);

            var form = vm.PersonalInfoVm;
            // The first press only opens the name step.
            form.ForwardButtonPressed.Execute(null);
            Assert.Equal(PersonalInfoState.NameInfoEntering, form.CurrentState);
            // A mistake: without a first name the form does not go on.
            form.NameInput = " ";
            form.ForwardButtonPressed.Execute(null);
            // A name of one space counts as empty: the button goes inactive and the state stays on
            // the name step.
            Assert.False(form.IsForwardButtonActive);
            Assert.Equal(PersonalInfoState.NameInfoEntering, form.CurrentState);
            form.NameInput = "Kari";
            form.ForwardButtonPressed.Execute(null);
            // E-mail, phone and plate come filled in from the user and their first vehicle.
            form.ForwardButtonPressed.Execute(null);
            Assert.Equal("AB12345", form.LicensePlateInput);
            // The last press sends the booking, and the card selection page follows.
            form.ForwardButtonPressed.Execute(null);

            var pay = Shown<CardSelectionPage>();
            // The same 43.00 must appear on the payment page, and it is waited for because the
            // page fills in after it is shown.
            Wait(() => Headless.Host.Describe(pay).Contains("Pay now   43.00 NOK"));
            // The reservation exists before payment: one booking session, unpaid, holding the
            // typed first name and the user's other details.
            var booking = Store.Sessions.Single(s => s.IsBooking);
            Assert.Equal(("AB12345", "N", 1), (booking.LicensePlate, booking.CountryCode, booking.ParkingSpace));
            Assert.Equal((day.AddHours(10), day.AddHours(12)), (booking.Entry, booking.Exit));
            Assert.Equal(("Kari", "Nordmann", "ola.nordmann@example.com", "+4791234567"), (booking.FirstName, booking.LastName, booking.Email, booking.PhoneNumber));
            Assert.False(booking.Paid);
        }

        [Fact]
        public void APlaceTakenMeanwhile_ShowsTheRefusal_AndStartsTheChoiceAgain()
        {
            var vm = ChooseTomorrowTenToTwelve();
            // Others book both places of the area for the same hours before the user is done.
            lock (Store)
            {
                // Each session runs from 9:00 to 13:00 on agreement 401 in zone 5, enclosing the
                // user's 10:00 to 12:00, so both places clash with the request.
                for (int i = 0; i < 2; i++)
                    Store.Sessions.Add(new Session { Id = Store.NextId(), IsBooking = true, BookingAgreementId = 401, ZoneId = 5, Entry = day.AddHours(9), Exit = day.AddHours(13) });
            }
            var form = vm.PersonalInfoVm;
            // Four presses, as in the first test, go from the form's start through name, contact
            // and plate to sending the booking, without typing anything new.
            for (int i = 0; i < 4; i++)
                form.ForwardButtonPressed.Execute(null);
            Wait(() => Headless.Host.Describe().Contains(SelriTorResource.BookParkingSomethinWentWrong));

            Assert.True(vm.IsErrorPopupView);
            // Only the two added sessions exist, so the refused booking left no reservation.
            Assert.Equal(2, Store.Sessions.Count(s => s.IsBooking));

            // Closing the popup returns to choosing the from date on the same details page.
            vm.CloseErrorPopupCmd.Execute(null);
            Wait(() => vm.CurrentStage == BookingStage.FromDateSelecting && !vm.IsBusy);
            Assert.False(vm.IsErrorPopupView);
            Assert.IsType<BookingDetailPage>(Headless.Host.CurrentPage);
        }
    }
}
