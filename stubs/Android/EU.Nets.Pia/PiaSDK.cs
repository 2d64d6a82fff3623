// Compile-only stand-in for the generated binding types of the Nets PiA SDK that EU.Nets.Pia lacks
// (compiled into the binding's assembly): the SDK object, its process result and its error types, with only the
// members the binding and the Android head use. Nothing here runs Java: reading a constant throws.
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia
{
    public sealed class PiaSDK : Java.Lang.Object
    {
        public sealed class Environment : Java.Lang.Enum
        {
            Environment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public static Environment Test => throw new PlatformNotSupportedException("Java is not available: compile-only stand-in of the Nets PiA SDK.");
        }
    }

    /// <summary>
    /// The result the card process hands back to the activity: a success, or anything else (failure,
    /// cancellation).
    /// </summary>
    public abstract class ProcessResult : Java.Lang.Object
    {
        public sealed class Success : ProcessResult
        {
        }
    }
}

namespace EU.Nets.Pia.Data.Model
{
    public sealed class TransactionInfo : Java.Lang.Object
    {
    }
}

namespace EU.Nets.Pia.Data.Exception
{
    public sealed class PiaError : Java.Lang.Object
    {
    }
}

namespace EU.Nets.Pia.Cardio
{
    public sealed class CreditCard : Java.Lang.Object
    {
    }
}
