/*
 * Lets managed code call a Java object implementing eu.nets.pia.card.PaytrailPaymentRegistration
 * through JNI. The constructor first confirms the object's type. It then stores a global reference
 * to the object's class, which RegisterPayment uses once to find the Java method id. The static n_
 * method serves calls made from Java: it looks up managed peers for the incoming handles and calls
 * RegisterPayment on them.
 */
using System;
using Android.Runtime;

namespace EU.Nets.Pia.Card {
	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.card']/interface[@name='PaytrailPaymentRegistration']"
	[global::Android.Runtime.Register ("eu/nets/pia/card/PaytrailPaymentRegistration", DoNotGenerateAcw=true)]
	internal class IPaytrailPaymentRegistrationInvoker : global::Java.Lang.Object, global::EU.Nets.Pia.Card.IPaytrailPaymentRegistration {
		/// <summary>
		/// Peer data for the interface type; it supplies the class that Validate checks against.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/card/PaytrailPaymentRegistration", typeof (IPaytrailPaymentRegistrationInvoker));

		/// <summary>
		/// Global reference to the concrete Java class of the wrapped instance. Method ids come
		/// from it, and Dispose frees it.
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

		public static new IPaytrailPaymentRegistration? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IPaytrailPaymentRegistration> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Done in the base constructor argument, so an object of another type throws
			// InvalidCastException before the base keeps the handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "eu.nets.pia.card.PaytrailPaymentRegistration"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing prevents a double DeleteGlobalRef if Dispose runs again.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	public IPaytrailPaymentRegistrationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// GetObjectClass yields a frame-local reference. It is copied to a global one so it
			// outlives this frame, and the local one is deleted.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterPayment_Leu_nets_pia_card_TransactionCallback_Handler ()
		{
			// Build the native-callable delegate on first use only, then keep returning it.
			if (cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ == null)
				cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_);
			return cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		}

		static void n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackWithTransaction)
		{
			global::EU.Nets.Pia.Card.IPaytrailPaymentRegistration __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.IPaytrailPaymentRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The references stay with the Java caller because of DoNotTransfer.
			global::EU.Nets.Pia.Card.ITransactionCallback callbackWithTransaction = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ITransactionCallback> (native_callbackWithTransaction, JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterPayment (callbackWithTransaction);
		}
#pragma warning restore 0169

		IntPtr id_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		public unsafe void RegisterPayment (global::EU.Nets.Pia.Card.ITransactionCallback? callbackWithTransaction)
		{
			// Looked up once per instance; a zero id triggers the lookup.
			if (id_registerPayment_Leu_nets_pia_card_TransactionCallback_ == IntPtr.Zero)
				id_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNIEnv.GetMethodID (class_ref, "registerPayment", "(Leu/nets/pia/card/TransactionCallback;)V");
			JValue* __args = stackalloc JValue [1];
			// A null callback maps to IntPtr.Zero, a Java null.
			__args [0] = new JValue (callbackWithTransaction == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackWithTransaction).Handle);
			JNIEnv.CallVoidMethod (Handle, id_registerPayment_Leu_nets_pia_card_TransactionCallback_, __args);
		}
	}
}
