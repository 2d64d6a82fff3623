// Compile-only stand-in for the Android.Runtime types of Mono.Android that the Nets PiA binding (EU.Nets.Pia) and the
// Android head (SelriTor.Android) use: binding attributes, JNI handles and the raw JNIEnv calls. Nothing here runs Java:
// the JNI calls throw.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        /// <summary>
        /// Both constructors ignore their arguments, whereas Mono.Android's RegisterAttribute keeps
        /// them as Name, Signature and Connector.
        /// </summary>
        public RegisterAttribute(string name)
        {
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
        }

        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        /// <summary>
        /// The name is ignored here; Mono.Android's attribute keeps it as FullName.
        /// </summary>
        public ResourceDesignerAttribute(string fullName)
        {
        }

        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        // The resource ids are filled in by the Android build, which does not run here.
        public static void UpdateIdValues()
        {
        }
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>
    /// This enum has only two members; Mono.Android also defines TransferGlobalRef.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public struct JValue
    {
        IntPtr value;

        /// <summary>
        /// This stub has only an IntPtr constructor, while Mono.Android's JValue also takes
        /// numbers, booleans and Java objects.
        /// </summary>
        public JValue(IntPtr value)
        {
            this.value = value;
        }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => throw JniPeerMembers.NoJava();
    }

    public static unsafe class JNIEnv
    {
        public static IntPtr NewString(string text) => throw JniPeerMembers.NoJava();
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => throw JniPeerMembers.NoJava();
        public static void DeleteLocalRef(IntPtr handle) => throw JniPeerMembers.NoJava();
        public static void DeleteGlobalRef(IntPtr handle) => throw JniPeerMembers.NoJava();
        public static IntPtr NewGlobalRef(IntPtr handle) => throw JniPeerMembers.NoJava();
        public static IntPtr GetObjectClass(IntPtr handle) => throw JniPeerMembers.NoJava();
        public static bool IsInstanceOf(IntPtr handle, IntPtr classRef) => throw JniPeerMembers.NoJava();
        public static string GetClassNameFromInstance(IntPtr handle) => throw JniPeerMembers.NoJava();
        public static IntPtr GetMethodID(IntPtr classRef, string name, string signature) => throw JniPeerMembers.NoJava();
        public static void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* args) => throw JniPeerMembers.NoJava();
        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType) => throw JniPeerMembers.NoJava();
        public static IntPtr ToLocalJniHandle(IJavaObject value) => throw JniPeerMembers.NoJava();
    }

    public static class JavaArray<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => throw JniPeerMembers.NoJava();
        public static IntPtr ToLocalJniHandle(IList<T> value) => throw JniPeerMembers.NoJava();
    }

    public static class JavaSet<T>
    {
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => throw JniPeerMembers.NoJava();
    }

    public static class CharSequence
    {
        public static IntPtr ToLocalJniHandle(Java.Lang.ICharSequence value) => throw JniPeerMembers.NoJava();
    }
}
