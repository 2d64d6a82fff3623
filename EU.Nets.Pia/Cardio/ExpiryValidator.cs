/*
 * Wraps a Java expiry validator that also implements Android's input filter and text watcher
 * interfaces, so one instance can both filter typed characters and react to edits. Its state lives
 * in the Java fields fullLength, month and year, which are read and written through the shared
 * _members table. Its answers come from Java methods: hasFullLength, isValid, getValue, the three
 * text watcher callbacks and filter. Each Java method has a static n_ callback and a Get...Handler
 * factory, so Java calls reach the virtual managed members and any managed override. The string
 * overloads wrap text in a temporary Java string, call the ICharSequence version and then dispose
 * the temporary.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Cardio
{
	// Metadata.xml XPath class reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']"
	[global::Android.Runtime.Register ("eu/nets/pia/cardio/ExpiryValidator", DoNotGenerateAcw=true)]
	public class ExpiryValidator : global::Java.Lang.Object, global::EU.Nets.Pia.Cardio.IValidator, global::Android.Text.IInputFilter, global::Android.Text.ITextWatcher, global::Android.Text.INoCopySpan {
		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/field[@name='fullLength']"
		[Register ("fullLength")]
		public bool FullLength {
			// Reads and writes the Java boolean field "fullLength.Z" directly. It is separate from
			// the HasFullLength property, which calls the Java method hasFullLength rather than
			// reading this field.
			get {
				return _members.InstanceFields.GetBooleanValue ("fullLength.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("fullLength.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/field[@name='month']"
		[Register ("month")]
		public int Month {
			// Month and Year read and write the Java int fields directly. The managed side applies
			// no range check, so any int, including zero or a negative value, is passed through as
			// given.
			get {
				return _members.InstanceFields.GetInt32Value ("month.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("month.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/field[@name='year']"
		[Register ("year")]
		public int Year {
			get {
				return _members.InstanceFields.GetInt32Value ("year.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("year.I", this, value);
			}
		}

		/// <summary>
		/// Member table shared by every field, constructor and method of this class, keyed by
		/// "name.signature".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/cardio/ExpiryValidator", typeof (ExpiryValidator));
		internal static new IntPtr class_ref {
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
		/// Wraps an existing Java instance; transfer decides whether this wrapper takes over the
		/// reference.
		/// </summary>
		protected ExpiryValidator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/constructor[@name='ExpiryValidator' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ExpiryValidator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already attached handle means the Java object exists, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/constructor[@name='ExpiryValidator' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register (".ctor", "(II)V", "")]
		public unsafe ExpiryValidator (int p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the parameterless constructor when a Java object is already
			// attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The arguments are stored in the order of the "(II)V" signature, p0 then p1, and
				// are passed as given without checks.
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (p0);
				__a [1] = new JniArgumentValue (p1);
				// The same argument array goes to both the start and finish steps, which together
				// create the Java object and run its (II)V constructor; SetHandle attaches the new
				// reference in between.
				var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", this.GetType (), __a);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __a);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to hasFullLength; it is created on first use by
		/// GetHasFullLengthHandler.
		/// </summary>
		static Delegate? cb_hasFullLength;
#pragma warning disable 0169
		static Delegate GetHasFullLengthHandler ()
		{
			if (cb_hasFullLength == null)
				cb_hasFullLength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasFullLength);
			return cb_hasFullLength;
		}

		/// <summary>
		/// Java-side entry for hasFullLength; it reads the managed property, so an override in a
		/// managed subclass answers Java callers.
		/// </summary>
		static bool n_HasFullLength (IntPtr jnienv, IntPtr native__this)
		{
			return GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HasFullLength;
		}
#pragma warning restore 0169

		/// <summary>
		/// Although exposed as a property, this maps to the Java method hasFullLength, so every
		/// read is a JNI call rather than a field read.
		/// </summary>
		public virtual unsafe bool HasFullLength {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='hasFullLength' and count(parameter)=0]"
			[Register ("hasFullLength", "()Z", "GetHasFullLengthHandler")]
			get {
				const string __id = "hasFullLength.()Z";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_isValid;
#pragma warning disable 0169
		static Delegate GetIsValidHandler ()
		{
			if (cb_isValid == null)
				cb_isValid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsValid);
			return cb_isValid;
		}

		static bool n_IsValid (IntPtr jnienv, IntPtr native__this)
		{
			return GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsValid;
		}
#pragma warning restore 0169

		/// <summary>
		/// IsValid calls Java isValid on every read; the result is not stored on the managed side.
		/// </summary>
		public virtual unsafe bool IsValid {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='isValid' and count(parameter)=0]"
			[Register ("isValid", "()Z", "GetIsValidHandler")]
			get {
				const string __id = "isValid.()Z";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getValue;
#pragma warning disable 0169
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetValue);
			return cb_getValue;
		}

		static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			// Copies the managed Value into a new Java string and returns its local reference to
			// the Java caller.
			return JNIEnv.NewString (GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Value);
		}
#pragma warning restore 0169

		/// <summary>
		/// Value calls Java getValue on every read, so it reflects the validator's current Java
		/// state.
		/// </summary>
		public virtual unsafe string? Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()Ljava/lang/String;", "GetGetValueHandler")]
			get {
				const string __id = "getValue.()Ljava/lang/String;";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString converts the returned Java string into a managed string and,
					// because ownership is transferred, releases the local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_afterTextChanged_Landroid_text_Editable_;
#pragma warning disable 0169
		static Delegate GetAfterTextChanged_Landroid_text_Editable_Handler ()
		{
			if (cb_afterTextChanged_Landroid_text_Editable_ == null)
				cb_afterTextChanged_Landroid_text_Editable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AfterTextChanged_Landroid_text_Editable_);
			return cb_afterTextChanged_Landroid_text_Editable_;
		}

		/// <summary>
		/// Java calls this after the watched text changes; the Editable is wrapped with
		/// DoNotTransfer because Java still owns that reference.
		/// </summary>
		static void n_AfterTextChanged_Landroid_text_Editable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::EU.Nets.Pia.Cardio.ExpiryValidator __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Text.IEditable? p0 = global::Java.Lang.Object.GetObject<global::Android.Text.IEditable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AfterTextChanged (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='afterTextChanged' and count(parameter)=1 and parameter[1][@type='android.text.Editable']]"
		[Register ("afterTextChanged", "(Landroid/text/Editable;)V", "GetAfterTextChanged_Landroid_text_Editable_Handler")]
		public virtual unsafe void AfterTextChanged (global::Android.Text.IEditable? p0)
		{
			const string __id = "afterTextChanged.(Landroid/text/Editable;)V";
			try {
				var __a = stackalloc JniArgumentValue [1];
				// The Editable's existing handle is passed directly, so no local reference has to
				// be deleted; KeepAlive in the finally block keeps the wrapper alive through the
				// call.
				__a [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_beforeTextChanged_Ljava_lang_CharSequence_III;
#pragma warning disable 0169
		static Delegate GetBeforeTextChanged_Ljava_lang_CharSequence_IIIHandler ()
		{
			if (cb_beforeTextChanged_Ljava_lang_CharSequence_III == null)
				cb_beforeTextChanged_Ljava_lang_CharSequence_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_BeforeTextChanged_Ljava_lang_CharSequence_III);
			return cb_beforeTextChanged_Ljava_lang_CharSequence_III;
		}

		static void n_BeforeTextChanged_Ljava_lang_CharSequence_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			global::EU.Nets.Pia.Cardio.ExpiryValidator __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The incoming text is wrapped without taking ownership before being passed to the
			// managed BeforeTextChanged.
			global::Java.Lang.ICharSequence? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BeforeTextChanged (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='beforeTextChanged' and count(parameter)=4 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("beforeTextChanged", "(Ljava/lang/CharSequence;III)V", "GetBeforeTextChanged_Ljava_lang_CharSequence_IIIHandler")]
		public virtual unsafe void BeforeTextChanged (global::Java.Lang.ICharSequence? p0, int p1, int p2, int p3)
		{
			// ToLocalJniHandle produces a new local reference that this method owns, unlike the
			// Editable in AfterTextChanged, so the finally block deletes it after the call.
			var native_p0 = global::Android.Runtime.CharSequence.ToLocalJniHandle (p0);
			try {
				var __a = stackalloc JniArgumentValue [4];
				// The arguments follow the "(Ljava/lang/CharSequence;III)V" order, and the three
				// ints are passed without bounds checks.
				__a [0] = new JniArgumentValue (native_p0);
				__a [1] = new JniArgumentValue (p1);
				__a [2] = new JniArgumentValue (p2);
				__a [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("beforeTextChanged.(Ljava/lang/CharSequence;III)V", this, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		public void BeforeTextChanged (string? p0, int p1, int p2, int p3)
		{
			// A null string stays a null Java reference rather than becoming an empty string.
			// Otherwise a temporary Java string is built for the call and disposed right after it.
			global::Java.Lang.String? jls_p0 = p0 == null ? null : new global::Java.Lang.String (p0);
			BeforeTextChanged (jls_p0, p1, p2, p3);
			jls_p0?.Dispose ();
		}

		static Delegate? cb_filter_Ljava_lang_CharSequence_IILandroid_text_Spanned_II;
#pragma warning disable 0169
		static Delegate GetFilter_Ljava_lang_CharSequence_IILandroid_text_Spanned_IIHandler ()
		{
			if (cb_filter_Ljava_lang_CharSequence_IILandroid_text_Spanned_II == null)
				cb_filter_Ljava_lang_CharSequence_IILandroid_text_Spanned_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIILII_L) n_Filter_Ljava_lang_CharSequence_IILandroid_text_Spanned_II);
			return cb_filter_Ljava_lang_CharSequence_IILandroid_text_Spanned_II;
		}

		/// <summary>
		/// Java calls this when the input filter runs; the result of the managed FilterFormatted is
		/// converted back into a local reference that Java receives.
		/// </summary>
		static IntPtr n_Filter_Ljava_lang_CharSequence_IILandroid_text_Spanned_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, IntPtr native_p3, int p4, int p5)
		{
			global::EU.Nets.Pia.Cardio.ExpiryValidator __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.ICharSequence? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Text.ISpanned? p3 = global::Java.Lang.Object.GetObject<global::Android.Text.ISpanned> (native_p3, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.CharSequence.ToLocalJniHandle (__this.FilterFormatted (p0, p1, p2, p3, p4, p5));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='filter' and count(parameter)=6 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='android.text.Spanned'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
		[Register ("filter", "(Ljava/lang/CharSequence;IILandroid/text/Spanned;II)Ljava/lang/CharSequence;", "GetFilter_Ljava_lang_CharSequence_IILandroid_text_Spanned_IIHandler")]
		public virtual unsafe global::Java.Lang.ICharSequence? FilterFormatted (global::Java.Lang.ICharSequence? p0, int p1, int p2, global::Android.Text.ISpanned? p3, int p4, int p5)
		{
			// The source text becomes a new local reference that the finally block deletes once
			// the call returns.
			var native_p0 = global::Android.Runtime.CharSequence.ToLocalJniHandle (p0);
			try {
				var __a = stackalloc JniArgumentValue [6];
				__a [0] = new JniArgumentValue (native_p0);
				__a [1] = new JniArgumentValue (p1);
				__a [2] = new JniArgumentValue (p2);
				// The Spanned destination is passed by its existing handle or as a null reference,
				// so only native_p0 needs deleting; p3 is kept alive in the finally block instead.
				__a [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__a [4] = new JniArgumentValue (p4);
				__a [5] = new JniArgumentValue (p5);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("filter.(Ljava/lang/CharSequence;IILandroid/text/Spanned;II)Ljava/lang/CharSequence;", this, __a);
				// TransferLocalRef makes the resulting wrapper own the returned reference; a null
				// Java result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Bridges plain strings to the filter. A null result, which Android's InputFilter uses to
		/// keep the source text unchanged, stays null; any other result is turned into a managed
		/// string with ToString.
		/// </summary>
		public string? Filter (string? p0, int p1, int p2, global::Android.Text.ISpanned? p3, int p4, int p5)
		{
			global::Java.Lang.String? jls_p0 = p0 == null ? null : new global::Java.Lang.String (p0);
			var __ret = FilterFormatted (jls_p0, p1, p2, p3, p4, p5);
			string? __rsval = __ret?.ToString ();
			// The temporary Java string is disposed only after the result has been copied into a
			// managed string.
			jls_p0?.Dispose ();

			return __rsval;
		}

		static Delegate? cb_onTextChanged_Ljava_lang_CharSequence_III;
#pragma warning disable 0169
		static Delegate GetOnTextChanged_Ljava_lang_CharSequence_IIIHandler ()
		{
			if (cb_onTextChanged_Ljava_lang_CharSequence_III == null)
				cb_onTextChanged_Ljava_lang_CharSequence_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_OnTextChanged_Ljava_lang_CharSequence_III);
			return cb_onTextChanged_Ljava_lang_CharSequence_III;
		}

		static void n_OnTextChanged_Ljava_lang_CharSequence_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			// Java calls this while the watched text is changing; the receiver and the text are
			// wrapped without taking ownership of either reference.
			global::EU.Nets.Pia.Cardio.ExpiryValidator __this = global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Cardio.ExpiryValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.ICharSequence? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnTextChanged (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.cardio']/class[@name='ExpiryValidator']/method[@name='onTextChanged' and count(parameter)=4 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("onTextChanged", "(Ljava/lang/CharSequence;III)V", "GetOnTextChanged_Ljava_lang_CharSequence_IIIHandler")]
		public virtual unsafe void OnTextChanged (global::Java.Lang.ICharSequence? p0, int p1, int p2, int p3)
		{
			// As in BeforeTextChanged, the text becomes a local reference owned here and deleted
			// in the finally block.
			var native_p0 = global::Android.Runtime.CharSequence.ToLocalJniHandle (p0);
			try {
				var __a = stackalloc JniArgumentValue [4];
				__a [0] = new JniArgumentValue (native_p0);
				__a [1] = new JniArgumentValue (p1);
				__a [2] = new JniArgumentValue (p2);
				__a [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTextChanged.(Ljava/lang/CharSequence;III)V", this, __a);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		public void OnTextChanged (string? p0, int p1, int p2, int p3)
		{
			// Same wrapping as the string overload of BeforeTextChanged: null stays null, and any
			// temporary Java string is disposed after the call.
			global::Java.Lang.String? jls_p0 = p0 == null ? null : new global::Java.Lang.String (p0);
			OnTextChanged (jls_p0, p1, p2, p3);
			jls_p0?.Dispose ();
		}
	}
}
