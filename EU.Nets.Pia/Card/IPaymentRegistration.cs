/*
 * Declares the managed view of a Java payment-registration interface whose one method takes only a
 * transaction callback. Java objects implementing it are wrapped through the invoker type named in
 * the attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Card
{

    [Register("eu/nets/pia/card/PaymentRegistration", "", "EU.Nets.Pia.Card.IPaymentRegistrationInvoker")]
    public interface IPaymentRegistration : IJavaObject, IDisposable
        , IJavaPeerable
    {
        /// <java-name>
        /// registerPayment
        /// </java-name>
        [Register("registerPayment", "(Leu/nets/pia/card/TransactionCallback;)V", "GetRegisterPayment_Leu_nets_pia_card_TransactionCallback_Handler:EU.Nets.Pia.Card.IPaymentRegistrationInvoker, PiaSDKBinding")]
        void RegisterPayment(ITransactionCallback callbackWithTransaction);
    }
}
