/*
 * Surfaces three MobileWalletError values held in Java static fields as C# static properties. Each
 * getter fetches its field through JNI on every access rather than storing it.
 */
using System;

namespace EU.Nets.Pia.Wallets
{
    partial class MobileWalletError
    {

        [Android.Runtime.Register("INVALID_WALLET_URL")]
        public static MobileWalletError InvalidWalletUrl
        {
            get
            {
                // JNI resolves this key string only when the getter runs, so a misspelled field
                // name or signature fails at runtime rather than at compile time.
                return Java.Lang.Object.GetObject<MobileWalletError>(_members.StaticFields.GetObjectValue("INVALID_WALLET_URL.Leu/nets/pia/wallets/MobileWalletError;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
        [Android.Runtime.Register("NETWORK_ERROR")]
        public static MobileWalletError NetworkError
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWalletError>(_members.StaticFields.GetObjectValue("NETWORK_ERROR.Leu/nets/pia/wallets/MobileWalletError;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
        [Android.Runtime.Register("WALLET_APP_NOT_FOUND")]
        public static MobileWalletError WalletAppNotFound
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWalletError>(_members.StaticFields.GetObjectValue("WALLET_APP_NOT_FOUND.Leu/nets/pia/wallets/MobileWalletError;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

    }
}
