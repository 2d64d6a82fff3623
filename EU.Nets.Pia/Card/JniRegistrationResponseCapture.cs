/*
 * Wraps an abstract Java class that records the result of a payment registration. A Kotlin
 * function object can be read and replaced through CaptureResponse, while the captured transaction
 * ID and error are read-only. Every member reaches Java through the shared _members cache by
 * signature string. An internal invoker subclass lets the runtime wrap Java instances whose
 * managed type would otherwise be abstract and so could not be constructed.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Kotlin.Jvm.Functions;

namespace EU.Nets.Pia.Card
{
    [Register("eu/nets/pia/card/RegistrationResponseCapture", DoNotGenerateAcw = true)]
    public abstract class RegistrationResponseCapture : Java.Lang.Object, ISerializable
    {
        /// <summary>
        /// Caches the JNI class and the method IDs for this Java class; each constructor and
        /// property below finds its Java member here through its signature string.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/card/RegistrationResponseCapture", typeof(RegistrationResponseCapture));

        /// <summary>
        /// Raw JNI handle of the Java class, for code that calls JNI directly.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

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
        /// The runtime compares a wrapper's actual managed type against this to choose between
        /// virtual dispatch and a call to this class's own Java member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer says whether this wrapper takes over the given
        /// reference or leaves it with the caller.
        /// </summary>
        protected RegistrationResponseCapture(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The Kotlin DefaultConstructorMarker parameter marks this as a synthetic Kotlin
        /// constructor; it is passed on as a single object argument.
        /// </summary>
        [Register(".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
        public unsafe RegistrationResponseCapture(Kotlin.Jvm.Internal.DefaultConstructorMarker p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
            // If a Java object is already bound to this wrapper, for example by a subclass, no
            // second one is created.
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                var __o = stackalloc JniArgumentValue[1];
                __o[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Start creates the Java object for the managed type, SetHandle takes over the
                // returned local reference, and Finish completes construction. These steps keep
                // this order and use the same signature and arguments.
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object) this).GetType(), __o);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __o);
            }
            finally
            {
                // Keeps the marker's wrapper alive until the JNI call returns, so its handle stays
                // valid while Java reads it.
                GC.KeepAlive(p0);
            }
        }

        public unsafe IFunction1 CaptureResponse
        {
            [Register("getCaptureResponse", "()Lkotlin/jvm/functions/Function1;", "")]
            get
            {
                const string __id = "getCaptureResponse.()Lkotlin/jvm/functions/Function1;";
                // Calls the class's own getter; GetObject takes over the returned local reference
                // and yields null for a null result.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Kotlin.Jvm.Functions.IFunction1>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }

            [Register("setCaptureResponse", "(Lkotlin/jvm/functions/Function1;)V", "")]
            set
            {
                const string __id = "setCaptureResponse.(Lkotlin/jvm/functions/Function1;)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // A null value is sent as a null Java reference.
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                    GC.KeepAlive(value);
                }
            }
        }

        public unsafe Android.OS.IParcelable CapturedRegistrationError
        {
            [Register("getCapturedRegistrationError", "()Landroid/os/Parcelable;", "")]
            get
            {
                const string __id = "getCapturedRegistrationError.()Landroid/os/Parcelable;";
                // No setter is bound; the result wraps the returned Parcelable, or is null.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelable>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }


        public unsafe string CapturedTransactionID
        {
            [Register("getCapturedTransactionID", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getCapturedTransactionID.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                // Copies the Java string into a managed string and releases the local reference.
                return Android.Runtime.JNIEnv.GetString(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
    }

    /// <summary>
    /// Concrete subclass the runtime can instantiate when it must wrap a Java object that is typed
    /// as the abstract class.
    /// </summary>
    [Register("eu/nets/pia/card/RegistrationResponseCapture", DoNotGenerateAcw = true)]
    internal class RegistrationResponseCaptureInvoker : RegistrationResponseCapture
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/card/RegistrationResponseCapture", typeof(RegistrationResponseCaptureInvoker));

        public RegistrationResponseCaptureInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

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
        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }
    }
}
