/*
 * Exposes the Java enum PiaLanguage to managed code through JNI, forwarding each call to the Java
 * class and wrapping the references it returns as managed peers. Five static properties read the
 * enum constants from Java static fields. ValueOf, Values, FindByCode and FindByName call Java
 * static methods, and all of these go through the static member cache. LanguageCode and
 * LanguageName call instance getters on the wrapped Java object through the instance cache. Every
 * managed string argument becomes a JNI local reference before the call and is deleted in a
 * finally block, so it is freed even when the Java side throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Data.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']"
	[global::Android.Runtime.Register("eu/nets/pia/data/model/PiaLanguage", DoNotGenerateAcw=true)]
	public sealed class PiaLanguage : global::Java.Lang.Enum {
	/// <summary>
	/// Caches the JNI class reference and the method and field IDs for the Java class named by this
	/// path. Constructors and instance getters resolve through it.
	/// </summary>
	private static JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/data/model/PiaLanguage", typeof (PiaLanguage));
	/// <summary>
	/// Raw JNI handle of the Java class, read from the cached peer type. The new modifier hides the
	/// base class member of the same name.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
	/// <summary>
	/// Gives the base-class machinery this class's member cache, so lookups resolve against
	/// PiaLanguage's Java class rather than java.lang.Enum.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}
	/// <summary>
	/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper is
	/// bound to. The runtime compares them with the actual instance type when it chooses how to
	/// dispatch calls.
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
	/// Used by the runtime to wrap a Java instance that already exists. The transfer argument says
	/// whether this wrapper takes over the given reference.
	/// </summary>
	internal PiaLanguage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe PiaLanguage (string p0, string p1, string p2, string p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a Java object is already bound to this peer, so the
				// constructor returns instead of creating a second one.
				if (Handle != IntPtr.Zero)
					return;

				// Each managed string becomes a JNI local reference that the finally block below
				// must release.
				var native_p0 = JNIEnv.NewString (p0);
				var native_p1 = JNIEnv.NewString (p1);
				var native_p2 = JNIEnv.NewString (p2);
				var native_p3 = JNIEnv.NewString (p3);
				try {
					// The four arguments sit in a stack buffer in the same order as the JNI
					// signature string.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					__args [2] = new JniArgumentValue (native_p2);
					__args [3] = new JniArgumentValue (native_p3);
					// Creation happens in two steps around SetHandle. StartCreateInstance obtains
					// the Java object for GetType(), and SetHandle binds it to this wrapper,
					// taking over the local reference. Only then does FinishCreateInstance
					// complete construction, so callbacks made during construction can already
					// find this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// Runs whether or not creation threw. Deleting a local reference drops only
					// this native handle, not any reference the Java object may have stored.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					JNIEnv.DeleteLocalRef (native_p2);
					JNIEnv.DeleteLocalRef (native_p3);
				}
			}


	/// <summary>
	/// A second cache for the same Java class, used only by the static properties and methods
	/// below.
	/// </summary>
	static readonly JniPeerMembers _members_static =
			new XAPeerMembers ("eu/nets/pia/data/model/PiaLanguage", typeof (PiaLanguage));

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/field[@name='DANISH']"
			[Register ("DANISH")]
			public static global::EU.Nets.Pia.Data.Model.PiaLanguage Danish {
				get {
					// The id is the Java field name, a dot, then the field's JNI type signature,
					// which here is this enum class.
					const string __id = "DANISH.Leu/nets/pia/data/model/PiaLanguage;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					// GetObject takes ownership of the local reference returned by the field read
					// and yields a PiaLanguage wrapper. Java enum constants are singletons, so
					// every read refers to the same Java object.
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/field[@name='ENGLISH']"
			[Register ("ENGLISH")]
			public static global::EU.Nets.Pia.Data.Model.PiaLanguage English {
				get {
					// Same static-field read as Danish, aimed at the ENGLISH field.
					const string __id = "ENGLISH.Leu/nets/pia/data/model/PiaLanguage;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/field[@name='FINNISH']"
			[Register ("FINNISH")]
			public static global::EU.Nets.Pia.Data.Model.PiaLanguage Finnish {
				get {
					const string __id = "FINNISH.Leu/nets/pia/data/model/PiaLanguage;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/field[@name='NORWEGIAN']"
			[Register ("NORWEGIAN")]
			public static global::EU.Nets.Pia.Data.Model.PiaLanguage Norwegian {
				get {
					const string __id = "NORWEGIAN.Leu/nets/pia/data/model/PiaLanguage;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/field[@name='SWEDISH']"
			[Register ("SWEDISH")]
			public static global::EU.Nets.Pia.Data.Model.PiaLanguage Swedish {
				get {
					const string __id = "SWEDISH.Leu/nets/pia/data/model/PiaLanguage;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Leu/nets/pia/data/model/PiaLanguage;", "")]
			public static unsafe global::EU.Nets.Pia.Data.Model.PiaLanguage ValueOf (string p0)
			{
				// valueOf is Java's built-in enum lookup by exact constant name, so "DANISH"
				// yields Danish. A name with no matching constant makes Java throw, and that error
				// surfaces as a managed exception.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// A static call passes no instance, only the method id (name plus signature)
					// and the argument buffer.
					var __rm = _members_static.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Leu/nets/pia/data/model/PiaLanguage;", __args);
					return Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed in finally so the local reference does not leak if valueOf throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Leu/nets/pia/data/model/PiaLanguage;", "")]
			public static unsafe global::EU.Nets.Pia.Data.Model.PiaLanguage[] Values ()
			{
				// values takes no arguments, so null replaces the argument buffer.
				var __rm = _members_static.StaticMethods.InvokeObjectMethod ("values.()[Leu/nets/pia/data/model/PiaLanguage;", null);
				// GetArray turns the returned Java array into a managed array of PiaLanguage
				// wrappers and releases the array's local reference. Java's values() lists the
				// constants in declaration order.
				return (global::EU.Nets.Pia.Data.Model.PiaLanguage[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::EU.Nets.Pia.Data.Model.PiaLanguage));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/method[@name='findByCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("findByCode", "(Ljava/lang/String;)Leu/nets/pia/data/model/PiaLanguage;", "")]
			public static unsafe global::EU.Nets.Pia.Data.Model.PiaLanguage FindByCode (string p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Passes the code string to the Java static findByCode and wraps the
					// PiaLanguage it returns. Which codes match is decided on the Java side.
					var __rm = _members_static.StaticMethods.InvokeObjectMethod ("findByCode.(Ljava/lang/String;)Leu/nets/pia/data/model/PiaLanguage;", __args);
					return Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/method[@name='findByName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("findByName", "(Ljava/lang/String;)Leu/nets/pia/data/model/PiaLanguage;", "")]
			public static unsafe global::EU.Nets.Pia.Data.Model.PiaLanguage FindByName (string p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Same pattern as FindByCode, but matching is done by the Java findByName.
					var __rm = _members_static.StaticMethods.InvokeObjectMethod ("findByName.(Ljava/lang/String;)Leu/nets/pia/data/model/PiaLanguage;", __args);
					return Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.PiaLanguage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/method[@name='getLanguageCode' and count(parameter)=0]"
			public unsafe string LanguageCode {
				[Register ("getLanguageCode", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getLanguageCode.()Ljava/lang/String;";
					// Calls the Java getter on this instance. With TransferLocalRef, GetString
					// converts the returned Java string and also frees its local reference.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='PiaLanguage']/method[@name='getLanguageName' and count(parameter)=0]"
			public unsafe string LanguageName {
				[Register ("getLanguageName", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getLanguageName.()Ljava/lang/String;";
					// Same as LanguageCode, calling getLanguageName.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
	}
}
