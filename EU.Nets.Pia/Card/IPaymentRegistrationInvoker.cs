/*
 * Lets managed code invoke eu.nets.pia.card.PaymentRegistration on a Java object via JNI.
 * Construction rejects handles of another type and keeps a global reference to the object's class
 * for method lookups. RegisterPayment fetches the method id on first use, then calls the Java
 * method with the callback's handle. In the opposite direction, the static n_ method converts
 * handles passed from Java into managed objects and forwards them to RegisterPayment.
 */
using System;
using Android.Runtime;

namespace EU.Nets.Pia.Card {
	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.card']/interface[@name='PaymentRegistration']"
	[global::Android.Runtime.Register ("eu/nets/pia/card/PaymentRegistration", DoNotGenerateAcw=true)]
	internal class IPaymentRegistrationInvoker : global::Java.Lang.Object, global::EU.Nets.Pia.Card.IPaymentRegistration {
		/// <summary>
		/// Static peer data for the interface; java_class_ref exposes its class handle for
		/// Validate.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/card/PaymentRegistration", typeof (IPaymentRegistrationInvoker));

		/// <summary>
		/// Global reference to the object's actual class, so registerPayment resolves on the
		/// implementing type. It is released in Dispose.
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

		public static new IPaymentRegistration? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IPaymentRegistration> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Evaluated inside the base constructor call, so a foreign object fails with
			// InvalidCastException before any reference is kept.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "eu.nets.pia.card.PaymentRegistration"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Resetting to zero makes a repeated Dispose harmless for this field.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	public IPaymentRegistrationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// A local reference from GetObjectClass dies with the current frame. A global copy is
			// made, and the local one is released right away.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterPayment_Leu_nets_pia_card_TransactionCallback_Handler ()
		{
			// Lazily creates the delegate once, then hands out the cached one.
			if (cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ == null)
				cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_);
			return cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		}

		static void n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackWithTransaction)
		{
			global::EU.Nets.Pia.Card.IPaymentRegistration __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.IPaymentRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves ownership of these references with the caller.
			global::EU.Nets.Pia.Card.ITransactionCallback callbackWithTransaction = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ITransactionCallback> (native_callbackWithTransaction, JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterPayment (callbackWithTransaction);
		}
#pragma warning restore 0169

		IntPtr id_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		public unsafe void RegisterPayment (global::EU.Nets.Pia.Card.ITransactionCallback? callbackWithTransaction)
		{
			// Resolved only while the cached id is still zero. The signature is one
			// TransactionCallback argument with a void return.
			if (id_registerPayment_Leu_nets_pia_card_TransactionCallback_ == IntPtr.Zero)
				id_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNIEnv.GetMethodID (class_ref, "registerPayment", "(Leu/nets/pia/card/TransactionCallback;)V");
			JValue* __args = stackalloc JValue [1];
			// A null argument is sent as a null Java reference.
			__args [0] = new JValue (callbackWithTransaction == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackWithTransaction).Handle);
			JNIEnv.CallVoidMethod (Handle, id_registerPayment_Leu_nets_pia_card_TransactionCallback_, __args);
		}
	}
}
