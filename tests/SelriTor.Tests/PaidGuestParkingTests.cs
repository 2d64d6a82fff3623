/*
 * The tests walk paid guest parking through the guest vehicles list, vehicle count, parking period
 * and licence plates to the payment page. TwoVehiclesForTwoHours first shows the period page
 * refuses an unchanged period. It then sets the end two hours after the start and calls the page's
 * rotate-finished handler so the price is recalculated. The tests check the estimate, plate
 * validation and the guest sessions saved to the store. One runs with a priced zone and one with
 * the zone's hourly price set to zero.
 */
using System;
using System.Linq;
using SelriTor.ViewModels;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xunit;

namespace SelriTor.Tests
{
    public class PaidGuestParkingTests : AppTest
    {
        /// <summary>From the guest vehicles' "Add guest" of the zone: two vehicles, two hours, then the plates page.</summary>
        LicensePlateListViewModel TwoVehiclesForTwoHours()
        {
            var list = (GuestVehicleViewModal)OpenFromMenu<GuestVehivleListPage>().BindingContext;
            Card(list, "GU11111");
            // Single requires exactly one parking entry in the guest list.
            list.StartPaidGuestParking.Execute(list.ParkingDetails.Single());
            var amounts = (VehicleAmountsViewModel)Shown<VehicleAmounts>().BindingContext;
            // One increment from the starting count gives the two vehicles that need two plates
            // later.
            amounts.IncrementVehicleNumbersCommand.Execute(null);
            amounts.GoToParkingPeriodPage.Execute(null);
            var periodPage = Shown<ParkingPeriod>();
            var period = (ParkingPeriodViewModel)periodPage.BindingContext;
            // The page is used only once both the price calculation and the busy flag are off.
            Wait(() => !period.IsPaymentBeingCalaculated && !period.IsBusy);

            period.GoToLicensePlateListPage.Execute(null);
            // With the period left as loaded, the end is not after the start, so navigation is
            // refused with an error popup.
            Wait(() => period.IsErrorPopupView);
            Assert.Equal("The end time must be after the start time.", period.AlertMessage);
            period.CloseErrorPopupCmd.Execute(null);

            // The dial turned two hours on, and let go.
            period.PaidGuestParking.ToDate = period.PaidGuestParking.FromDate.AddHours(2);
            // The handler is called with null sender and arguments in place of the dial gesture,
            // to recalculate the price for the new end time.
            periodPage.OnFinishRotateHandle(null, null);
            Wait(() => !period.IsPaymentBeingCalaculated && !period.IsBusy);
            period.GoToLicensePlateListPage.Execute(null);
            return (LicensePlateListViewModel)Shown<LicensePlateList>().BindingContext;
        }

        [Fact]
        public void TwoGuestsForTwoHours_EstimatedPriceThenPlates_SavesUnpaidSessionsAndOpensPayment()
        {
            var plates = TwoVehiclesForTwoHours();
            Assert.Equal("Price 123.0 kr", plates.TotalAmountString);

            plates.PaidGuestParking.LicenseLists[0].LicensePlate = "GU11111";
            plates.GoToPaymentMethodSelectionPage.Execute(null);
            Wait(() => plates.IsErrorPopupView);
            Assert.Equal("Please enter a licence plate.", plates.AlertMessage);
            // While a plate is missing, no session of the type this flow saves (3) is written.
            Assert.DoesNotContain(Store.Sessions, s => s.SessionTypeId == 3);

            plates.CloseErrorPopupCmd.Execute(null);
            plates.PaidGuestParking.LicenseLists[1].LicensePlate = "XY98765";
            plates.PaidGuestParking.LicenseLists[1].Comment = "Friend";
            plates.GoToPaymentMethodSelectionPage.Execute(null);
            var pay = (CardSelectionPageViewModel)Shown<CardSelectionPage>().BindingContext;
            Assert.Equal("Pay now   123.00 NOK", pay.PayNowText);

            var saved = Store.Sessions.Where(s => s.SessionTypeId == 3).ToList();
            // Sessions are saved in plate order, unpaid, and each spans exactly the two chosen
            // hours. The comment belongs to the second plate.
            Assert.Equal(new[] { "GU11111", "XY98765" }, saved.Select(s => s.LicensePlate));
            Assert.All(saved, s => Assert.Equal(60, s.Amount));
            Assert.All(saved, s => Assert.False(s.Paid));
            Assert.All(saved, s => Assert.Equal(TimeSpan.FromHours(2), s.Exit - s.Entry));
            Assert.Equal("Friend", saved[1].Comment);
        }

        [Fact]
        public void FreeGuestParking_IsConfirmedWithoutPayment_AndShowsTheReceipt()
        {
            // With a zero hourly price, the payment page reports success straight away and the
            // saved sessions end up marked paid.
            Store.Zones.Single(z => z.Id == 1).PricePerHour = 0;
            var plates = TwoVehiclesForTwoHours();
            plates.PaidGuestParking.LicenseLists[0].LicensePlate = "GU11111";
            plates.PaidGuestParking.LicenseLists[1].LicensePlate = "XY98765";
            plates.GoToPaymentMethodSelectionPage.Execute(null);
            var pay = (CardSelectionPageViewModel)Shown<CardSelectionPage>().BindingContext;
            Assert.True(pay.PaymentSuccess);

            pay.RemovePaymentPopupCmd.Execute(null);
            var receipt = (TotalReceiptViewModel)Shown<TotalReceipt>().BindingContext;
            // The receipt counts both vehicles.
            Assert.Equal(2, receipt.VehicleAmounts);
            Assert.All(Store.Sessions.Where(s => s.SessionTypeId == 3), s => Assert.True(s.Paid));
        }
    }
}
