/*
 * Wraps a Java object implementing eu.nets.pia.card.PayPalPaymentRegistration so managed code can
 * call it through JNI. The constructor validates the handle and caches a global reference to the
 * object's runtime class. RegisterPayment resolves the Java method against that class on first use
 * and passes the callback's handle. The static n_ method handles calls coming from Java: it maps
 * raw handles to managed peers and then invokes RegisterPayment on them.
 */
using System;
using Android.Runtime;

namespace EU.Nets.Pia.Card {
	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.card']/interface[@name='PayPalPaymentRegistration']"
	[global::Android.Runtime.Register ("eu/nets/pia/card/PayPalPaymentRegistration", DoNotGenerateAcw=true)]
	internal class IPayPalPaymentRegistrationInvoker : global::Java.Lang.Object, global::EU.Nets.Pia.Card.IPayPalPaymentRegistration {
		/// <summary>
		/// Holds the interface class that Validate tests instances against through java_class_ref.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/card/PayPalPaymentRegistration", typeof (IPayPalPaymentRegistrationInvoker));

		/// <summary>
		/// Global reference to the runtime class of this particular object. It stays valid across
		/// JNI frames until Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new IPayPalPaymentRegistration? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IPayPalPaymentRegistration> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checked before the base constructor stores the handle, so a mismatched object raises
			// InvalidCastException naming both class names.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "eu.nets.pia.card.PayPalPaymentRegistration"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Cleared after deletion so that disposing again skips DeleteGlobalRef.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	public IPayPalPaymentRegistrationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promote the frame-bound local class reference to a global one, then free the local
			// one so it does not linger in the frame.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterPayment_Leu_nets_pia_card_TransactionCallback_Handler ()
		{
			// The delegate is wrapped once and reused on every later request.
			if (cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ == null)
				cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_);
			return cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		}

		static void n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackWithTransaction)
		{
			global::EU.Nets.Pia.Card.IPayPalPaymentRegistration __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.IPayPalPaymentRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Neither handle is taken over; the Java side keeps ownership.
			global::EU.Nets.Pia.Card.ITransactionCallback callbackWithTransaction = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ITransactionCallback> (native_callbackWithTransaction, JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterPayment (callbackWithTransaction);
		}
#pragma warning restore 0169

		IntPtr id_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		public unsafe void RegisterPayment (global::EU.Nets.Pia.Card.ITransactionCallback? callbackWithTransaction)
		{
			// Cached per instance; the lookup runs once and later calls reuse the id.
			if (id_registerPayment_Leu_nets_pia_card_TransactionCallback_ == IntPtr.Zero)
				id_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNIEnv.GetMethodID (class_ref, "registerPayment", "(Leu/nets/pia/card/TransactionCallback;)V");
			JValue* __args = stackalloc JValue [1];
			// Passing null sends IntPtr.Zero, a Java null.
			__args [0] = new JValue (callbackWithTransaction == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackWithTransaction).Handle);
			JNIEnv.CallVoidMethod (Handle, id_registerPayment_Leu_nets_pia_card_TransactionCallback_, __args);
		}
	}
}
