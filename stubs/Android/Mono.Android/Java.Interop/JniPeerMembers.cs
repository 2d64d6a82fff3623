// Compile-only stand-in for the Java.Interop types of Mono.Android that the Nets PiA binding (EU.Nets.Pia) uses:
// the JNI member lookups of generated binding code. There is no JVM on this host, so every call throws.
using System;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        IntPtr value;

        public JniArgumentValue(IntPtr value)
        {
            this.value = value;
        }

        public JniArgumentValue(bool value)
        {
            this.value = value ? (IntPtr)1 : IntPtr.Zero;
        }

        public JniArgumentValue(int value)
        {
            this.value = (IntPtr)value;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters)
        {
        }
    }

    public sealed class JniType
    {
        public JniObjectReference PeerReference => throw JniPeerMembers.NoJava();
    }

    public class JniPeerMembers
    {
        /// <summary>
        /// The JNI type name is ignored here and only the managed type is stored, while the
        /// Mono.Android class keeps the name to look up the Java class.
        /// </summary>
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
        }

        public Type ManagedPeerType { get; }

        /// <summary>
        /// Throws here, where Java.Interop resolves the Java class; every method and field accessor
        /// in the nested classes below throws the same way instead of going through JNI.
        /// </summary>
        public JniType JniPeerType => throw NoJava();

        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();

        public JniStaticMethods StaticMethods { get; } = new JniStaticMethods();

        public JniStaticFields StaticFields { get; } = new JniStaticFields();

        public JniInstanceFields InstanceFields { get; } = new JniInstanceFields();

        internal static Exception NoJava()
        {
            return new PlatformNotSupportedException("Java is not available: this assembly is a compile-only stand-in of Mono.Android.");
        }

        public sealed unsafe class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => throw NoJava();
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw NoJava();
        }

        public sealed unsafe class JniStaticMethods
        {
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => throw NoJava();
        }

        public sealed class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedField) => throw NoJava();
        }

        public sealed class JniInstanceFields
        {
            public bool GetBooleanValue(string encodedField, IJavaPeerable self) => throw NoJava();
            public int GetInt32Value(string encodedField, IJavaPeerable self) => throw NoJava();
            public float GetSingleValue(string encodedField, IJavaPeerable self) => throw NoJava();
            public JniObjectReference GetObjectValue(string encodedField, IJavaPeerable self) => throw NoJava();
            public void SetValue(string encodedField, IJavaPeerable self, bool value) => throw NoJava();
            public void SetValue(string encodedField, IJavaPeerable self, int value) => throw NoJava();
            public void SetValue(string encodedField, IJavaPeerable self, float value) => throw NoJava();
            public void SetValue(string encodedField, IJavaPeerable self, JniObjectReference value) => throw NoJava();
        }
    }
}
