/*
 * Wraps the Java class PiaResult, which holds a success flag and an optional PiaError and
 * implements Android's Parcelable and Java's Serializable. Managed code creates instances through
 * three public constructors and reads or writes state through the Error and Success properties,
 * each forwarding to the matching Java method by name and JNI signature. For the other direction
 * there are static connector pairs, a Get...Handler and an n_... method. They let Java call into
 * managed overrides when a managed subclass overrides a virtual member: Java invokes n_..., which
 * finds the managed peer and calls its virtual member. Creator exposes the Java CREATOR field that
 * Android uses to rebuild instances from a Parcel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Data.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']"
	[global::Android.Runtime.Register("eu/nets/pia/data/model/PiaResult", DoNotGenerateAcw=true)]
	public class PiaResult : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Java.IO.ISerializable {
	/// <summary>
	/// One cache serves both the instance calls and the static CREATOR field.
	/// </summary>
	private static JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/data/model/PiaResult", typeof (PiaResult));

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/field[@name='CREATOR']"
			[Register ("CREATOR")]
			public static global::Android.OS.IParcelableCreator Creator {
				get {
					// The descriptor names the field and its type. The $ in the type marks Creator
					// as a nested interface of android.os.Parcelable.
					const string __id = "CREATOR.Landroid/os/Parcelable$Creator;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// Wraps the returned creator as the managed IParcelableCreator interface and
					// takes ownership of the local reference.
					return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

	/// <summary>
	/// Raw JNI handle of the Java class, read from the cached peer type.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
	/// <summary>
	/// Gives base-class machinery this class's member cache instead of java.lang.Object's.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}
	/// <summary>
	/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper is
	/// bound to. The runtime compares them with the instance's actual type when dispatching.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}
	/// <summary>
	/// Used by the runtime to wrap a Java PiaResult that already exists. It is protected so managed
	/// subclasses can chain to it.
	/// </summary>
	protected PiaResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Holds the getError callback delegate, built the first time it is requested.
			/// </summary>
			static Delegate cb_getError;
#pragma warning disable 0169
			/// <summary>
			/// Returns the delegate that the runtime registers as the native getError when a
			/// managed subclass overrides Error. JNINativeWrapper.CreateDelegate wraps n_GetError
			/// so a managed exception is handed back to Java instead of crossing the native
			/// boundary.
			/// </summary>
			static Delegate GetGetErrorHandler ()
			{
				if (cb_getError == null)
					cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
				return cb_getError;
			}

			static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
			{
				// Java keeps ownership of the incoming this reference, hence DoNotTransfer. The
				// lookup finds the managed object behind that reference.
				global::EU.Nets.Pia.Data.Model.PiaResult __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the virtual Error, so an override runs, and returns a new local reference
				// for Java to own.
				return JNIEnv.ToLocalJniHandle (__this.Error);
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazily built delegate for the setError callback, following the same pattern as
			/// getError.
			/// </summary>
			static Delegate cb_setError_Leu_nets_pia_data_exception_PiaError_;
#pragma warning disable 0169
			static Delegate GetSetError_Leu_nets_pia_data_exception_PiaError_Handler ()
			{
				if (cb_setError_Leu_nets_pia_data_exception_PiaError_ == null)
					cb_setError_Leu_nets_pia_data_exception_PiaError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetError_Leu_nets_pia_data_exception_PiaError_);
				return cb_setError_Leu_nets_pia_data_exception_PiaError_;
			}

			static void n_SetError_Leu_nets_pia_data_exception_PiaError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::EU.Nets.Pia.Data.Model.PiaResult __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The incoming PiaError reference also stays owned by Java, so GetObject wraps it
				// without taking it over.
				global::EU.Nets.Pia.Data.Exception.PiaError p0 = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Exception.PiaError> (native_p0, JniHandleOwnership.DoNotTransfer);
				// Assigns through the virtual property so a managed override receives the value.
				__this.Error = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazily built delegate for the isSuccess callback.
			/// </summary>
			static Delegate cb_isSuccess;
#pragma warning disable 0169
			static Delegate GetIsSuccessHandler ()
			{
				if (cb_isSuccess == null)
					cb_isSuccess = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSuccess);
				return cb_isSuccess;
			}

			static bool n_IsSuccess (IntPtr jnienv, IntPtr native__this)
			{
				global::EU.Nets.Pia.Data.Model.PiaResult __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A bool crosses JNI by value, so the result needs no handle conversion.
				return __this.Success;
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazily built delegate for the setSuccess callback. The _Z suffix matches the JNI
			/// boolean parameter.
			/// </summary>
			static Delegate cb_setSuccess_Z;
#pragma warning disable 0169
			static Delegate GetSetSuccess_ZHandler ()
			{
				if (cb_setSuccess_Z == null)
					cb_setSuccess_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSuccess_Z);
				return cb_setSuccess_Z;
			}

			static void n_SetSuccess_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::EU.Nets.Pia.Data.Model.PiaResult __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Forwards the Java argument to the virtual Success setter.
				__this.Success = p0;
			}
#pragma warning restore 0169

			// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/constructor[@name='PiaResult' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
			[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
			public unsafe PiaResult (global::Android.OS.Parcel p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a Java object is already bound, so the constructor does
				// not create another.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null Parcel goes to Java as a null reference. The cast reaches the Handle
					// of the managed Parcel wrapper.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// StartCreateInstance obtains the Java object, SetHandle binds it before
					// FinishCreateInstance runs the construction, so callbacks during construction
					// find this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Parcel;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Parcel;)V", this, __args);
				} finally {
					// Keeps the Parcel wrapper reachable until the JNI call returns, so its handle
					// is not released mid-call.
					global::System.GC.KeepAlive (p0);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/constructor[@name='PiaResult' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register (".ctor", "(Z)V", "")]
			public unsafe PiaResult (bool p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// The only argument is a bool copied into the buffer, so there is no reference to
				// release and no try/finally.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Z)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/constructor[@name='PiaResult' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='eu.nets.pia.data.exception.PiaError']]"
			[Register (".ctor", "(ZLeu/nets/pia/data/exception/PiaError;)V", "")]
			public unsafe PiaResult (bool p0, global::EU.Nets.Pia.Data.Exception.PiaError p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (p0);
					// A null error goes to Java as a null reference, so PiaResult(true, null)
					// passes Java no PiaError.
					__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(ZLeu/nets/pia/data/exception/PiaError;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ZLeu/nets/pia/data/exception/PiaError;)V", this, __args);
				} finally {
					// Keeps the PiaError wrapper alive until construction has finished.
					global::System.GC.KeepAlive (p1);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/method[@name='getError' and count(parameter)=0]"
			public virtual unsafe global::EU.Nets.Pia.Data.Exception.PiaError Error {
				// The third Register argument names the connector method that supplies this
				// getter's Java-to-managed callback.
				[Register ("getError", "()Leu/nets/pia/data/exception/PiaError;", "GetGetErrorHandler")]
				get {
					const string __id = "getError.()Leu/nets/pia/data/exception/PiaError;";

					// Uses a virtual Java call for a plain PiaResult and a non-virtual one for a
					// managed subclass. That way an override calling base.Error reaches the Java
					// getter rather than looping back through n_GetError.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Takes ownership of the returned local reference and wraps it as a PiaError.
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Exception.PiaError> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				[Register ("setError", "(Leu/nets/pia/data/exception/PiaError;)V", "GetSetError_Leu_nets_pia_data_exception_PiaError_Handler")]
				set {
					const string __id = "setError.(Leu/nets/pia/data/exception/PiaError;)V";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// A null value clears the Java field by passing a null reference.
						__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
						_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
					} finally {
						// Keeps the value's wrapper reachable until setError returns.
						global::System.GC.KeepAlive (value);
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/method[@name='isSuccess' and count(parameter)=0]"
			public virtual unsafe bool Success {
				[Register ("isSuccess", "()Z", "GetIsSuccessHandler")]
				get {
					const string __id = "isSuccess.()Z";

					// The Java boolean comes back as a managed bool, with no reference to release.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				}
				[Register ("setSuccess", "(Z)V", "GetSetSuccess_ZHandler")]
				set {
					const string __id = "setSuccess.(Z)V";
					// The value is copied into a one-slot buffer, and no reference cleanup is
					// needed.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				}
			}

			/// <summary>
			/// Lazily built delegate for the describeContents callback.
			/// </summary>
			static Delegate cb_describeContents;
#pragma warning disable 0169
			static Delegate GetDescribeContentsHandler ()
			{
				if (cb_describeContents == null)
					cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
				return cb_describeContents;
			}

			static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
			{
				global::EU.Nets.Pia.Data.Model.PiaResult __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Lets a managed override of DescribeContents answer Java's call.
				return __this.DescribeContents ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/method[@name='describeContents' and count(parameter)=0]"
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public virtual unsafe int DescribeContents ()
			{
				const string __id = "describeContents.()I";

				// Returns Java's describeContents value, the Parcelable bit mask of special object
				// kinds in the flattened form.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}

			/// <summary>
			/// Lazily built delegate for the writeToParcel callback. The suffix mirrors the JNI
			/// parameters, a Parcel and an int.
			/// </summary>
			static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_writeToParcel_Landroid_os_Parcel_I == null)
					cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
				return cb_writeToParcel_Landroid_os_Parcel_I;
			}

			static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
			{
				global::EU.Nets.Pia.Data.Model.PiaResult __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.OS.Parcel p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
				// The raw int from Java is cast straight to ParcelableWriteFlags, so every bit is
				// kept as is.
				global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_p1;
				// Calls the virtual WriteToParcel so a managed override writes the parcel.
				__this.WriteToParcel (p0, p1);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaResult']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public virtual unsafe void WriteToParcel (global::Android.OS.Parcel p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
			{
				const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null Parcel is sent as a null reference.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The flags enum travels to Java as its int value.
					__args [1] = new JniArgumentValue ((int) p1);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the Parcel wrapper alive until the Java write returns.
					global::System.GC.KeepAlive (p0);
				}
			}

	}
}
