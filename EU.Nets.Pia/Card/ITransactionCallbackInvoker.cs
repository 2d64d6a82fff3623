/*
 * Lets managed code deliver payment outcomes to a Java object implementing
 * eu.nets.pia.card.TransactionCallback, and lets Java reach managed implementations of it. The
 * constructor validates the handle and keeps a global reference to the object's class, used to
 * resolve failureWithError and successWithTransactionIDAndRedirectURL. Each method's id is looked
 * up lazily and cached separately. Each static n_ method turns JNI handles, including a Java
 * string, into managed values before forwarding. Dispose releases the class reference.
 */
using System;
using Android.Runtime;

namespace EU.Nets.Pia.Card {
	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.card']/interface[@name='TransactionCallback']"
	[global::Android.Runtime.Register ("eu/nets/pia/card/TransactionCallback", DoNotGenerateAcw=true)]
	internal class ITransactionCallbackInvoker : global::Java.Lang.Object, global::EU.Nets.Pia.Card.ITransactionCallback {
		/// <summary>
		/// Peer data for the interface; java_class_ref exposes the interface class that Validate
		/// checks against.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/card/TransactionCallback", typeof (ITransactionCallbackInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime class, shared by both method lookups.
		/// It is zero once Dispose has run.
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

		public static new ITransactionCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ITransactionCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checked inside the base constructor argument, so an object of the wrong type throws
			// InvalidCastException before the base object stores the handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "eu.nets.pia.card.TransactionCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Cleared so a repeated Dispose does not delete the global reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	public ITransactionCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// The class reference from GetObjectClass is local to the current JNI frame. It is
			// made global for later lookups, and the local one is freed.
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_failureWithError_Landroid_os_Parcelable_;
#pragma warning disable 0169
		static Delegate GetFailureWithError_Landroid_os_Parcelable_Handler ()
		{
			// Each callback delegate is created on first request and cached in its own static
			// field.
			if (cb_failureWithError_Landroid_os_Parcelable_ == null)
				cb_failureWithError_Landroid_os_Parcelable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FailureWithError_Landroid_os_Parcelable_);
			return cb_failureWithError_Landroid_os_Parcelable_;
		}

		static void n_FailureWithError_Landroid_os_Parcelable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
		{
			global::EU.Nets.Pia.Card.ITransactionCallback __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ITransactionCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The error arrives as a Parcelable handle and is mapped to a managed IParcelable peer
			// without taking ownership.
			global::Android.OS.IParcelable error = global::Java.Lang.Object.GetObject<global::Android.OS.IParcelable> (native_error, JniHandleOwnership.DoNotTransfer)!;
			__this.FailureWithError (error);
		}
#pragma warning restore 0169

		IntPtr id_failureWithError_Landroid_os_Parcelable_;
		public unsafe void FailureWithError (global::Android.OS.IParcelable? error)
		{
			// The descriptor takes a single android.os.Parcelable argument and returns void.
			if (id_failureWithError_Landroid_os_Parcelable_ == IntPtr.Zero)
				id_failureWithError_Landroid_os_Parcelable_ = JNIEnv.GetMethodID (class_ref, "failureWithError", "(Landroid/os/Parcelable;)V");
			JValue* __args = stackalloc JValue [1];
			// A null error is sent as a Java null reference.
			__args [0] = new JValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
			JNIEnv.CallVoidMethod (Handle, id_failureWithError_Landroid_os_Parcelable_, __args);
		}

		static Delegate? cb_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_;
#pragma warning disable 0169
		static Delegate GetSuccessWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_Handler ()
		{
			// Uses a different delegate type from the failure path because this Java method passes
			// two object arguments.
			if (cb_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_ == null)
				cb_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SuccessWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_);
			return cb_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_;
		}

		static void n_SuccessWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_transactionID, IntPtr native_redirectURL)
		{
			global::EU.Nets.Pia.Card.ITransactionCallback __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.ITransactionCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string is copied into a managed string. DoNotTransfer leaves the incoming
			// reference for the caller to manage.
			string transactionID = JNIEnv.GetString (native_transactionID, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Net.Uri redirectURL = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_redirectURL, JniHandleOwnership.DoNotTransfer)!;
			__this.SuccessWithTransactionIDAndRedirectURL (transactionID, redirectURL);
		}
#pragma warning restore 0169

		IntPtr id_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_;
		public unsafe void SuccessWithTransactionIDAndRedirectURL (string? transactionID, global::Android.Net.Uri? redirectURL)
		{
			// Cached separately from the failure method id, since each Java method has its own id.
			// The signature is (String, Uri) returning void.
			if (id_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_ == IntPtr.Zero)
				id_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "successWithTransactionIDAndRedirectURL", "(Ljava/lang/String;Landroid/net/Uri;)V");
			// Creates a JNI local reference to a new Java string holding the managed text. It is
			// deleted after the call.
			IntPtr native_transactionID = JNIEnv.NewString (transactionID);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_transactionID);
			// The Uri is passed by its existing handle; a null Uri becomes a Java null.
			__args [1] = new JValue (redirectURL == null ? IntPtr.Zero : ((global::Java.Lang.Object) redirectURL).Handle);
			JNIEnv.CallVoidMethod (Handle, id_successWithTransactionIDAndRedirectURL_Ljava_lang_String_Landroid_net_Uri_, __args);
			// Freeing the local string reference right after the call keeps repeated calls from
			// filling the JNI local reference table.
			JNIEnv.DeleteLocalRef (native_transactionID);
		}
	}
}
