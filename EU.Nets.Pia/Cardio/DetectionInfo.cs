/*
 * Exposes a Java detection-result object to managed code, with one property for each Java instance
 * field and one virtual method for each Java instance method. Every field read or write and every
 * call goes through the shared static _members table. That table finds each member by a
 * "name.signature" key such as "complete.Z" and acts on the Java object held by this wrapper's
 * handle. The static n_ methods and their Get...Handler factories form the reverse path: they let
 * Java calls to creditCard, detected, numVisibleEdges, predicted and sameEdgesAs reach the virtual
 * managed methods, so a managed subclass's overrides are used.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Cardio
{
	// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']"
	[global::Android.Runtime.Register ("eu/nets/pia/cardio/DetectionInfo", DoNotGenerateAcw=true)]
	public class DetectionInfo : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='bottomEdge']"
		[Register ("bottomEdge")]
		public bool BottomEdge {
			// The getter and setter act on the Java field directly on each access and nothing is
			// cached on the managed side, so two reads can differ if Java code changed the field
			// in between; ".Z" is the JNI type code for boolean.
			get {
				return _members.InstanceFields.GetBooleanValue ("bottomEdge.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("bottomEdge.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='complete']"
		[Register ("complete")]
		public bool Complete {
			// Same direct boolean field access as BottomEdge, keyed by "complete.Z".
			get {
				return _members.InstanceFields.GetBooleanValue ("complete.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("complete.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='detectedCard']"
		[Register ("detectedCard")]
		public global::EU.Nets.Pia.Cardio.CreditCard? DetectedCard {
			// GetObjectValue returns a local reference, and TransferLocalRef hands it to
			// GetObject, which from then on is responsible for releasing it.
			get {
				return GetObject<global::EU.Nets.Pia.Cardio.CreditCard> (_members.InstanceFields.GetObjectValue ("detectedCard.Leu/nets/pia/cardio/CreditCard;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A local JNI reference is made for the value so it can be passed to SetValue, and
				// the finally block deletes it even if the write throws; without that, repeated
				// sets would keep filling the JNI local reference table.
				var __v = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("detectedCard.Leu/nets/pia/cardio/CreditCard;", this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='expiry_month']"
		[Register ("expiry_month")]
		public int ExpiryMonth {
			// ".I" is the JNI code for int; the value is read and written as a 32-bit integer with
			// no range check on the managed side.
			get {
				return _members.InstanceFields.GetInt32Value ("expiry_month.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("expiry_month.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='expiry_year']"
		[Register ("expiry_year")]
		public int ExpiryYear {
			get {
				return _members.InstanceFields.GetInt32Value ("expiry_year.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("expiry_year.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='focusScore']"
		[Register ("focusScore")]
		public float FocusScore {
			// ".F" marks a Java float field, read and written as a managed float.
			get {
				return _members.InstanceFields.GetSingleValue ("focusScore.F", this);
			}
			set {
				_members.InstanceFields.SetValue ("focusScore.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='leftEdge']"
		[Register ("leftEdge")]
		public bool LeftEdge {
			get {
				return _members.InstanceFields.GetBooleanValue ("leftEdge.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("leftEdge.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='prediction']"
		[Register ("prediction")]
		public global::System.Collections.Generic.IList<int> Prediction {
			get {
				// "[I" is the JNI signature of an int array; the getter wraps the Java array as an
				// IList<int> through JavaArray<int> and takes ownership of the local reference.
				return JavaArray<int>.FromJniHandle (_members.InstanceFields.GetObjectValue ("prediction.[I", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The setter turns the managed list into a Java int array local reference and
				// stores it in the field. The finally block then deletes the local reference, and
				// the Java field itself keeps the array reachable on the Java side.
				var __v = JavaArray<int>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("prediction.[I", this, new JniObjectReference (__v));
				} finally {
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='rightEdge']"
		[Register ("rightEdge")]
		public bool RightEdge {
			get {
				return _members.InstanceFields.GetBooleanValue ("rightEdge.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("rightEdge.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/field[@name='topEdge']"
		[Register ("topEdge")]
		public bool TopEdge {
			get {
				return _members.InstanceFields.GetBooleanValue ("topEdge.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("topEdge.Z", this, value);
			}
		}

		/// <summary>
		/// Single lookup table shared by every member of this class; field and method access all
		/// resolve through it by their "name.signature" keys.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/cardio/DetectionInfo", typeof (DetectionInfo));
		/// <summary>
		/// Raw JNI handle of the Java class, taken from the same member table, for internal callers
		/// that need the class reference.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the same member table; the attributes hide it from
		/// debugger views and editor completion lists.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper is
		/// bound to. Both come from _members, so they always match the class the table was built
		/// for.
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
		/// Used when a Java object already exists and only a managed wrapper is needed; transfer
		/// says whether the wrapper takes over the given reference.
		/// </summary>
		protected DetectionInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/constructor[@name='DetectionInfo' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DetectionInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for instance because it was
			// built from the Java side, and creating a second one would leave it orphaned, so the
			// constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing this.GetType() lets a managed subclass create an instance of its own
				// Java class. SetHandle must run before FinishCreateInstance because the Java
				// constructor call needs this wrapper's handle.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed dispatch of creditCard; it stays null until
		/// GetCreditCardHandler first runs.
		/// </summary>
		static Delegate? cb_creditCard;
#pragma warning disable 0169
		/// <summary>
		/// Named by string in the Register attribute on CreditCard(), so the runtime can find it
		/// when linking Java calls to managed overrides; the delegate is built on first call and
		/// reused afterwards.
		/// </summary>
		static Delegate GetCreditCardHandler ()
		{
			if (cb_creditCard == null)
				cb_creditCard = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreditCard);
			return cb_creditCard;
		}

		/// <summary>
		/// Entry point when Java calls creditCard on an object backed by a managed wrapper. It
		/// finds the wrapper with DoNotTransfer, because Java still owns the incoming reference,
		/// and returns the result as a new local reference for Java.
		/// </summary>
		static IntPtr n_CreditCard (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (GetObject<global::EU.Nets.Pia.Cardio.DetectionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CreditCard());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/method[@name='creditCard' and count(parameter)=0]"
		[Register ("creditCard", "()Leu/nets/pia/cardio/CreditCard;", "GetCreditCardHandler")]
		public virtual unsafe global::EU.Nets.Pia.Cardio.CreditCard? CreditCard ()
		{
			// The key joins the Java method name and its JNI signature so the shared table
			// resolves the exact method.
			const string __id = "creditCard.()Leu/nets/pia/cardio/CreditCard;";
			try {
				// This is a virtual call, so an override of creditCard in a Java subclass runs
				// when the object is one; the returned local reference is handed to GetObject to
				// own.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return GetObject<global::EU.Nets.Pia.Cardio.CreditCard> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate? cb_detected;
#pragma warning disable 0169
		static Delegate GetDetectedHandler ()
		{
			if (cb_detected == null)
				cb_detected = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Detected);
			return cb_detected;
		}

		static bool n_Detected (IntPtr jnienv, IntPtr native__this)
		{
			// Same dispatch pattern as n_CreditCard, returning the boolean produced by the managed
			// Detected().
			return GetObject<global::EU.Nets.Pia.Cardio.DetectionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Detected ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/method[@name='detected' and count(parameter)=0]"
		[Register ("detected", "()Z", "GetDetectedHandler")]
		public virtual unsafe bool Detected ()
		{
			const string __id = "detected.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_numVisibleEdges;
#pragma warning disable 0169
		static Delegate GetNumVisibleEdgesHandler ()
		{
			if (cb_numVisibleEdges == null)
				cb_numVisibleEdges = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_NumVisibleEdges);
			return cb_numVisibleEdges;
		}

		static int n_NumVisibleEdges (IntPtr jnienv, IntPtr native__this)
		{
			// Routes a Java call to numVisibleEdges into the managed NumVisibleEdges(), including
			// any managed override.
			return GetObject<global::EU.Nets.Pia.Cardio.DetectionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NumVisibleEdges ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/method[@name='numVisibleEdges' and count(parameter)=0]"
		[Register ("numVisibleEdges", "()I", "GetNumVisibleEdgesHandler")]
		public virtual unsafe int NumVisibleEdges ()
		{
			const string __id = "numVisibleEdges.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_predicted;
#pragma warning disable 0169
		static Delegate GetPredictedHandler ()
		{
			if (cb_predicted == null)
				cb_predicted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Predicted);
			return cb_predicted;
		}

		static bool n_Predicted (IntPtr jnienv, IntPtr native__this)
		{
			// Routes a Java call to predicted into the managed Predicted().
			return GetObject<global::EU.Nets.Pia.Cardio.DetectionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Predicted ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/method[@name='predicted' and count(parameter)=0]"
		[Register ("predicted", "()Z", "GetPredictedHandler")]
		public virtual unsafe bool Predicted ()
		{
			const string __id = "predicted.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_sameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_;
#pragma warning disable 0169
		static Delegate GetSameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_Handler ()
		{
			if (cb_sameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_ == null)
				cb_sameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_SameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_);
			return cb_sameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_;
		}

		static bool n_SameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The receiver is asserted non-null with "!", while the argument may be null and is
			// passed through as null.
			global::EU.Nets.Pia.Cardio.DetectionInfo __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Cardio.DetectionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::EU.Nets.Pia.Cardio.DetectionInfo? p0 = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Cardio.DetectionInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SameEdgesAs (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='DetectionInfo']/method[@name='sameEdgesAs' and count(parameter)=1 and parameter[1][@type='eu.nets.pia.cardio.DetectionInfo']]"
		[Register ("sameEdgesAs", "(Leu/nets/pia/cardio/DetectionInfo;)Z", "GetSameEdgesAs_Leu_nets_pia_cardio_DetectionInfo_Handler")]
		public virtual unsafe bool SameEdgesAs (global::EU.Nets.Pia.Cardio.DetectionInfo? p0)
		{
			const string __id = "sameEdgesAs.(Leu/nets/pia/cardio/DetectionInfo;)Z";
			try {
				var __a = stackalloc JniArgumentValue [1];
				// A null argument becomes a null Java reference (IntPtr.Zero); otherwise the
				// wrapper's existing handle is used directly, so no local reference is created
				// here and none needs deleting.
				__a [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __a);
				return __rm;
			} finally {
				// Keeps p0 reachable until the Java call returns; without it the garbage collector
				// could finalize the wrapper and release its handle while Java is still using it.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
