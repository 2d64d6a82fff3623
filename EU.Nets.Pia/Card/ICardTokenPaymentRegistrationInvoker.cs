/*
 * Lets managed code call a Java object that implements
 * eu.nets.pia.card.CardTokenPaymentRegistration over JNI. The constructor checks the handle's type
 * and keeps a global reference to the object's runtime class. RegisterPayment looks up its Java
 * method on that class once per instance, then calls it. The static n_ method runs the other way,
 * turning JNI handles from Java into managed peers and forwarding to RegisterPayment.
 */
using System;
using Android.Runtime;

namespace EU.Nets.Pia.Card {
	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.card']/interface[@name='CardTokenPaymentRegistration']"
	[global::Android.Runtime.Register ("eu/nets/pia/card/CardTokenPaymentRegistration", DoNotGenerateAcw=true)]
	internal class ICardTokenPaymentRegistrationInvoker : global::Java.Lang.Object, global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration {
		/// <summary>
		/// Shared by all instances; java_class_ref reads the interface class from it for the
		/// Validate check.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/card/CardTokenPaymentRegistration", typeof (ICardTokenPaymentRegistrationInvoker));

		/// <summary>
		/// Global reference to the wrapped object's concrete class, not the interface; method ids
		/// are resolved against it, and it is zero after Dispose.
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

		public static new ICardTokenPaymentRegistration? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ICardTokenPaymentRegistration> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs as the base constructor argument, so a handle of the wrong Java type throws
			// InvalidCastException before the base object takes it over.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "eu.nets.pia.card.CardTokenPaymentRegistration"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroed so that a second Dispose does not delete the same global reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	public ICardTokenPaymentRegistrationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// The local reference from GetObjectClass lasts only for the current JNI frame, so it
			// is promoted to a global one and the local one is freed at once.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterPayment_Leu_nets_pia_card_TransactionCallback_Handler ()
		{
			// Created on first request and cached, so every later call returns the same delegate.
			if (cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ == null)
				cb_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_);
			return cb_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		}

		static void n_RegisterPayment_Leu_nets_pia_card_TransactionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackWithTransaction)
		{
			// DoNotTransfer leaves both incoming references owned by the Java caller.
			global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::EU.Nets.Pia.Card.ITransactionCallback callbackWithTransaction = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ITransactionCallback> (native_callbackWithTransaction, JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterPayment (callbackWithTransaction);
		}
#pragma warning restore 0169

		IntPtr id_registerPayment_Leu_nets_pia_card_TransactionCallback_;
		public unsafe void RegisterPayment (global::EU.Nets.Pia.Card.ITransactionCallback? callbackWithTransaction)
		{
			// Zero means not yet looked up. The descriptor takes one TransactionCallback argument
			// and returns void.
			if (id_registerPayment_Leu_nets_pia_card_TransactionCallback_ == IntPtr.Zero)
				id_registerPayment_Leu_nets_pia_card_TransactionCallback_ = JNIEnv.GetMethodID (class_ref, "registerPayment", "(Leu/nets/pia/card/TransactionCallback;)V");
			JValue* __args = stackalloc JValue [1];
			// A null callback reaches Java as a null reference.
			__args [0] = new JValue (callbackWithTransaction == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackWithTransaction).Handle);
			JNIEnv.CallVoidMethod (Handle, id_registerPayment_Leu_nets_pia_card_TransactionCallback_, __args);
		}
	}
}
