/*
 * Exposes four Java static fields of MobileWallet as C# static properties through JNI. Each getter
 * reads its field through _members by name and type signature, then wraps the returned reference
 * as a MobileWallet. Nothing is cached, so every get repeats the lookup.
 */
using System;

namespace EU.Nets.Pia.Wallets
{
    partial class MobileWallet
    {

        /// <summary>
        /// The registered name is the same field name that the getter below passes to the lookup.
        /// </summary>
        [Android.Runtime.Register("MOBILEPAY")]
        public static MobileWallet Mobilepay
        {
            get
            {
                // The lookup key is the field name, a dot, then the JNI type signature.
                // TransferLocalRef hands the local reference over to GetObject, which then takes
                // charge of releasing it.
                return Java.Lang.Object.GetObject<MobileWallet>(_members.StaticFields.GetObjectValue("MOBILEPAY.Leu/nets/pia/wallets/MobileWallet;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
        [Android.Runtime.Register("SWISH")]
        public static MobileWallet Swish
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWallet>(_members.StaticFields.GetObjectValue("SWISH.Leu/nets/pia/wallets/MobileWallet;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
        [Android.Runtime.Register("VIPPS")]
        public static MobileWallet Vipps
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWallet>(_members.StaticFields.GetObjectValue("VIPPS.Leu/nets/pia/wallets/MobileWallet;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
        [Android.Runtime.Register("VIPPS_TEST")]
        public static MobileWallet VippsTest
        {
            get
            {
                return Java.Lang.Object.GetObject<MobileWallet>(_members.StaticFields.GetObjectValue("VIPPS_TEST.Leu/nets/pia/wallets/MobileWallet;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

    }
}
