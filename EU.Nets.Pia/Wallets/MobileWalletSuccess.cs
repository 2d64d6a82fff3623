/*
 * Gives C# access to the Java static field INSTANCE of MobileWalletSuccess. The getter reads it
 * through JNI and wraps the reference on every call.
 */
using System;

namespace EU.Nets.Pia.Wallets
{
    partial class MobileWalletSuccess
    {

        [Android.Runtime.Register("INSTANCE")]
        public static MobileWalletSuccess Instance
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWalletSuccess>(_members.StaticFields.GetObjectValue("INSTANCE.Leu/nets/pia/wallets/MobileWalletSuccess;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

    }
}
