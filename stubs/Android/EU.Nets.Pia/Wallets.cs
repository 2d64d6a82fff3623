// Compile-only stand-in for the generated binding types of the Nets PiA SDK wallets package that
// EU.Nets.Pia lacks (compiled into its assembly): the generated halves of the four partial wallet
// classes whose hand-written halves are in the binding (base class, public sealed modifiers and the JNI member
// table they read), and the presenter and card-display types. Nothing here runs Java.
using System;
using Android.Runtime;
using Java.Interop;

namespace EU.Nets.Pia.Wallets
{
    public sealed partial class MobileWallet : Java.Lang.Enum
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/wallets/MobileWallet", typeof(MobileWallet));

        MobileWallet(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public sealed partial class MobileWalletError : Java.Lang.Enum
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/wallets/MobileWalletError", typeof(MobileWalletError));

        MobileWalletError(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public sealed partial class MobileWalletSuccess : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/wallets/MobileWalletSuccess", typeof(MobileWalletSuccess));
    }

    public sealed partial class MobileWalletInterruption : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("eu/nets/pia/wallets/MobileWalletInterruption", typeof(MobileWalletInterruption));
    }

    public sealed class Presenter : Java.Lang.Object
    {
    }

    public sealed class CardDisplay : Java.Lang.Object
    {
    }

    public sealed class TokenizedCardPrompt : Java.Lang.Object
    {
    }
}
