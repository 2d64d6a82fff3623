/*
 * Declares the callback that a registration reports to. One method handles success and carries a
 * transaction ID and a redirect Uri; the other handles failure and carries the error as an Android
 * Parcelable.
 */
using Android.Net;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Card
{
    [Register("eu/nets/pia/card/TransactionCallback", "", "EU.Nets.Pia.Card.ITransactionCallbackInvoker")]
    public interface ITransactionCallback : IJavaObject, System.IDisposable
        , IJavaPeerable
    {

        [Register("successWithTransactionIDAndRedirectURL", "(Ljava/lang/String;Landroid/net/Uri;)V", "GetSuccessWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_Handler:EU.Nets.Pia.Card.ITransactionCallbackInvoker, PiaSDKBinding")]
        void SuccessWithTransactionIDAndRedirectURL(string transactionID, Uri redirectURL);

        /// <summary>
        /// Here the error is typed only as Parcelable, with no more specific error class.
        /// </summary>
        [Register("failureWithError", "(Landroid/os/Parcelable;)V", "GetFailureWithError_Landroid_os_Parcelable_Handler:EU.Nets.Pia.Card.ITransactionCallbackInvoker, PiaSDKBinding")]
        void FailureWithError(IParcelable error);
    }
}
