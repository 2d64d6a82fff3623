// Compile-only stand-in for the generated binding types of the Nets PiA SDK card package that EU.Nets.Pia
// lacks (compiled into the binding's assembly): the card processes, the registration interfaces and the activity
// result contract that starts a card process, with only the members the binding and the Android head use.
// Nothing here runs Java.
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Card
{
    public abstract class CardProcess : Java.Lang.Object
    {
        public sealed class CardPayment : CardProcess
        {
        }

        public sealed class CardTokenization : CardProcess
        {
        }

        public sealed class TokenizedCardPayment : CardProcess
        {
        }
    }

    public sealed class CardScheme : Java.Lang.Enum
    {
        CardScheme(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public interface ICardTokenizationRegistration : IJavaObject, IDisposable, IJavaPeerable
    {
        void RegisterPayment(ITransactionCallback callbackWithTransaction);
    }

    public interface ICardTokenPaymentRegistration : IJavaObject, IDisposable, IJavaPeerable
    {
        void RegisterPayment(ITransactionCallback callbackWithTransaction);
    }

    public interface IPayPalPaymentRegistration : IJavaObject, IDisposable, IJavaPeerable
    {
        void RegisterPayment(ITransactionCallback callbackWithTransaction);
    }

    public interface IPaytrailPaymentRegistration : IJavaObject, IDisposable, IJavaPeerable
    {
        void RegisterPayment(ITransactionCallback callbackWithTransaction);
    }

    /// <summary>
    /// What the card activity is launched with: the card process and whether the CVC is asked for.
    /// </summary>
    public sealed class CardProcessActivityLauncherInput : Java.Lang.Object
    {
        public CardProcessActivityLauncherInput(CardProcess process, bool isCVCRequired)
        {
        }
    }

    /// <summary>
    /// Starts the SDK's card activity from a CardProcessActivityLauncherInput and hands its result back as a
    /// ProcessResult.
    /// </summary>
    public sealed class CardProcessActivityResultContract : AndroidX.Activity.Result.Contract.ActivityResultContract
    {
    }
}
