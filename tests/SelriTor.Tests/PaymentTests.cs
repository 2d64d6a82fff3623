using System;
using System.Linq;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class PaymentTests : AppTest
    {
        /// <summary>
        /// Logs Ola in and buys two hours of paid guest parking for his guest vehicle through the guest vehicle list,
        /// the parking period and the licence plates, which opens the card selection page.
        /// </summary>
        CardSelectionPageViewModel OpenPayment()
        {
            App.IsAppLaunchedFromVipps = false;
            Launcher.Opened.Clear();
            var guests = (GuestVehicleViewModal)OpenFromMenu<GuestVehivleListPage>().BindingContext;
            Wait(() => guests.ParkingDetails?.SelectMany(z => z.Parkings).Any(p => p.PlateNumber == "GU11111") == true);
            guests.StartExtraPaidGuestParking.Execute(guests.ParkingDetails.SelectMany(z => z.Parkings).Single(p => p.PlateNumber == "GU11111"));
            var period = (ParkingPeriodViewModel)Shown<ParkingPeriod>().BindingContext;
            Host.RunPending();
            Wait(() => !period.IsPaymentBeingCalaculated);
            period.PaidGuestParking.ToDate = period.PaidGuestParking.FromDate.AddHours(2);
            var price = period.CalculatePrice();
            Wait(() => price.IsCompleted);
            period.GoToLicensePlateListPage.Execute(null);
            ((LicensePlateListViewModel)Shown<LicensePlateList>().BindingContext).GoToPaymentMethodSelectionPage.Execute(null);
            var vm = Shown<CardSelectionPage>().viewModel;
            Wait(() => vm.Cards != null);
            return vm;
        }

        void Choose(CardSelectionPageViewModel vm, string cardId)
        {
            vm.CheckCommand.Execute(vm.Cards.Single(c => c.CardID == cardId));
        }

        /// <summary>Plays the Android head's part of the card form: it asks the backend for the payment's transaction.</summary>
        static string PaymentTransaction(PaymentRequestModel payment)
        {
            var response = SelriTorService.AsyncGetPaymentTransactionId(payment);
            Wait(() => response.IsCompleted);
            return response.Result.TransactionId;
        }

        void PayNow(CardSelectionPageViewModel vm)
        {
            vm.IsErrorPopupView = false;
            vm.PayNowCommand.Execute(null);
        }

        [Fact]
        public void PayWithSavedCard_FailsUntilPaid_ThenShowsTheReceipt()
        {
            var vm = OpenPayment();
            var guest = Store.Sessions.Single(s => s.LicensePlate == "GU11111");
            Assert.Contains("**** **** **** 4242", vm.Cards.Select(c => c.CardNumber));

            // The default card is chosen; the payment provider has not taken the money.
            PayNow(vm);
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.TransactionFailed, vm.AlertMessage);
            Assert.False(guest.Paid);

            Store.MarkPaid(Store.Transactions.Last(t => t.Kind == "Pay" && t.Ids.Contains(guest.Id)).Id);
            PayNow(vm);
            Wait(() => vm.PaymentSuccess);
            Assert.Equal(SelriTorResource.PaymentSucessFull, vm.AlertMessage);
            Assert.True(guest.Paid);

            vm.RemovePaymentPopupCmd.Execute(null);
            var receipt = Shown<TotalReceipt>();
            // Back in the app (after printing the receipt in the browser): the same page.
            Application.Current.SendResume();
            Assert.Same(receipt, Shown<TotalReceipt>());
        }

        [Fact]
        public void PayWithVipps_OpensVipps_AndChecksThePaymentOnReturn()
        {
            var vm = OpenPayment();
            var guest = Store.Sessions.Single(s => s.LicensePlate == "GU11111");

            // Vipps opens; back in the app the order is not paid.
            Choose(vm, "newvipps");
            PayNow(vm);
            Wait(() => Launcher.Opened.Count == 1);
            var order = Store.Transactions.Last(t => t.Kind == "Vipps");
            Assert.EndsWith(order.Id, Launcher.Opened[0].ToString());
            Assert.True(App.IsAppLaunchedFromVipps);
            Application.Current.SendResume();
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.TransactionFailed, vm.AlertMessage);
            Assert.False(App.IsAppLaunchedFromVipps);

            // Again, and this time the user pays in Vipps.
            PayNow(vm);
            Wait(() => Launcher.Opened.Count == 2);
            order = Store.Transactions.Last(t => t.Kind == "Vipps");
            Store.MarkPaid(order.Id);
            Application.Current.SendResume();
            Wait(() => vm.PaymentSuccess);
            Assert.Equal(SelriTorResource.PaymentSucessFull, vm.AlertMessage);
            Assert.True(guest.Paid);
        }

        [Fact]
        public void PayWithVipps_WhenTheBackendFails_ShowsAnErrorAndLeavesThePageUsable()
        {
            var vm = OpenPayment();
            var guest = Store.Sessions.Single(s => s.LicensePlate == "GU11111");
            Choose(vm, "newvipps");

            // The session was cancelled elsewhere, so no Vipps order is made.
            guest.Cancelled = true;
            PayNow(vm);
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.VippsError, vm.AlertMessage);
            Assert.False(vm.LocalIsBusy);
            Assert.Empty(Launcher.Opened);

            // Vipps opens, and the backend can't be reached when the app returns.
            guest.Cancelled = false;
            PayNow(vm);
            Wait(() => Launcher.Opened.Count == 1);
            StopBackend();
            Application.Current.SendResume();
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.TransactionFailed, vm.AlertMessage);
            Host.RunUntil(() => false, TimeSpan.FromSeconds(1));

            // Still unreachable when the user taps pay again.
            PayNow(vm);
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.VippsError, vm.AlertMessage);
            Assert.False(vm.LocalIsBusy);
        }

        [Fact]
        public void PayWithNewCard_OpensTheCardForm_AndPaysOnlyWhenTheProviderTookIt()
        {
            var vm = OpenPayment();
            var guest = Store.Sessions.Single(s => s.LicensePlate == "GU11111");

            Choose(vm, "newcard");
            PayNow(vm);
            Wait(() => Host.Payment.Opened.Count == 1);
            var form = Host.Payment.Opened[0];
            Assert.Equal(new[] { guest.Id }, form.Payment.SessionIds);

            // The Android head creates the transaction, the card form returns, but the provider has not taken the money.
            string transaction = PaymentTransaction(form.Payment);
            CardSelectionPageViewModel.Instance.SuccessfulPayment(transaction);
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.TransactionFailed, vm.AlertMessage);
            Assert.False(guest.Paid);

            vm.IsErrorPopupView = false;
            Store.MarkPaid(transaction);
            CardSelectionPageViewModel.Instance.SuccessfulPayment(transaction);
            Wait(() => vm.PaymentSuccess);
            Assert.True(guest.Paid);
        }
    }
}
