/*
 * Declares the managed view of a Java interface whose one method registers a payment. The method
 * takes a flag on whether to store the card and a callback that receives the transaction outcome.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Card
{
    [Register("eu/nets/pia/card/CardPaymentRegistration", "", "EU.Nets.Pia.Card.ICardPaymentRegistrationInvoker")]
    public interface ICardPaymentRegistration : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <java-name>
        /// registerPayment
        /// </java-name>
        [Register("registerPayment", "(ZLeu/nets/pia/card/TransactionCallback;)V", "GetRegisterPayment_ZLeu_nets_pia_card_TransactionCallback_Handler:EU.Nets.Pia.Card.ICardPaymentRegistrationInvoker, PiaSDKBinding")]
        void RegisterPayment(bool shouldStoreCard, ITransactionCallback callbackWithTransaction);
    }
}
