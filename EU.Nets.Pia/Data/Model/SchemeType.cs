/*
 * Wraps the Java enum SchemeType, a set of card-scheme constants, for managed code. Nine static
 * properties each read one enum constant from a Java static field. ValueOf and Values call Java's
 * built-in enum methods, and all of these use the static member cache, while the constructor uses
 * the instance cache. There are no lookup helpers or instance getters, so this wrapper finds a
 * scheme only by its exact Java constant name or by scanning Values().
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Data.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']"
	[global::Android.Runtime.Register("eu/nets/pia/data/model/SchemeType", DoNotGenerateAcw=true)]
	public sealed class SchemeType : global::Java.Lang.Enum {
	/// <summary>
	/// Caches the JNI class and constructor IDs for the Java class at this path, for instance-side
	/// use.
	/// </summary>
	private static JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/data/model/SchemeType", typeof (SchemeType));
	/// <summary>
	/// Raw JNI handle of the Java class, read from the cached peer type.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
	/// <summary>
	/// Gives base-class machinery this class's member cache instead of java.lang.Enum's.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}
	/// <summary>
	/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper is
	/// bound to, for the runtime's dispatch decisions.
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
	/// Used by the runtime to wrap a SchemeType constant that Java returns, with transfer saying
	/// who owns the reference.
	/// </summary>
	internal SchemeType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/constructor[@name='SchemeType' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Ljava/lang/String;I)V", "")]
			public unsafe SchemeType (string p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a Java object is already bound to this peer, so the
				// constructor returns early.
				if (Handle != IntPtr.Zero)
					return;

				// The string becomes a local reference that the finally block releases, while the
				// int is passed by value.
				var native_p0 = JNIEnv.NewString (p0);
				try {
					// The buffer holds the string handle and then the int, matching the (String,
					// int) signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (p1);
					// StartCreateInstance obtains the Java object and SetHandle binds it before
					// FinishCreateInstance completes construction, so callbacks during
					// construction find this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
				} finally {
					// Freed even if creation throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}


	/// <summary>
	/// A second cache for the same class, used only by the static members below.
	/// </summary>
	static readonly JniPeerMembers _members_static =
			new XAPeerMembers ("eu/nets/pia/data/model/SchemeType", typeof (SchemeType));

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='AMEX']"
			[Register ("AMEX")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Amex {
				get {
					// The id is the field name, a dot, then its JNI type signature, which here is
					// this enum class.
					const string __id = "AMEX.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					// Takes ownership of the returned local reference and wraps it as SchemeType.
					// Java enum constants are singletons, so each read refers to the same Java
					// object.
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='DANKORT']"
			[Register ("DANKORT")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Dankort {
				get {
					// Same static-field read as above, for this constant.
					const string __id = "DANKORT.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='DINERS_CLUB_INTERNATIONAL']"
			[Register ("DINERS_CLUB_INTERNATIONAL")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType DinersClubInternational {
				get {
					// Same static-field read, for this constant, which has a multi-word Java name.
					const string __id = "DINERS_CLUB_INTERNATIONAL.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='JCB']"
			[Register ("JCB")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Jcb {
				get {
					// Same static-field read, for this constant.
					const string __id = "JCB.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='MAESTRO']"
			[Register ("MAESTRO")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Maestro {
				get {
					// Same static-field read, for this constant.
					const string __id = "MAESTRO.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='MASTER_CARD']"
			[Register ("MASTER_CARD")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType MasterCard {
				get {
					// Same static-field read, for this constant.
					const string __id = "MASTER_CARD.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='OTHER']"
			[Register ("OTHER")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Other {
				get {
					// Same static-field read, for the OTHER constant.
					const string __id = "OTHER.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='SGROUP']"
			[Register ("SGROUP")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Sgroup {
				get {
					// Same static-field read, for this constant.
					const string __id = "SGROUP.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/field[@name='VISA']"
			[Register ("VISA")]
			public static global::EU.Nets.Pia.Data.Model.SchemeType Visa {
				get {
					// Same static-field read, for the last of the nine constants.
					const string __id = "VISA.Leu/nets/pia/data/model/SchemeType;";
					var __v = _members_static.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Leu/nets/pia/data/model/SchemeType;", "")]
			public static unsafe global::EU.Nets.Pia.Data.Model.SchemeType ValueOf (string p0)
			{
				// valueOf needs the exact Java constant name. For example, "OTHER" yields Other,
				// while "Other" matches nothing and makes Java throw, which surfaces as a managed
				// exception.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// A static call carries no instance, only the method id and the one-argument
					// buffer.
					var __rm = _members_static.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Leu/nets/pia/data/model/SchemeType;", __args);
					// Takes ownership of the returned local reference and wraps it as SchemeType.
					return Java.Lang.Object.GetObject<global::EU.Nets.Pia.Data.Model.SchemeType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed in finally so the string's local reference does not leak when valueOf
					// throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.data.model']/class[@name='SchemeType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Leu/nets/pia/data/model/SchemeType;", "")]
			public static unsafe global::EU.Nets.Pia.Data.Model.SchemeType[] Values ()
			{
				// values takes no arguments, so null replaces the argument buffer.
				var __rm = _members_static.StaticMethods.InvokeObjectMethod ("values.()[Leu/nets/pia/data/model/SchemeType;", null);
				// GetArray builds a managed SchemeType array from the Java array and releases its
				// local reference. The order is Java's declaration order.
				return (global::EU.Nets.Pia.Data.Model.SchemeType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::EU.Nets.Pia.Data.Model.SchemeType));
			}
	}
}
