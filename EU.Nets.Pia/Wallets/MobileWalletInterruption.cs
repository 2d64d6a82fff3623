/*
 * Exposes the Java static field INSTANCE of MobileWalletInterruption as a C# property, re-read
 * through JNI and wrapped on each get.
 */
using System;

namespace EU.Nets.Pia.Wallets
{
    partial class MobileWalletInterruption
    {

        [Android.Runtime.Register("INSTANCE")]
        public static MobileWalletInterruption Instance
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWalletInterruption>(_members.StaticFields.GetObjectValue("INSTANCE.Leu/nets/pia/wallets/MobileWalletInterruption;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

    }
}
