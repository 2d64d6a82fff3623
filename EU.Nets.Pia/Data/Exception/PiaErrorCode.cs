/*
 * Exposes the Java enum eu.nets.pia.data.exception.PiaErrorCode to managed code through JNI. Each
 * member is a thin forwarder that crosses into the Java VM on every call instead of holding
 * managed state. The static _members table is the one piece of shared state: it resolves the Java
 * class once and then serves every constructor, method, instance field and static field lookup by
 * name-and-signature strings. Static properties read the enum constants from Java static fields,
 * ValueOf and Values call the matching static Java methods, and the instance properties read the
 * codes stored on the Java object. Each local JNI reference created along the way is either handed
 * to a wrapper with TransferLocalRef or deleted in a finally block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Data.Exception {
	[global::Android.Runtime.Register ("eu/nets/pia/data/exception/PiaErrorCode", DoNotGenerateAcw=true)]
	public sealed class PiaErrorCode : global::Java.Lang.Enum {
		/// <summary>
		/// Keyed by the JNI class name and tied to this managed type. Every id string below is
		/// resolved through it, so the class string must match the Java class exactly or every
		/// member fails at runtime.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/data/exception/PiaErrorCode", typeof (PiaErrorCode));

		/// <summary>
		/// Returns the raw JNI class handle held by _members, the same value ThresholdClass
		/// returns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from debugger and editor listings; it exists for the base class's member lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the shared static table, so every instance uses the same class and member
			// lookups.
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base class which Java class and which managed
		/// type this binding corresponds to.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists, such as a constant
		/// returned by GetObject. The transfer value says whether the wrapper takes over the given
		/// JNI reference.
		/// </summary>
		internal PiaErrorCode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java instance through the (String, int, String) constructor, passing p0,
		/// p1 and p2 in that order.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;ILjava/lang/String;)V", "")]
		public unsafe PiaErrorCode (string? p0, int p1, string? p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means a Java object is already bound to this instance, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// Each string becomes a Java local reference that is freed in the finally block below.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p2 = JNIEnv.NewString (p2);
			// JNI signature of the Java constructor: String, int, String, returning void. It must
			// match the Java declaration or the constructor lookup fails.
			const string __id = "(Ljava/lang/String;ILjava/lang/String;)V";

			try {
				// Three argument slots on the stack, filled in the same order as the signature, so
				// no heap allocation is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Allocates the Java object for the type returned by GetType; the handle it
				// returns is a local reference.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The handle must be bound before FinishCreateInstance, because that call runs the
				// Java constructor against this instance's handle. TransferLocalRef lets the
				// wrapper replace the local reference with one it owns.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Runs even if creation throws, so the two temporary string references never
				// outlive the constructor.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Calls Java getResponseCode each time it is read; nothing is cached on the managed side.
		/// </summary>
		public unsafe string? ResponseCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/method[@name='getResponseCode' and count(parameter)=0]"
			[Register ("getResponseCode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getResponseCode.()Ljava/lang/String;";
				// InvokeAbstractObjectMethod dispatches virtually, so whichever getResponseCode
				// the Java object's class provides is the one that runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Converts the returned Java string to a managed string and releases the local
				// reference; a Java null yields null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Follows the same path as ResponseCode but calls getStatusCode. The two values come from
		/// separate JNI calls, so reading both costs two crossings.
		/// </summary>
		public unsafe string? StatusCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/method[@name='getStatusCode' and count(parameter)=0]"
			[Register ("getStatusCode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getStatusCode.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Leu/nets/pia/data/exception/PiaErrorCode;", "")]
		public static unsafe PiaErrorCode? ValueOf (string? p0)
		{
			// The name is converted before the try, so the finally block only deletes a reference
			// that was actually created.
			var native_p0 = JNIEnv.NewString (p0);
			const string __id = "valueOf.(Ljava/lang/String;)Leu/nets/pia/data/exception/PiaErrorCode;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java enum valueOf matches the constant name exactly. For example,
				// ValueOf("GENERIC_ERROR") yields the same constant as GenericError, while a name
				// with no matching constant raises a Java IllegalArgumentException that surfaces
				// as a managed exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject wraps the returned reference and takes ownership of it, so it is not
				// deleted in the finally block.
				return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Exception.PiaErrorCode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only the argument string; the result reference was already handed over
				// to the wrapper.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Leu/nets/pia/data/exception/PiaErrorCode;", "")]
		public static unsafe PiaErrorCode?[]? Values ()
		{
			const string __id = "values.()[Leu/nets/pia/data/exception/PiaErrorCode;";
			// Java enum values() returns a fresh array on each call, so changing the returned
			// array affects neither later calls nor the enum itself.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray copies the Java array into a managed array of wrappers, one per constant in
			// declaration order, and frees the Java array's local reference.
			return (global::EU.Nets.Pia.Data.Exception.PiaErrorCode?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::EU.Nets.Pia.Data.Exception.PiaErrorCode));
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='DENIED_BY_3DS']"
		[Register ("DENIED_BY_3DS")]
		public static PiaErrorCode DeniedBy3ds {
			get {
				// The id is the Java field name, a dot, then the field's JNI type descriptor. Both
				// halves must match the Java declaration or the static field lookup fails at
				// runtime.
				const string __id = "DENIED_BY_3DS.Leu/nets/pia/data/exception/PiaErrorCode;";
				// Each read fetches the static field through JNI and wraps it. The trailing ! only
				// silences the nullable warning and performs no runtime check.
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='mResponseCode']"
		[Register ("mResponseCode")]
		public string? MResponseCode {
			// Reads the Java field mResponseCode directly rather than through getResponseCode, so
			// any logic in that Java getter is bypassed.
			get {
				const string __id = "mResponseCode.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// As in ResponseCode, the local reference is released during conversion, and a
				// null field gives null.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mResponseCode.Ljava/lang/String;";
				// Creates a temporary Java string; a null value stores a null reference in the
				// field.
				var native_value = JNIEnv.NewString (value);
				try {
					// Wraps the raw handle in the form SetValue accepts; this wrapper does not
					// take ownership of the reference.
					var __v = new JniObjectReference (native_value);
					// Once set, the field holds its own reference to the string, which is why the
					// local one can be deleted right afterwards.
					_members.InstanceFields.SetValue (__id, this, __v);
				}
				finally {
					// Runs even if SetValue throws, so the temporary string reference is always
					// released.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='GENERIC_ERROR']"
		[Register ("GENERIC_ERROR")]
		public static PiaErrorCode GenericError {
			get {
				const string __id = "GENERIC_ERROR.Leu/nets/pia/data/exception/PiaErrorCode;";
				// GetObject may return a wrapper already registered for the same Java object
				// instead of building a new one.
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='INTERNAL_FAILURE']"
		[Register ("INTERNAL_FAILURE")]
		public static PiaErrorCode InternalFailure {
			get {
				// Like every constant getter here, this performs a JNI static field read on each
				// access. Store the result in a local when it is needed repeatedly.
				const string __id = "INTERNAL_FAILURE.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='INVALID_CARD_NUMBER']"
		[Register ("INVALID_CARD_NUMBER")]
		public static PiaErrorCode InvalidCardNumber {
			get {
				// Only the __id string has to match Java; the property name InvalidCardNumber
				// plays no part in the lookup.
				const string __id = "INVALID_CARD_NUMBER.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='KID_INVALID']"
		[Register ("KID_INVALID")]
		public static PiaErrorCode KidInvalid {
			get {
				const string __id = "KID_INVALID.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='MERCHANT_TIMEOUT']"
		[Register ("MERCHANT_TIMEOUT")]
		public static PiaErrorCode MerchantTimeout {
			get {
				const string __id = "MERCHANT_TIMEOUT.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='NO_TRANSACTION']"
		[Register ("NO_TRANSACTION")]
		public static PiaErrorCode NoTransaction {
			get {
				// The returned wrapper owns its reference because of TransferLocalRef, so no
				// DeleteLocalRef is needed after the read.
				const string __id = "NO_TRANSACTION.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='ORIGINAL_TRANSACTION_REJECTED']"
		[Register ("ORIGINAL_TRANSACTION_REJECTED")]
		public static PiaErrorCode OriginalTransactionRejected {
			get {
				const string __id = "ORIGINAL_TRANSACTION_REJECTED.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='REDIRECT_URL_NULL']"
		[Register ("REDIRECT_URL_NULL")]
		public static PiaErrorCode RedirectUrlNull {
			get {
				const string __id = "REDIRECT_URL_NULL.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='REQUEST_FAILED']"
		[Register ("REQUEST_FAILED")]
		public static PiaErrorCode RequestFailed {
			get {
				const string __id = "REQUEST_FAILED.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='SWISH_ERROR']"
		[Register ("SWISH_ERROR")]
		public static PiaErrorCode SwishError {
			get {
				const string __id = "SWISH_ERROR.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='TERMINAL_VALIDATION_ERROR']"
		[Register ("TERMINAL_VALIDATION_ERROR")]
		public static PiaErrorCode TerminalValidationError {
			get {
				const string __id = "TERMINAL_VALIDATION_ERROR.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='THREE_D_SECURE_PAGE_NOT_FOUND']"
		[Register ("THREE_D_SECURE_PAGE_NOT_FOUND")]
		public static PiaErrorCode ThreeDSecurePageNotFound {
			get {
				// The Java constant spells THREE_D_SECURE while the property uses ThreeDSecure.
				// Renaming the property is harmless, but editing the id string breaks the lookup.
				const string __id = "THREE_D_SECURE_PAGE_NOT_FOUND.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='TRANSACTION_ALREADY_PROCESSED']"
		[Register ("TRANSACTION_ALREADY_PROCESSED")]
		public static PiaErrorCode TransactionAlreadyProcessed {
			get {
				const string __id = "TRANSACTION_ALREADY_PROCESSED.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='TRANSACTION_ALREADY_REVERSED']"
		[Register ("TRANSACTION_ALREADY_REVERSED")]
		public static PiaErrorCode TransactionAlreadyReversed {
			get {
				const string __id = "TRANSACTION_ALREADY_REVERSED.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='TRANSACTION_INFO_NULL']"
		[Register ("TRANSACTION_INFO_NULL")]
		public static PiaErrorCode TransactionInfoNull {
			get {
				const string __id = "TRANSACTION_INFO_NULL.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='TRANSACTION_NOT_FOUND']"
		[Register ("TRANSACTION_NOT_FOUND")]
		public static PiaErrorCode TransactionNotFound {
			get {
				const string __id = "TRANSACTION_NOT_FOUND.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='UNIDENTIFIED_WEBVIEW_REDIRECT_URL']"
		[Register ("UNIDENTIFIED_WEBVIEW_REDIRECT_URL")]
		public static PiaErrorCode UnidentifiedWebviewRedirectUrl {
			get {
				// The property writes Webview while the Java name writes WEBVIEW. Casing matters
				// only inside __id, where JNI compares names exactly.
				const string __id = "UNIDENTIFIED_WEBVIEW_REDIRECT_URL.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='UNKNOWN_ERROR']"
		[Register ("UNKNOWN_ERROR")]
		public static PiaErrorCode UnknownError {
			get {
				const string __id = "UNKNOWN_ERROR.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='UNKNOWN_TERMINAL_ERROR']"
		[Register ("UNKNOWN_TERMINAL_ERROR")]
		public static PiaErrorCode UnknownTerminalError {
			get {
				const string __id = "UNKNOWN_TERMINAL_ERROR.Leu/nets/pia/data/exception/PiaErrorCode;";
				// The id names the declaring enum type in its descriptor, so the field must stay
				// of type PiaErrorCode on the Java side for this lookup to resolve.
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='VIPPS_ERROR']"
		[Register ("VIPPS_ERROR")]
		public static PiaErrorCode VippsError {
			get {
				const string __id = "VIPPS_ERROR.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='WALLET_APP_NOT_FOUND']"
		[Register ("WALLET_APP_NOT_FOUND")]
		public static PiaErrorCode WalletAppNotFound {
			get {
				const string __id = "WALLET_APP_NOT_FOUND.Leu/nets/pia/data/exception/PiaErrorCode;";
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.exception']/class[@name='PiaErrorCode']/field[@name='WALLET_PAYMENT_INTERRUPTED']"
		[Register ("WALLET_PAYMENT_INTERRUPTED")]
		public static PiaErrorCode WalletPaymentInterrupted {
			get {
				const string __id = "WALLET_PAYMENT_INTERRUPTED.Leu/nets/pia/data/exception/PiaErrorCode;";
				// Last constant binding; a constant that exists only in Java has no property here,
				// though Values and ValueOf can still reach it.
				return Java.Lang.Object.GetObject<EU.Nets.Pia.Data.Exception.PiaErrorCode> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
	}
}
