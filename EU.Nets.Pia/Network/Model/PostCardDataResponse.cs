/*
 * Exposes a Java response object to C# as a managed peer: each property or method call crosses JNI
 * to the matching Java getter or setter on the wrapped instance, while each static n_ method lets
 * Java call back into a C# subclass that overrides that member. Every lookup goes through the
 * shared _members table, keyed by JNI name and signature strings, so those strings must match the
 * Java class exactly. Strings travel as newly created Java strings whose local references are
 * deleted after the call. Object results come back as local references handed to the managed
 * wrapper. The nested Status type wraps the Java enum that GetStatus and SetStatus carry, and its
 * constants are read from Java static fields on every access.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Network.Model {
	// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']"
	[global::Android.Runtime.Register ("eu/nets/pia/network/model/PostCardDataResponse", DoNotGenerateAcw=true)]
	public class PostCardDataResponse : global::Java.Lang.Object {
		/// <summary>
		/// Binds this managed type to the Java class by its JNI binary name, once, when the type is
		/// initialised; every call below resolves methods and fields against it, so a typo in the
		/// name or a signature string fails only at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/network/model/PostCardDataResponse", typeof (PostCardDataResponse));

		/// <summary>
		/// Raw JNI class handle, the same value ThresholdClass returns; new hides the base member
		/// of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this type's member table, so inherited calls resolve
		/// against this Java class instead of java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// With ThresholdType, lets the base runtime tell this bound type apart from managed
		/// subclasses of it when deciding how to dispatch calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a Java object; transfer decides
		/// whether this wrapper takes over that reference. The runtime needs this shape to wrap
		/// instances that Java hands back.
		/// </summary>
		protected PostCardDataResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/constructor[@name='PostCardDataResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PostCardDataResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a subclass or the runtime has already attached a Java instance, the handle is
			// set, and creating a second Java object would orphan the first, so construction stops
			// here.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance creates or allocates the Java object for this runtime type.
			// SetHandle takes over the returned local reference before FinishCreateInstance
			// completes any deferred ()V constructor call, so the wrapper already owns its handle
			// by then.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java-to-C# dispatch of getError; built lazily by GetGetErrorHandler
		/// and kept in a static so the same delegate is reused.
		/// </summary>
		static Delegate cb_getError;
#pragma warning disable 0169
		/// <summary>
		/// Named as the handler in the Register attribute on Error; the runtime calls it when a C#
		/// subclass overrides the getter, and the null check means the delegate is wrapped only on
		/// first use.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Java calls this on a managed subclass. GetObject finds the wrapper for native__this with
		/// DoNotTransfer, since the Java caller still owns that reference. The result of the
		/// possibly overridden Error is then returned as a new local reference for Java to own.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Error);
		}
#pragma warning restore 0169

		/// <summary>
		/// Only a getter is bound, so the error can be read but not replaced through this wrapper.
		/// </summary>
		public virtual unsafe global::EU.Nets.Pia.Data.Exception.PiaError Error {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='getError' and count(parameter)=0]"
			[Register ("getError", "()Leu/nets/pia/data/exception/PiaError;", "GetGetErrorHandler")]
			get {
				// The Java call yields a local reference that GetObject takes over with
				// TransferLocalRef, so nothing needs deleting here; a null Java result gives a
				// null wrapper.
				return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Exception.PiaError> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getError.()Leu/nets/pia/data/exception/PiaError;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getRedirectCancelUrl;
#pragma warning disable 0169
		static Delegate GetGetRedirectCancelUrlHandler ()
		{
			if (cb_getRedirectCancelUrl == null)
				cb_getRedirectCancelUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRedirectCancelUrl);
			return cb_getRedirectCancelUrl;
		}

		/// <summary>
		/// Turns the managed result into a new Java string whose local reference passes to the Java
		/// caller; the HTML and OK URL callbacks below follow the same round trip.
		/// </summary>
		static IntPtr n_GetRedirectCancelUrl (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.RedirectCancelUrl);
		}
#pragma warning restore 0169

		static Delegate cb_setRedirectCancelUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRedirectCancelUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setRedirectCancelUrl_Ljava_lang_String_ == null)
				cb_setRedirectCancelUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRedirectCancelUrl_Ljava_lang_String_);
			return cb_setRedirectCancelUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// The incoming string reference belongs to the Java caller, so it is read with
		/// DoNotTransfer and not deleted here; assigning through the property runs any subclass
		/// override of the setter.
		/// </summary>
		static void n_SetRedirectCancelUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RedirectCancelUrl = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter copies the returned Java string into a managed string and, through
		/// TransferLocalRef, releases the local reference it came in.
		/// </summary>
		public virtual unsafe string RedirectCancelUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='getRedirectCancelUrl' and count(parameter)=0]"
			[Register ("getRedirectCancelUrl", "()Ljava/lang/String;", "GetGetRedirectCancelUrlHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getRedirectCancelUrl.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='setRedirectCancelUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRedirectCancelUrl", "(Ljava/lang/String;)V", "GetSetRedirectCancelUrl_Ljava_lang_String_Handler")]
			set {
				// The finally deletes this local Java string even if the Java setter throws, so
				// repeated assignments don't pile up local references.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					// One stack-allocated argument slot holds the string reference, which is why
					// the accessor is marked unsafe.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setRedirectCancelUrl.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getRedirectHtml callback, filled on first request like
		/// cb_getError.
		/// </summary>
		static Delegate cb_getRedirectHtml;
#pragma warning disable 0169
		static Delegate GetGetRedirectHtmlHandler ()
		{
			if (cb_getRedirectHtml == null)
				cb_getRedirectHtml = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRedirectHtml);
			return cb_getRedirectHtml;
		}

		static IntPtr n_GetRedirectHtml (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same marshalling as the cancel URL callback: the managed value becomes a fresh Java
			// string for the caller to own.
			return JNIEnv.NewString (__this.RedirectHtml);
		}
#pragma warning restore 0169

		static Delegate cb_setRedirectHtml_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRedirectHtml_Ljava_lang_String_Handler ()
		{
			if (cb_setRedirectHtml_Ljava_lang_String_ == null)
				cb_setRedirectHtml_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRedirectHtml_Ljava_lang_String_);
			return cb_setRedirectHtml_Ljava_lang_String_;
		}

		/// <summary>
		/// Reached from Java's setRedirectHtml on a managed subclass; the argument is read without
		/// taking ownership, then assigned through the virtual property.
		/// </summary>
		static void n_SetRedirectHtml_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RedirectHtml = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Marshalled like RedirectCancelUrl: each get and each set copies the whole string across
		/// JNI, so large values cost a full copy every time.
		/// </summary>
		public virtual unsafe string RedirectHtml {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='getRedirectHtml' and count(parameter)=0]"
			[Register ("getRedirectHtml", "()Ljava/lang/String;", "GetGetRedirectHtmlHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getRedirectHtml.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='setRedirectHtml' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRedirectHtml", "(Ljava/lang/String;)V", "GetSetRedirectHtml_Ljava_lang_String_Handler")]
			set {
				// Each assignment builds a new Java string; the finally frees its local reference
				// whether or not setRedirectHtml throws.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setRedirectHtml.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate cb_getRedirectOkUrl;
#pragma warning disable 0169
		static Delegate GetGetRedirectOkUrlHandler ()
		{
			// Same lazy, once-only wrapping as the other handler getters, here for
			// getRedirectOkUrl.
			if (cb_getRedirectOkUrl == null)
				cb_getRedirectOkUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRedirectOkUrl);
			return cb_getRedirectOkUrl;
		}

		static IntPtr n_GetRedirectOkUrl (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.RedirectOkUrl);
		}
#pragma warning restore 0169

		static Delegate cb_setRedirectOkUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRedirectOkUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setRedirectOkUrl_Ljava_lang_String_ == null)
				cb_setRedirectOkUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRedirectOkUrl_Ljava_lang_String_);
			return cb_setRedirectOkUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-C# path for setRedirectOkUrl; the caller keeps ownership of native_p0.
		/// </summary>
		static void n_SetRedirectOkUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RedirectOkUrl = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Third string property, bound to getRedirectOkUrl and setRedirectOkUrl with the same
		/// ownership rules as the other two.
		/// </summary>
		public virtual unsafe string RedirectOkUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='getRedirectOkUrl' and count(parameter)=0]"
			[Register ("getRedirectOkUrl", "()Ljava/lang/String;", "GetGetRedirectOkUrlHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getRedirectOkUrl.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='setRedirectOkUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRedirectOkUrl", "(Ljava/lang/String;)V", "GetSetRedirectOkUrl_Ljava_lang_String_Handler")]
			set {
				// Local reference for the new value, released in the finally below after the Java
				// call returns or throws.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setRedirectOkUrl.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getStatus on a managed subclass.
		/// </summary>
		static Delegate cb_getStatus;
#pragma warning disable 0169
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatus);
			return cb_getStatus;
		}

		/// <summary>
		/// Dispatches to the possibly overridden GetStatus method and hands Java a new local
		/// reference to the returned enum constant.
		/// </summary>
		static IntPtr n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetStatus ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='getStatus' and count(parameter)=0]"
		[Register ("getStatus", "()Leu/nets/pia/network/model/PostCardDataResponse$Status;", "GetGetStatusHandler")]
		public virtual unsafe global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status GetStatus ()
		{
			// The Java call's local reference is taken over by GetObject; the result is the Status
			// wrapper for the constant the object holds, or null when the Java side returns null.
			return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getStatus.()Leu/nets/pia/network/model/PostCardDataResponse$Status;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for setStatus callbacks; its long name follows the Java parameter
		/// signature so it cannot clash with other overloads.
		/// </summary>
		static Delegate cb_setStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_;
#pragma warning disable 0169
		static Delegate GetSetStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_Handler ()
		{
			if (cb_setStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_ == null)
				cb_setStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_);
			return cb_setStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_;
		}

		static void n_SetStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Status argument is owned by the Java caller, so it is wrapped with DoNotTransfer
			// and not released here.
			var p0 = global::Java.Lang.Object.GetObject<EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetStatus (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse']/method[@name='setStatus' and count(parameter)=1 and parameter[1][@type='eu.nets.pia.network.model.PostCardDataResponse.Status']]"
		[Register ("setStatus", "(Leu/nets/pia/network/model/PostCardDataResponse$Status;)V", "GetSetStatus_Leu_nets_pia_network_model_PostCardDataResponse_Status_Handler")]
		public virtual unsafe void SetStatus (global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status p0)
		{
			try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Status is passed as a null Java reference; otherwise the wrapper's existing
			// handle is used directly, so no new reference is created or freed.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setStatus.(Leu/nets/pia/network/model/PostCardDataResponse$Status;)V", this, __args);
			} finally {
				// Keeps p0's wrapper reachable until the Java call has returned, so the collector
				// cannot release its handle while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']"
		[global::Android.Runtime.Register ("eu/nets/pia/network/model/PostCardDataResponse$Status", DoNotGenerateAcw=true)]
		public sealed class Status : global::Java.Lang.Enum {
			/// <summary>
			/// Separate member table for the nested enum's Java class, named in the $ binary form
			/// Java uses for nested classes; inside Status it shadows the outer _members.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/network/model/PostCardDataResponse$Status", typeof (Status));

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/field[@name='ERROR']"
			[Register ("ERROR")]
			public static global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status Error {
				// Each access reads the static field ERROR from the Java class over JNI rather
				// than caching a managed value; the same holds for the three constants below.
				get {
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (_members.StaticFields.GetObjectValue ("ERROR.Leu/nets/pia/network/model/PostCardDataResponse$Status;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/field[@name='PAYPAL']"
			[Register ("PAYPAL")]
			public static global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status Paypal {
				// Fetches its constant from the Java static field in the same way as Error.
				get {
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (_members.StaticFields.GetObjectValue ("PAYPAL.Leu/nets/pia/network/model/PostCardDataResponse$Status;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/field[@name='SUCCESS']"
			[Register ("SUCCESS")]
			public static global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status Success {
				get {
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (_members.StaticFields.GetObjectValue ("SUCCESS.Leu/nets/pia/network/model/PostCardDataResponse$Status;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/field[@name='THREEDSECURE']"
			[Register ("THREEDSECURE")]
			public static global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status Threedsecure {
				get {
					// Field name and signature must match the Java enum exactly, or the lookup
					// fails at run time.
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (_members.StaticFields.GetObjectValue ("THREEDSECURE.Leu/nets/pia/network/model/PostCardDataResponse$Status;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Raw handle of the enum's Java class, hiding the outer class_ref inside Status.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only this assembly can wrap a raw reference as Status; the runtime uses
			/// this shape when turning enum references from Java into wrappers.
			/// </summary>
			internal Status (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/constructor[@name='PostCardDataResponse.Status' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Ljava/lang/String;I)V", "")]
			public unsafe Status (string p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// As in the outer constructor, a handle already present means a Java object exists
				// and must not be created twice.
				if (Handle != IntPtr.Zero)
					return;

				// The string goes in as the first constructor argument and p1 as the second int,
				// matching the (Ljava/lang/String;I)V signature; the string's local reference is
				// freed in finally whether construction succeeds or fails.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (p1);
					var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Leu/nets/pia/network/model/PostCardDataResponse$Status;", "")]
			public static unsafe global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status ValueOf (string p0)
			{
				// The name goes to Java's static valueOf, which throws IllegalArgumentException
				// when no constant has that name; the finally still deletes the name string.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Static call, so no instance is involved; the returned local reference is
					// taken over by GetObject on the next line.
					var __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Leu/nets/pia/network/model/PostCardDataResponse$Status;", __args);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.network.model']/class[@name='PostCardDataResponse.Status']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Leu/nets/pia/network/model/PostCardDataResponse$Status;", "")]
			public static unsafe global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status[] Values ()
			{
				// Java's values() returns an array of all constants; GetArray turns it into Status
				// wrappers and takes over the array's local reference, and the cast is needed
				// because GetArray returns an untyped Array.
				return (global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Leu/nets/pia/network/model/PostCardDataResponse$Status;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::EU.Nets.Pia.Network.Model.PostCardDataResponse.Status));
			}

		}
	}
}
