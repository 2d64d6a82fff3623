// Compile-only stand-in for the Java.Lang types of Mono.Android used by the Nets PiA binding (EU.Nets.Pia) and the
// Android head (SelriTor.Android): the managed peer base of every Java object. There is no JVM here, so nothing
// reaches Java: a peer made in C# has no handle, and the JNI lookups throw.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => throw JniPeerMembers.NoJava();

        protected virtual IntPtr ThresholdClass => throw JniPeerMembers.NoJava();

        protected virtual Type ThresholdType => throw JniPeerMembers.NoJava();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => throw JniPeerMembers.NoJava();

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => throw JniPeerMembers.NoJava();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) => throw JniPeerMembers.NoJava();
    }

    public sealed class Class : Object
    {
    }
}
