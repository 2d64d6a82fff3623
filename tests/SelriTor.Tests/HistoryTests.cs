/*
 * Tests cancelling from the parking history and opening a receipt. Add seeds a paid session for
 * the role with a fresh id, starting hoursFromNow from now and lasting two hours. Row waits until
 * the history lists a given session id. Guest sessions that share a PurchaseId were bought
 * together, so cancelling one makes the app ask whether to cancel one or all. Cancelling a guest
 * parking whose entry has already passed is refused, and the session is kept.
 */
using System;
using System.Linq;
using System.Net.Http;
using SelriTor.Models;
using SelriTor.Server;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Essentials;
using Xunit;

namespace SelriTor.Tests
{
    public class HistoryTests : AppTest
    {
        const string Ola = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81";

        Session Add(bool isBooking, int typeId, int purchase, string plate, int hoursFromNow)
        {
            // Store.Random(16) gives each session its own hash. PurchaseId groups sessions bought
            // together; the lone booking is given zero.
            var s = new Session { Id = Store.NextId(), UserRoleId = Ola, IsBooking = isBooking, SessionTypeId = typeId, LicensePlate = plate, ZoneId = 1, Entry = DateTime.Now.AddHours(hoursFromNow), Exit = DateTime.Now.AddHours(hoursFromNow + 2), Amount = 60, TransactionFee = 1.5, Paid = true, PaymentType = "nets", Hash = Store.Random(16), PurchaseId = purchase };
            lock (Store)
                Store.Sessions.Add(s);
            return s;
        }

        ParkingSessionViewModel Row(ParkingSessionHistoryViewModel vm, int id)
        {
            // The history loads asynchronously, so the wait needs both a list and the wanted row
            // in it.
            Wait(() => vm.ParkingHistory != null && vm.ParkingHistory.Any(r => r.ParkingId == id));
            return vm.ParkingHistory.Single(r => r.ParkingId == id);
        }

        [Fact]
        public void History_CancelABookingAndAGuestParkingOfTwo_ThenOpenAReceipt()
        {
            var booking = Add(true, 2, 0, "AB12345", 24);
            int purchase = Store.NextId();
            var guest1 = Add(false, 3, purchase, "GU11111", 5);
            var guest2 = Add(false, 3, purchase, "XY98765", 5);
            var vm = (ParkingSessionHistoryViewModel)OpenFromMenu<ParkingSessionHistory>().BindingContext;

            // The seed's paid parking offers its receipt; the backend serves it.
            var paid = Row(vm, 41);
            Assert.True(paid.IsVisibleReciept);
            paid.PrintReciept.Execute(paid);
            Wait(() => Browser.Opened.Count == 1);
            // The opened URL is fetched over HTTP from the in-process backend, which checks that
            // the served receipt names the plate.
            var receipt = new HttpClient().GetStringAsync(Browser.Opened[0].ToString()).Result;
            Assert.Contains("AB12345", receipt);

            // Cancel the booking.
            var row = Row(vm, booking.Id);
            Assert.True(row.IsCancelable);
            row.CancelCommand.Execute(row);
            Wait(() => vm.IsVisiableDecisionBox);
            vm.CmdDecisionYes.Execute(null);
            // The Store session must be marked cancelled and the row must also disappear from the
            // list.
            Wait(() => booking.Cancelled && !vm.ParkingHistory.Any(r => r.ParkingId == booking.Id));

            // Cancel one of the two guest parkings bought together: asked one or all, "one".
            row = Row(vm, guest1.Id);
            row.CancelCommand.Execute(row);
            Wait(() => vm.IsVisibleDecisionMakingBox);
            // True because another session shares this purchase id.
            Assert.True(vm.CheckMultipleVehicle);
            // The argument "false" cancels only this session, so the other guest parking stays
            // active.
            vm.CmdDecisionMultiple.Execute("false");
            Wait(() => vm.IsSuccessPopupView);
            Assert.True(guest1.Cancelled);
            Assert.False(guest2.Cancelled);
            vm.RemovePopupCmd.Execute(null);
            Wait(() => !vm.ParkingHistory.Any(r => r.ParkingId == guest1.Id));
        }

        [Fact]
        public void CancellingAGuestParkingAlreadyBegun_ShowsThePeriodIsOver_AndKeepsIt()
        {
            var guest = Add(false, 3, Store.NextId(), "GU11111", 5);
            var vm = (ParkingSessionHistoryViewModel)OpenFromMenu<ParkingSessionHistory>().BindingContext;
            var row = Row(vm, guest.Id);
            // Entry is moved into the past after the row is shown. The list therefore offered
            // cancel, but the backend now finds the period begun.
            guest.Entry = DateTime.Now.AddMinutes(-1);

            row.CancelCommand.Execute(row);
            Wait(() => vm.IsVisibleDecisionMakingBox);
            // False because this purchase holds only one session.
            Assert.False(vm.CheckMultipleVehicle);
            vm.CmdDecisionMultiple.Execute("true");
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTor.Resources.SelriTorResource.CancelPeriodOver, vm.AlertMessage);
            Assert.False(guest.Cancelled);
        }
    }
}
