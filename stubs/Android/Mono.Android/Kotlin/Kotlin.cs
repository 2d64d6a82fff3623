// Compile-only stand-in for the Kotlin standard-library binding types that the Nets PiA binding (EU.Nets.Pia) uses.
using Android.Runtime;

namespace Kotlin.Jvm.Functions
{
    public interface IFunction1 : IJavaObject
    {
    }
}

namespace Kotlin.Jvm.Internal
{
    public sealed class DefaultConstructorMarker : Java.Lang.Object
    {
    }
}
