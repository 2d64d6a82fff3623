using System.Linq;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class CardTests : AppTest
    {
        const string Ola = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81";

        /// <summary>Plays the Android head's part of the card form: it asks the backend for the transaction.</summary>
        static string CardTransaction()
        {
            var request = new LoginRequestModal { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId };
            var response = SelriTorService.AsyncGetTransactionId(request);
            Wait(() => response.IsCompleted);
            return response.Result.TransactionId;
        }

        [Fact]
        public void MyCards_ListAddSetDefaultDelete()
        {
            var vm = (MyCardViewModal)OpenFromMenu<MyCards>().BindingContext;
            Wait(() => vm.Cards != null);
            Assert.Equal("**** **** **** 4242", Assert.Single(vm.Cards).CardNumber);

            // Add card before the payment terms are accepted: the terms show, the card form doesn't open.
            vm.AddCard.Execute(null);
            Assert.True(vm.IsVisiablePaymentAgreeMentPopUp);
            Assert.Empty(Host.Payment.Opened);

            // Ticking the terms opens the card form for this view model.
            vm.PaymentAgreeCheckedStatus = true;
            var form = Assert.Single(Host.Payment.Opened);
            Assert.Equal("MyCardViewModal", form.ClassName);

            // The card form returns, but the payment provider never confirmed the card: nothing is saved.
            string transaction = CardTransaction();
            MyCardViewModal.myCardViewModal.PaymentSucessHandler(transaction);
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.UnabletoVerifyCard, vm.AlertMessage);
            Assert.Single(Store.Cards, c => c.UserRoleId == Ola && c.IsActive);

            // Confirmed by the provider: the card is registered and listed.
            Store.MarkPaid(transaction);
            MyCardViewModal.myCardViewModal.PaymentSucessHandler(transaction);
            Wait(() => vm.IsSuccessPopupView && vm.Cards.Count == 2);
            Assert.Equal(SelriTorResource.CardSavedSucessfully, vm.AlertMessage);
            var added = vm.Cards.Single(c => c.CardNumber != "**** **** **** 4242");

            // Make it the default, then delete the old card.
            added.SetAsDefaultCommand.Execute(added);
            Assert.True(vm.IsDafaultCardPopUp);
            vm.DefaultCardYes.Execute(null);
            Wait(() => !vm.IsDafaultCardPopUp && vm.Cards[0].CardID == added.CardID);
            Assert.True(Store.Cards.Single(c => c.Id.ToString() == added.CardID).IsDefault);

            var old = vm.Cards.Single(c => c.CardNumber == "**** **** **** 4242");
            old.DeleteCommand.Execute(old);
            Assert.True(vm.IsVisibleDecisionPopUp);
            vm.CmdDecisionYes.Execute(null);
            Wait(() => vm.Cards.Count == 1 && !vm.IsVisibleDecisionPopUp);
            Assert.False(Store.Cards.Single(c => c.Id == 21).IsActive);
            Assert.Equal(added.CardID, Assert.Single(Store.Cards, c => c.UserRoleId == Ola && c.IsActive).Id.ToString());
        }
    }
}
