/*
 * Adapts an already known transaction ID to the payment SDK's card tokenization registration, so
 * the SDK can proceed without registering a payment itself.
 */
using System;
using Android.Net;
using EU.Nets.Pia.Card;

namespace SelriTor.Droid
{
    public class CardTokenizationRegistration : Java.Lang.Object, ICardTokenizationRegistration
    {
        public string merchantBaseUrlTest;
        public string merchantIdTest;
        public string transactionId;

        public CardTokenizationRegistration(string merchantBaseUrlTest, string merchantIdTest, string transactionId)
        {
            this.merchantBaseUrlTest = merchantBaseUrlTest;
            this.merchantIdTest = merchantIdTest;
            this.transactionId = transactionId;
        }

        public void RegisterPayment(ITransactionCallback callbackWithTransaction)
        {
            // Reports success synchronously with the transaction ID from the constructor; the two
            // merchant fields are stored but not read here.
            callbackWithTransaction.SuccessWithTransactionIDAndRedirectURL(transactionId, Android.Net.Uri.Parse(""));

        }
    }
}
