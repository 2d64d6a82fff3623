/*
 * Wraps a sealed Java class that holds a merchant ID, a PiaSDK.Environment value and a test flag.
 * It can be built from those three values or from an Android Pair. Its values are read back
 * through properties or through the positional ComponentN methods, and Copy yields an instance
 * with the values passed to it. Each call packs managed arguments into a JNI argument block and
 * calls the Java member by its signature. Afterwards it frees any temporary local references and
 * keeps argument wrappers alive until Java returns.
 */
using System;
using Android.OS;
using Android.Runtime;
using EU.Nets.Pia;
using Java.Interop;
using Java.IO;
using Java.Lang;

namespace EU.Nets.Pia.Card
{
    [Android.Runtime.Register("eu/nets/pia/card/MerchantDetails", DoNotGenerateAcw = true)]
    public sealed class MerchantDetails : global::Java.Lang.Object, ISerializable
    {
        /// <summary>
        /// Lookup cache for the Java class, shared by every member below.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/card/MerchantDetails", typeof(MerchantDetails));

        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returned to the runtime so that member lookups for this wrapper use this class's cache.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The runtime checks a wrapper's actual type against this before dispatching calls.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Internal, so outside code gets instances only through the public constructors or from
        /// Java.
        /// </summary>
        internal MerchantDetails(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The Pair's contents are not checked here; the Java constructor decides how they map to
        /// the three values.
        /// </summary>
        [Android.Runtime.Register(".ctor", "(Landroid/util/Pair;)V", "")]
        public unsafe MerchantDetails(Android.Util.Pair p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Landroid/util/Pair;)V";
            // Skips construction if a Java object is already bound to this wrapper.
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Main constructor, taking the merchant ID, environment and test flag in that order.
        /// </summary>
        [Android.Runtime.Register(".ctor", "(Ljava/lang/String;Leu/nets/pia/PiaSDK$Environment;Z)V", "")]
        public unsafe MerchantDetails(string p0, PiaSDK.Environment p1, bool p2) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Ljava/lang/String;Leu/nets/pia/PiaSDK$Environment;Z)V";
            if (Handle != IntPtr.Zero)
                return;
            // Creates the Java string as a local reference; the finally block deletes it even when
            // construction throws.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString(p0);
            try
            {
                // Three slots in signature order; for example ("id", env, true) becomes [string
                // ref, env handle, JNI true], matching (Ljava/lang/String;…;Z).
                var __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                __args[2] = new JniArgumentValue(p2);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
                // Only p1 needs KeepAlive, because p0 was already copied into a Java string and p2
                // is a plain value.
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Nothing is cached; each read crosses into Java.
        /// </summary>
        public unsafe PiaSDK.Environment Environment
        {
            [Android.Runtime.Register("getEnvironment", "()Leu/nets/pia/PiaSDK$Environment;", "")]
            get
            {
                const string __id = "getEnvironment.()Leu/nets/pia/PiaSDK$Environment;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                // Wraps the returned Environment object, reusing the runtime's existing wrapper
                // when there is one, or yields null.
                return global::Java.Lang.Object.GetObject<PiaSDK.Environment>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe bool IsTest
        {
            [Android.Runtime.Register("isTest", "()Z", "")]
            get
            {
                const string __id = "isTest.()Z";
                // A boolean comes back directly, so there is no reference to release.
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod(__id, this, null);
            }
        }

        public unsafe string MerchantID
        {
            [Android.Runtime.Register("getMerchantID", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getMerchantID.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                // Copies the Java string into managed memory and frees its local reference.
                return Android.Runtime.JNIEnv.GetString(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The ComponentN methods call Kotlin's positional accessors used for destructuring. Their
        /// return types line up with the constructor's first, second and third arguments.
        /// </summary>
        [Android.Runtime.Register("component1", "()Ljava/lang/String;", "")]
        public unsafe string Component1()
        {
            const string __id = "component1.()Ljava/lang/String;";
            try
            {
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return Android.Runtime.JNIEnv.GetString(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        [Android.Runtime.Register("component2", "()Leu/nets/pia/PiaSDK$Environment;", "")]
        public unsafe PiaSDK.Environment Component2()
        {
            const string __id = "component2.()Leu/nets/pia/PiaSDK$Environment;";
            try
            {
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<PiaSDK.Environment>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        [Android.Runtime.Register("component3", "()Z", "")]
        public unsafe bool Component3()
        {
            const string __id = "component3.()Z";
            try
            {
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Calls Java's copy with all three values, since no Kotlin defaults are bound on the
        /// managed side.
        /// </summary>
        [Android.Runtime.Register("copy", "(Ljava/lang/String;Leu/nets/pia/PiaSDK$Environment;Z)Leu/nets/pia/card/MerchantDetails;", "")]
        public unsafe MerchantDetails Copy(string merchantID, PiaSDK.Environment environment, bool isTest)
        {
            const string __id = "copy.(Ljava/lang/String;Leu/nets/pia/PiaSDK$Environment;Z)Leu/nets/pia/card/MerchantDetails;";
            IntPtr native_merchantID = global::Android.Runtime.JNIEnv.NewString(merchantID);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(native_merchantID);
                __args[1] = new JniArgumentValue(environment == null ? IntPtr.Zero : ((global::Java.Lang.Object)environment).Handle);
                __args[2] = new JniArgumentValue(isTest);
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, __args);
                // The result is wrapped from the returned local reference, which the wrapper takes
                // over.
                return global::Java.Lang.Object.GetObject<MerchantDetails>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Frees the temporary Java string whether or not the call threw.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_merchantID);
                GC.KeepAlive(environment);
            }
        }

    }
}
