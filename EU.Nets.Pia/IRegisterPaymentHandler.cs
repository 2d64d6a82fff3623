/*
 * Declares a Java handler whose one method takes a single unnamed boolean and returns the
 * TransactionInfo for a payment registration request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia
{
    [Register("eu/nets/pia/RegisterPaymentHandler", "", "EU.Nets.Pia.IRegisterPaymentHandlerInvoker")]
    public interface IRegisterPaymentHandler : IJavaObject, IDisposable, IJavaPeerable
    {
        [Register("doRegisterPaymentRequest", "(Z)Leu/nets/pia/data/model/TransactionInfo;", "GetDoRegisterPaymentRequest_ZHandler:EU.Nets.Pia.IRegisterPaymentHandlerInvoker, PiaSDKBinding")]
        EU.Nets.Pia.Data.Model.TransactionInfo DoRegisterPaymentRequest(bool p0);
    }
}
