/*
 * Wraps a sealed Java class that carries MerchantDetails and inherits the capture properties of
 * RegistrationResponseCapture. Only Java creates instances, because the sole constructor is
 * internal and wraps an existing reference. RegisterPayment passes a transaction callback to
 * Java's registerPayment. The inherited CapturedTransactionID and CapturedRegistrationError expose
 * a transaction ID and an error.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Card
{
    [Register("eu/nets/pia/card/PayPalActivityLauncherInput", DoNotGenerateAcw = true)]
    public sealed class PayPalActivityLauncherInput : RegistrationResponseCapture, IPayPalPaymentRegistration, IPaymentRegistration
    {
        /// <summary>
        /// Own cache for this class, separate from the base class's, so that lookups name this Java
        /// class.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/card/PayPalActivityLauncherInput", typeof(PayPalActivityLauncherInput));

        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used by the runtime when Java hands over an instance; transfer decides who owns the
        /// reference.
        /// </summary>
        internal PayPalActivityLauncherInput(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public unsafe MerchantDetails MerchantDetails
        {
            [Register("getMerchantDetails", "()Leu/nets/pia/card/MerchantDetails;", "")]
            get
            {
                const string __id = "getMerchantDetails.()Leu/nets/pia/card/MerchantDetails;";
                // Each read crosses into Java and wraps the result, or yields null.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<MerchantDetails>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Positional accessor by Kotlin convention, with the same return type as MerchantDetails.
        /// </summary>
        [Register("component1", "()Leu/nets/pia/card/MerchantDetails;", "")]
        public unsafe MerchantDetails Component1()
        {
            const string __id = "component1.()Leu/nets/pia/card/MerchantDetails;";
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
            return global::Java.Lang.Object.GetObject<MerchantDetails>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Implements IPaymentRegistration; Java's registerPayment receives the callback's handle.
        /// </summary>
        [Register("registerPayment", "(Leu/nets/pia/card/TransactionCallback;)V", "")]
        public unsafe void RegisterPayment(ITransactionCallback callbackWithTransaction)
        {
            const string __id = "registerPayment.(Leu/nets/pia/card/TransactionCallback;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null callback is passed on as a null Java reference; it is not rejected here.
                __args[0] = new JniArgumentValue((callbackWithTransaction == null) ? IntPtr.Zero : ((Java.Lang.Object)callbackWithTransaction).Handle);
                // Abstract-method dispatch lets Java resolve registerPayment on the object's
                // actual class.
                _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
            }
            finally
            {
                // Keeps the callback's wrapper, and so its Java handle, alive until Java has
                // received it.
                System.GC.KeepAlive(callbackWithTransaction);
            }
        }

    }
}
