/*
 * The tests follow a space rental from the Rent a space menu entry through a group's products, the
 * quantity choice and the payment page. They check the view models, the host's rendered text and
 * the store's agreements, transactions and cards. A charge stays unconfirmed and is reported as
 * failed until Store.MarkPaid confirms its transaction; after that the same command succeeds. The
 * second test fetches a transaction id from the service and hands it to the payment view model's
 * result handler. The card is listed only after that transaction is confirmed.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.ViewModels.RentSpace;
using SelriTor.Views;
using SelriTor.Views.RentSpace;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class RentSpaceTests : AppTest
    {
        /// <summary>
        /// This is the user role id that the agreement and cards created here are expected to
        /// carry.
        /// </summary>
        const string Ola = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81";

        /// <summary>Logs Ola in, opens Rent a space from the menu and selects the Sentrum group: its product page.</summary>
        RentSpaceProductViewModel OpenSentrumProducts(Action<string> onRentSpaces = null)
        {
            var groups = (SelfRentalViewModal)OpenFromMenu<SelfRental>().BindingContext;
            // A tap is ignored while the groups are still loading.
            Wait(() => groups.ZoneGroupView != null && groups.ZoneGroupView.Count == 1 && !groups.IsBusy);
            // The callback gets the groups page's rendered text after loading and before the group
            // is tapped.
            onRentSpaces?.Invoke(Host.Describe());
            var sentrum = groups.ZoneGroupView.Single();
            sentrum.GoToProductListPage.Execute(sentrum);

            var products = (RentSpaceProductViewModel)Shown<RentSpaceProduct>().BindingContext;
            // The loading overlay covers the page until every load has finished.
            Wait(() => products.RentSpaceProdcuts != null && products.RentSpaceProdcuts.Count == 2 && !products.IsBusy);
            return products;
        }

        [Fact]
        public void RentTwoSpaces_TheAgreementIsCreatedUnpaid_AndPaidOnceThePaymentGoesThrough()
        {
            var products = OpenSentrumProducts(shown => Assert.Contains("10 / 10", shown));

            var monthly = products.RentSpaceProdcuts.Single(p => p.Name == "Monthly space");
            monthly.ViewMoreCommand.Execute(monthly);
            Assert.True(products.IsProductOpen);
            string popup = Host.Describe();
            // The price is rendered with thousands grouping, two decimals and the VAT rate in
            // brackets.
            Assert.Contains("Price incl. VAT: 1,250.00 NOK (25.0 %)", popup);
            Assert.Contains("Available: 5", popup);
            Assert.Contains("Binding period: 1 month", popup);
            // The product renews by default; the user turns that off.
            Assert.True(products.AllowAutomaticRenewal);
            // Toggling turns renewal off, and the created agreement records AutomaticRenewal as
            // false.
            products.ToggleAllowAutomatic.Execute(null);
            monthly.ProceedToPayment.Execute(null);

            var quantity = Shown<SpaceQuantitySelection>().model;
            Wait(() => quantity.MaxRentSpace == 5);
            // Asking for more spaces than are free stops at what is free.
            for (int i = 0; i < 6; i++)
            {
                quantity.IncrementRentSpaceCountCommand.Execute(null);
            }
            // The six increments stop at the five free spaces. Three decrements then leave two
            // spaces, and 2 × 1,250 gives the 2500 total.
            Assert.Equal(5, quantity.RentSpaceCount);
            quantity.DecrementRentSpaceCountCommand.Execute(null);
            quantity.DecrementRentSpaceCountCommand.Execute(null);
            quantity.DecrementRentSpaceCountCommand.Execute(null);
            Assert.Equal(2500m, quantity.TotalAmount);
            quantity.GoToPaymentPage.Execute(null);

            var pay = (RentSpacePaymentViewModel)Shown<RentSpacePayment>().BindingContext;
            // The agreement for product 301 exists as soon as the payment page opens, before
            // anything is paid.
            var agreement = Store.Agreements.Single(a => a.ProductId == 301);
            // The tuple is checked in one go: user role, agreement 14, two cars, price 2500, no
            // renewal, unpaid.
            Assert.Equal((Ola, 14, 2, 2500d, false, false), (agreement.UserRoleId, agreement.AgreementId, agreement.CarsLimit, agreement.Price, agreement.AutomaticRenewal, agreement.Paid));
            Assert.Equal(agreement.Id, pay.ProductSelected.AgreementDetailId);
            Wait(() => pay.Cards != null && pay.Cards.Count == 1);
            Assert.Contains("2 Rent spaces", Host.Describe());

            // Buying before accepting the terms is refused.
            ((ICommand)pay.PayNowCommand).Execute(null);
            Wait(() => pay.IsErrorPopupView);
            Assert.Equal(SelriTorResource.AccpetTermConditionValidationMsg, pay.AlertMessage);
            // A refused purchase records no transaction.
            Assert.Empty(Store.Transactions);
            pay.CloseErrorPopupCmd.Execute(null);

            // The saved default card is charged; until the provider confirms, the rental stays unpaid.
            pay.TogglePrivacy.Execute(null);
            ((ICommand)pay.PayNowCommand).Execute(null);
            Wait(() => pay.IsErrorPopupView);
            Assert.Equal(SelriTorResource.TransactionFailed, pay.AlertMessage);
            Assert.False(agreement.Paid);
            // The charge is recorded as a product payment whose ids are exactly this agreement's
            // id.
            var payment = Store.Transactions.Single(t => t.IsProduct && t.Ids.SequenceEqual(new[] { agreement.Id }));
            Assert.Equal(2500m, payment.Amount);
            pay.CloseErrorPopupCmd.Execute(null);

            // Confirming the recorded transaction in the store lets the next PayNow succeed and
            // mark the agreement paid.
            Store.MarkPaid(payment.Id);
            ((ICommand)pay.PayNowCommand).Execute(null);
            Wait(() => pay.PaymentSuccess);
            Assert.True(agreement.Paid);

            ((ICommand)pay.RemovePaymentPopupCmd).Execute(null);
            Shown<MyAgreements>();
            // After the success popup closes, MyAgreements lists the rented product once its data
            // loads.
            Wait(() => Host.Describe().Contains("Monthly space"));
        }

        [Fact]
        public void NewCard_OpensTheCardFormForThisPayment_AndIsListedOnceTheProviderConfirmsIt()
        {
            var products = OpenSentrumProducts();
            var weekly = products.RentSpaceProdcuts.Single(p => p.Name == "Weekly space");
            weekly.ViewMoreCommand.Execute(weekly);
            weekly.ProceedToPayment.Execute(null);
            var quantity = Shown<SpaceQuantitySelection>().model;
            quantity.GoToPaymentPage.Execute(null);
            var pay = (RentSpacePaymentViewModel)Shown<RentSpacePayment>().BindingContext;
            Wait(() => pay.Cards != null && pay.Cards.Count == 1);

            pay.AddCard.Execute(null);
            // Exactly one card form is opened, tagged with this view model's class name.
            Assert.Equal("RentSpacePaymentViewModel", Assert.Single(Host.Payment.Opened).ClassName);

            // The Android head asks the backend for the card transaction and hands the form's result back.
            string transaction = SelriTorService.AsyncGetTransactionId(new LoginRequestModal { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId }).Result.TransactionId;
            RentSpacePaymentViewModel.Instance.PaymentSucessHandler(transaction);
            Wait(() => pay.IsErrorPopupView);
            Assert.Equal(SelriTorResource.UnabletoVerifyCard, pay.AlertMessage);
            // Until the transaction is confirmed, verification fails and the user keeps one active
            // card.
            Assert.Single(Store.Cards, c => c.UserRoleId == Ola && c.IsActive);

            Store.MarkPaid(transaction);
            RentSpacePaymentViewModel.Instance.PaymentSucessHandler(transaction);
            // After MarkPaid, the same handler call adds the second card to both the page and the
            // store.
            Wait(() => pay.Cards.Count == 2);
            Assert.Equal(2, Store.Cards.Count(c => c.UserRoleId == Ola && c.IsActive));
        }
    }
}
