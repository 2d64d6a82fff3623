/*
 * Exposes a Java payment-process class and its nested Companion and WalletPayment types to C#
 * through JNI, so managed code can start card payments, card tokenization and mobile-wallet flows
 * that run in Java. Every method follows one path: it packs its arguments into a stack-allocated
 * JniArgumentValue array, sends null wrappers as zero handles, turns strings and scheme
 * collections into Java local references, calls the Java method by its "name.signature" key
 * through a per-type JniPeerMembers, and wraps the returned reference. The outer type's static
 * methods and the Companion's instance methods carry the same operations under the same JNI
 * signatures. Static calls go to the Java class itself, while Companion calls go non-virtually to
 * a Companion instance. WalletPayment holds a wallet, presenter, listener and activity class and
 * reads them back through Java getters. Each finally block deletes the local references the method
 * made and keeps managed arguments reachable until Java has returned.
 */
using Android.Runtime;
using Java.Lang;
using Kotlin.Jvm.Internal;
using Java.IO;
using Java.Interop;
using System;

namespace EU.Nets.Pia.Wallets
{
    [global::Android.Runtime.RegisterAttribute("eu/nets/pia/wallets/PaymentProcess", DoNotGenerateAcw=true)]
    public abstract partial class PaymentProcess : global::Java.Lang.Object
    {
        /// <summary>
        /// Returns the JNI class reference resolved by _members for the Java class this type stands
        /// for. The `new` modifier hides the inherited member of the same name, so code that reads
        /// class_ref through PaymentProcess gets this class and not the base one.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base Java.Lang.Object this type's shared _members. Inherited calls made on a
        /// PaymentProcess wrapper then look up their method IDs against this Java class and not
        /// against java.lang.Object.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The default JniPeerMembers is only used for invoking inherited members.")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the Java class handle at which this binding sits. It is read from the same
        /// _members as class_ref, so the two always name the same class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Compatibility with existing behavior.")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed counterpart of ThresholdClass: the managed type recorded in _members, here
        /// PaymentProcess, so the class handle and the type describe one pairing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Compatibility with existing behavior.")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// One JniPeerMembers per type, static and shared by every instance, keyed by the JNI class
        /// name and the managed type. Each call in this type finds its Java method through it by a
        /// "name.signature" string. That string must match the Java declaration exactly, character
        /// for character. A mismatch compiles fine and only fails at the moment the call is made,
        /// when the method lookup finds nothing.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/wallets/PaymentProcess", typeof (global::EU.Nets.Pia.Wallets.PaymentProcess));

        /// <summary>
        /// Wraps a Java object that already exists. The transfer value tells the base whether the
        /// wrapper takes over the given reference or leaves it with the caller. WalletPayment's own
        /// handle constructor chains to this one, so wrapping a returned WalletPayment passes
        /// through here.
        /// </summary>
        protected PaymentProcess(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object through the Java constructor that takes a Kotlin
        /// DefaultConstructorMarker. The marker is only forwarded, and a null marker reaches Java
        /// as null. The base call passes IntPtr.Zero with DoNotTransfer, so the wrapper starts with
        /// no Java object, and the body below creates and binds one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref constructors. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Android.Runtime.RegisterAttribute (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
        public unsafe PaymentProcess (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? p0)
            : base (
                IntPtr.Zero,
                JniHandleOwnership.DoNotTransfer)
        {

            // A non-zero handle at this point means a Java object is already bound to this
            // wrapper. Returning keeps that object and avoids creating a second one that nothing
            // would own.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // The try keeps p0 alive through both creation steps, even if either step throws.
            try {
                // One slot per parameter of the JNI constructor signature. The block lives on the
                // stack for this call only, and its length must equal the parameter count in the
                // descriptor string.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null marker is sent as IntPtr.Zero, which Java receives as null. Otherwise the
                // wrapper's existing handle is passed as-is, without a new reference, which is why
                // p0 must stay reachable until the call ends.
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Starts creating the Java object for this signature. GetType() is the runtime
                // type, so a derived managed class passes its own type here and not
                // PaymentProcess.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
                // Binds the new Java reference to this wrapper and hands it the local reference.
                // This happens before FinishCreateInstance, so the wrapper already owns the Java
                // object when construction completes.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes the Java construction with the same signature and the same argument
                // block. It has to come after SetHandle, because it works on `this`, which by then
                // carries the handle.
                _members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
            } finally {
                // Keeps the marker wrapper reachable until both creation steps have used its
                // handle.
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Calls the Java static cardPayment with two android.util.Pair values and a
        /// CardPaymentRegistration, and returns the CardProcess.CardPayment that Java returns, or
        /// null. The Companion overload with this same signature names the pairs
        /// merchantIDAndEnvironmentPair and amountAndCurrencyPair. Nothing in this method checks
        /// the contents of either pair; they are passed through untouched.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cardPayment", "(Landroid/util/Pair;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Card.CardProcess.CardPayment? CardPayment (global::Android.Util.Pair? p0, global::Android.Util.Pair? p1, global::EU.Nets.Pia.Card.ICardPaymentRegistration? p2)
        {
            // The finally below runs whether the Java call returns or throws, so the keep-alives
            // always cover the whole call.
            try {
                // Three slots, in the order the descriptor lists them: Pair, Pair, then the
                // registration.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                // Casting to object turns the null test into a plain reference check. A null pair
                // becomes IntPtr.Zero; a non-null one lends its existing handle without adding a
                // reference.
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // The registration is an interface, so it is cast to Java.Lang.Object to reach its
                // Handle. Any implementation passed here must derive from Java.Lang.Object, or
                // this explicit cast throws InvalidCastException before Java is called.
                __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // Static dispatch on the PaymentProcess class. The key is the Java method name, a
                // dot, and the JNI descriptor; the `$` in the return type names the Java nested
                // class CardPayment inside CardProcess.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("cardPayment.(Landroid/util/Pair;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", __args);
                // TransferLocalRef hands ownership of the returned local reference to the wrapper
                // that GetObject produces, so no separate delete is needed. A zero handle from
                // Java comes back as null.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The handles passed above were borrowed from these wrappers. Without these calls
                // the wrappers could become unreachable, and be collected, while Java is still
                // using their handles.
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
                GC.KeepAlive (p2);
            }
        }

        /// <summary>
        /// Same Java method name as the three-argument overload, with a java.util.Set of CardScheme
        /// values inserted second. The Companion overload with this signature calls it
        /// excludedCardSchemeSet. On the managed side it is any ICollection&lt;CardScheme&gt;, and
        /// it has to be turned into a Java Set before the call.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cardPayment", "(Landroid/util/Pair;Ljava/util/Set;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Card.CardProcess.CardPayment? CardPayment (global::Android.Util.Pair? p0, global::System.Collections.Generic.ICollection<global::EU.Nets.Pia.Card.CardScheme>? p1, global::Android.Util.Pair? p2, global::EU.Nets.Pia.Card.ICardPaymentRegistration? p3)
        {
            // Builds a Java Set from the collection and returns a local reference that this method
            // owns. It is created before the try, and the finally deletes it on every path. Local
            // references are limited per native frame, so leaving them undeleted in a loop could
            // exhaust the table.
            var p1_local = JavaSet<global::EU.Nets.Pia.Card.CardScheme>.ToLocalJniHandle (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The Set reference belongs to this method and not to any wrapper, so it goes in
                // directly, without the null-to-zero test used for the other arguments.
                __args [1] = new JniArgumentValue (p1_local);
                __args [2] = new JniArgumentValue ((object) p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                __args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
                // Same dispatch path as the three-argument overload. Only the descriptor differs,
                // which selects the Set-taking overload in Java.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("cardPayment.(Landroid/util/Pair;Ljava/util/Set;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Releases the Set reference first. p1 is still kept alive after it, even though
                // Java only ever saw the converted Set.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (p1_local);
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
                GC.KeepAlive (p2);
                GC.KeepAlive (p3);
            }
        }

        /// <summary>
        /// Calls the Java static cardTokenPayment: two pairs, a string, a SchemeType, another
        /// string and a CardTokenPaymentRegistration. It returns a
        /// CardProcess.TokenizedCardPayment, or null. The Companion overload with this signature
        /// names the strings token and expiryDate and the enum-like argument scheme. The strings
        /// are passed through as given; no format is checked here.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cardTokenPayment", "(Landroid/util/Pair;Landroid/util/Pair;Ljava/lang/String;Leu/nets/pia/data/model/SchemeType;Ljava/lang/String;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment? CardTokenPayment (global::Android.Util.Pair? p0, global::Android.Util.Pair? p1, string? p2, global::EU.Nets.Pia.Data.Model.SchemeType? p3, string? p4, global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration? p5)
        {
            // Both strings become Java strings before the try, and the method owns the resulting
            // local references. Java receives these references, not the managed strings.
            var p2_local = JNIEnv.NewString (p2);
            var p4_local = JNIEnv.NewString (p4);
            try {
                // Six slots, matching the six parameters of the descriptor.
                JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // Slot order must follow the descriptor exactly: Pair, Pair, String, SchemeType,
                // String, registration. Swapping the two string slots would still compile and run,
                // but Java would read the two values in each other's places.
                __args [2] = new JniArgumentValue (p2_local);
                // SchemeType is a Java object wrapper here, so it uses the same
                // reference-check-then-handle pattern as the pairs.
                __args [3] = new JniArgumentValue ((object) p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
                __args [4] = new JniArgumentValue (p4_local);
                __args [5] = new JniArgumentValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
                // Static dispatch; the descriptor ends in CardProcess$TokenizedCardPayment, the
                // nested Java result type.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("cardTokenPayment.(Landroid/util/Pair;Landroid/util/Pair;Ljava/lang/String;Leu/nets/pia/data/model/SchemeType;Ljava/lang/String;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", __args);
                // Ownership of the returned local reference moves to the result wrapper.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The two string references are deleted here. The strings themselves get no
                // keep-alive, because no managed handle of theirs was lent to Java.
                JNIEnv.DeleteLocalRef (p2_local);
                JNIEnv.DeleteLocalRef (p4_local);
                // Only the wrapper arguments whose handles were borrowed stay reachable: p0, p1,
                // p3 and p5.
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
                GC.KeepAlive (p3);
                GC.KeepAlive (p5);
            }
        }

        /// <summary>
        /// Second cardTokenPayment overload. It takes one Pair and no second pair, two strings, a
        /// CardDisplay and a TokenizedCardPrompt ahead of the registration. The Companion version
        /// names the strings token and expiryDate and the prompt confirmationPrompt. Java tells the
        /// two overloads apart by descriptor only, so the managed parameter types pick which one
        /// runs.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cardTokenPayment", "(Landroid/util/Pair;Ljava/lang/String;Ljava/lang/String;Leu/nets/pia/wallets/CardDisplay;Leu/nets/pia/wallets/TokenizedCardPrompt;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment? CardTokenPayment (global::Android.Util.Pair? p0, string? p1, string? p2, global::EU.Nets.Pia.Wallets.CardDisplay? p3, global::EU.Nets.Pia.Wallets.TokenizedCardPrompt? p4, global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration? p5)
        {
            // As in the other token overload, both strings are turned into method-owned Java local
            // references before the try.
            var p1_local = JNIEnv.NewString (p1);
            var p2_local = JNIEnv.NewString (p2);
            try {
                // Six slots in descriptor order: Pair, String, String, CardDisplay,
                // TokenizedCardPrompt, registration.
                JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The two string references sit second and third here, where the other overload
                // has a Pair and a string.
                __args [1] = new JniArgumentValue (p1_local);
                __args [2] = new JniArgumentValue (p2_local);
                // CardDisplay and TokenizedCardPrompt are class wrappers, so the object cast gives
                // a plain reference null check.
                __args [3] = new JniArgumentValue ((object) p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
                __args [4] = new JniArgumentValue ((object) p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
                __args [5] = new JniArgumentValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
                // Static dispatch to the descriptor with CardDisplay and TokenizedCardPrompt in
                // it.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("cardTokenPayment.(Landroid/util/Pair;Ljava/lang/String;Ljava/lang/String;Leu/nets/pia/wallets/CardDisplay;Leu/nets/pia/wallets/TokenizedCardPrompt;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", __args);
                // The returned local reference is adopted by the result wrapper; a zero handle
                // comes back as null.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Both string references are deleted before the keep-alives; the managed strings
                // need no keep-alive.
                JNIEnv.DeleteLocalRef (p1_local);
                JNIEnv.DeleteLocalRef (p2_local);
                GC.KeepAlive (p0);
                GC.KeepAlive (p3);
                GC.KeepAlive (p4);
                GC.KeepAlive (p5);
            }
        }

        /// <summary>
        /// Calls the Java static cardTokenization with one Pair and a CardTokenizationRegistration,
        /// and returns a CardProcess.CardTokenization, or null. The Companion overload with this
        /// signature names the pair merchantIDAndEnvironmentPair.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cardTokenization", "(Landroid/util/Pair;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Card.CardProcess.CardTokenization? CardTokenization (global::Android.Util.Pair? p0, global::EU.Nets.Pia.Card.ICardTokenizationRegistration? p1)
        {
            // Both arguments are borrowed wrapper handles, so the only cleanup needed is the
            // keep-alives in the finally.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null pair or registration is sent as IntPtr.Zero. A registration that does not
                // derive from Java.Lang.Object makes the cast throw before the call.
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // Static dispatch; the descriptor returns the nested Java type
                // CardProcess$CardTokenization.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("cardTokenization.(Landroid/util/Pair;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", __args);
                // The result wrapper takes over the local reference that Java returned.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardTokenization> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
            }
        }

        /// <summary>
        /// Tokenization overload that also takes a set of CardScheme values, sent to Java as a
        /// java.util.Set in the middle slot. The Companion version names it excludedCardSchemeSet.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cardTokenization", "(Landroid/util/Pair;Ljava/util/Set;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Card.CardProcess.CardTokenization? CardTokenization (global::Android.Util.Pair? p0, global::System.Collections.Generic.ICollection<global::EU.Nets.Pia.Card.CardScheme>? p1, global::EU.Nets.Pia.Card.ICardTokenizationRegistration? p2)
        {
            // Same conversion as the Set-taking cardPayment: a method-owned local reference to a
            // Java Set built from the collection.
            var p1_local = JavaSet<global::EU.Nets.Pia.Card.CardScheme>.ToLocalJniHandle (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The Set reference goes in directly; it is owned here, not borrowed from a
                // wrapper.
                __args [1] = new JniArgumentValue (p1_local);
                __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // Only the descriptor differs from the two-argument call; the Set parameter
                // selects this Java overload.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("cardTokenization.(Landroid/util/Pair;Ljava/util/Set;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardTokenization> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Deletes the Set reference on every path, before releasing the managed arguments.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (p1_local);
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
                GC.KeepAlive (p2);
            }
        }

        /// <summary>
        /// Calls the Java static mobilePay with a Presenter, a MobileWalletListener and a
        /// java.lang.Class, and returns a PaymentProcess.WalletPayment, or null. These three types
        /// match the last three parameters of the WalletPayment constructor. Presenter and Class
        /// are declared non-nullable, but the code still sends a null one as IntPtr.Zero, so Java
        /// decides what null means.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("mobilePay", "(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? MobilePay (global::EU.Nets.Pia.Wallets.Presenter p0, global::EU.Nets.Pia.Wallets.IMobileWalletListener? p1, global::Java.Lang.Class p2)
        {
            // All three arguments are borrowed wrapper handles, so the finally only keeps them
            // reachable.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The listener is an interface and must be implemented by a Java.Lang.Object
                // subclass, or the cast throws InvalidCastException.
                __args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // The Class argument is a Java.Lang.Class wrapper; its handle is passed without a
                // new reference.
                __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // Static dispatch; the return type in the descriptor is the nested Java class
                // PaymentProcess$WalletPayment.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("mobilePay.(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                // The returned reference is wrapped as the WalletPayment nested type in this file,
                // and the wrapper owns that reference.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
                GC.KeepAlive (p2);
            }
        }

        /// <summary>
        /// Single-argument mobilePay. The JavaTypeParameters attribute records the Java generic
        /// bounds: the argument must be an android.app.Activity that also implements
        /// MobileWalletListener, and a second type parameter bounded by Activity appears only in
        /// the bounds. The managed parameter is plain Java.Lang.Object, so the C# compiler enforces
        /// neither bound, and the caller has to supply an object that meets both.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("mobilePay", "(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends android.app.Activity & eu.nets.pia.wallets.MobileWalletListener"})]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? MobilePay (global::Java.Lang.Object? p0)
        {
            // Unlike the borrowed handles elsewhere, this argument is passed through a fresh local
            // reference that the method owns and must delete.
            var p0_local = JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // One slot, holding the method-owned local reference.
                __args [0] = new JniArgumentValue (p0_local);
                // The descriptor declares the parameter as android.app.Activity, so Java will
                // treat whatever is passed as one.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("mobilePay.(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                // The wrapper returned from here owns the WalletPayment local reference.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The local reference is deleted on every path, and p0 is still kept alive until
                // this point.
                JNIEnv.DeleteLocalRef (p0_local);
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Fragment variant of single-argument mobilePay. The descriptor declares
        /// androidx.fragment.app.Fragment, and the recorded bound asks for a Fragment that also
        /// implements MobileWalletListener; unlike the Activity variant, it lists no second type
        /// parameter. As with the Activity form, Java.Lang.Object on the managed side means the
        /// bound is not checked at compile time.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("mobilePayWithFragment", "(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"PresenterListener extends androidx.fragment.app.Fragment & eu.nets.pia.wallets.MobileWalletListener"})]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? MobilePayWithFragment (global::Java.Lang.Object? p0)
        {
            // Method-owned local reference to the fragment, deleted in the finally.
            var p0_local = JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0_local);
                // Static dispatch to mobilePayWithFragment; the Java method name differs from
                // mobilePay, not just the descriptor.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("mobilePayWithFragment.(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Releases the fragment reference before letting p0 go.
                JNIEnv.DeleteLocalRef (p0_local);
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Calls the Java static swish. It has the same parameter and return shape as the
        /// three-argument mobilePay: Presenter, MobileWalletListener and Class, returning a
        /// WalletPayment. Only the Java method name differs, so argument handling and cleanup are
        /// identical. A null Presenter or Class is still sent as zero despite the non-nullable
        /// annotation.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("swish", "(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Swish (global::EU.Nets.Pia.Wallets.Presenter p0, global::EU.Nets.Pia.Wallets.IMobileWalletListener? p1, global::Java.Lang.Class p2)
        {
            // The arguments are borrowed handles, kept reachable by the finally.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // Static dispatch keyed on the swish name with the Presenter/listener/Class
                // descriptor.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("swish.(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                // Ownership of the returned WalletPayment reference passes to the new wrapper.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
                GC.KeepAlive (p2);
            }
        }

        /// <summary>
        /// Activity form of swish, with the same recorded bounds as the Activity form of mobilePay:
        /// an Activity that also implements MobileWalletListener. The managed Java.Lang.Object
        /// parameter leaves that unchecked at compile time.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("swish", "(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends android.app.Activity & eu.nets.pia.wallets.MobileWalletListener"})]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Swish (global::Java.Lang.Object? p0)
        {
            // Fresh local reference owned by this method.
            var p0_local = JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0_local);
                // The descriptor's parameter type is android.app.Activity.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("swish.(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Deletes the method-owned reference on every path.
                JNIEnv.DeleteLocalRef (p0_local);
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Fragment form of swish. Its recorded bounds include both the Activity-bounded type
        /// parameter and a Fragment that implements MobileWalletListener; the descriptor takes one
        /// androidx Fragment.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("swishWithFragment", "(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends androidx.fragment.app.Fragment & eu.nets.pia.wallets.MobileWalletListener"})]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? SwishWithFragment (global::Java.Lang.Object? p0)
        {
            // Method-owned local reference to the fragment argument.
            var p0_local = JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0_local);
                // Static dispatch to swishWithFragment.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("swishWithFragment.(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Cleanup mirrors the other single-argument wallet calls.
                JNIEnv.DeleteLocalRef (p0_local);
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Calls the Java static vipps with a boolean first, then a Presenter and a
        /// MobileWalletListener, and returns a WalletPayment, or null. Unlike the mobilePay and
        /// swish forms there is no Class argument. The Companion version names the boolean isTest;
        /// its effect lies in Java and is not visible here.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("vipps", "(ZLeu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Vipps (bool p0, global::EU.Nets.Pia.Wallets.Presenter p1, global::EU.Nets.Pia.Wallets.IMobileWalletListener? p2)
        {
            // Only the two wrapper arguments need keeping alive; the boolean is a value.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                // A C# bool fills a JNI boolean slot directly, matching the leading Z in the
                // descriptor, so it needs no reference handling or cleanup.
                __args [0] = new JniArgumentValue (p0);
                // The presenter is sent as zero when null, even though its parameter is declared
                // non-nullable.
                __args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // Static dispatch; the descriptor starts with Z for the boolean.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("vipps.(ZLeu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                // Result wrapper takes over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The finally keeps p1 and p2 alive; p0, being a value, needs nothing.
                GC.KeepAlive (p1);
                GC.KeepAlive (p2);
            }
        }

        /// <summary>
        /// Activity form of vipps: a boolean plus an object bounded, per the recorded type
        /// parameters, to an Activity that implements MobileWalletListener. The managed parameter
        /// type does not enforce that bound.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("vipps", "(ZLandroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends android.app.Activity & eu.nets.pia.wallets.MobileWalletListener"})]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Vipps (bool p0, global::Java.Lang.Object? p1)
        {
            // Method-owned local reference to the Activity argument.
            var p1_local = JNIEnv.ToLocalJniHandle (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // Boolean slot first, then the reference, matching the (ZLandroid/app/Activity;)
                // descriptor.
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1_local);
                // Static dispatch keyed on vipps with this descriptor.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("vipps.(ZLandroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // The reference is deleted on every path; p1 stays alive until then.
                JNIEnv.DeleteLocalRef (p1_local);
                GC.KeepAlive (p1);
            }
        }

        /// <summary>
        /// Fragment form of vipps: a boolean and an androidx Fragment, with recorded bounds asking
        /// for a Fragment that implements MobileWalletListener.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("vippsWithFragment", "(ZLandroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
            Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends androidx.fragment.app.Fragment & eu.nets.pia.wallets.MobileWalletListener"})]
        public unsafe static global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? VippsWithFragment (bool p0, global::Java.Lang.Object? p1)
        {
            // Method-owned local reference to the fragment.
            var p1_local = JNIEnv.ToLocalJniHandle (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The boolean comes first, as the leading Z in the descriptor requires.
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1_local);
                // Static dispatch to vippsWithFragment.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("vippsWithFragment.(ZLandroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", __args);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Cleanup matches the other single-argument wallet calls.
                JNIEnv.DeleteLocalRef (p1_local);
                GC.KeepAlive (p1);
            }
        }

        [global::Android.Runtime.RegisterAttribute ("eu/nets/pia/wallets/PaymentProcess$Companion", DoNotGenerateAcw=true)]
        public sealed partial class Companion : global::Java.Lang.Object
        {
            /// <summary>
            /// Companion wraps the nested Java class PaymentProcess$Companion. It offers the same
            /// payment operations as the outer static methods, but as instance methods called on a
            /// Companion object. This member returns that Companion class's JNI reference from its
            /// own _members.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// The Companion's own _members goes to the base wrapper, so inherited calls resolve
            /// against the Companion class.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The default JniPeerMembers is only used for invoking inherited members.")]
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Companion class handle at which this binding sits; it is the same reference
            /// class_ref returns.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Compatibility with existing behavior.")]
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Managed type paired with the Companion class handle.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Compatibility with existing behavior.")]
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Member table for the Companion class. Every Companion method finds its Java method
            /// here by the same "name.signature" keys the outer static methods use.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/wallets/PaymentProcess$Companion", typeof (global::EU.Nets.Pia.Wallets.PaymentProcess.Companion));

            /// <summary>
            /// Wraps an existing Java Companion reference; the transfer value decides ownership of
            /// that reference. It is internal, so outside this assembly a wrapper can only be made
            /// through the public constructor.
            /// </summary>
            internal Companion(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java Companion object through its DefaultConstructorMarker constructor.
            /// The steps are the same as in the outer constructor: check for an existing handle,
            /// start the creation, bind the handle, then finish the creation.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref constructors. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Android.Runtime.RegisterAttribute (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
            public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? p0)
                : base (
                    IntPtr.Zero,
                    JniHandleOwnership.DoNotTransfer)
            {

                // A handle already set means the Java object is bound; creating another would
                // leave one with no owner.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                try {
                    // One slot for the single marker argument.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    // Starts creation using the runtime type, so a type deriving from Companion
                    // would pass itself.
                    var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
                    // The handle is bound and its local reference adopted before the creation
                    // finishes, so the wrapper owns the object first.
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    // Finishes the Java construction with the same signature and arguments used to
                    // start it.
                    _members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
                } finally {
                    GC.KeepAlive (p0);
                }
            }

            /// <summary>
            /// Instance counterpart of the outer three-argument CardPayment, with the same
            /// descriptor and the same argument handling. It runs on this Companion object, so the
            /// wrapper must hold a live handle when called.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("cardPayment", "(Landroid/util/Pair;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Card.CardProcess.CardPayment? CardPayment (global::Android.Util.Pair? p0, global::Android.Util.Pair? p1, global::EU.Nets.Pia.Card.ICardPaymentRegistration? p2)
            {
                // The finally keeps every borrowed argument alive across the call.
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    __args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                    __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                    // InvokeNonvirtualObjectMethod calls the Companion class's own cardPayment on
                    // this object, skipping any override a Java subclass might have.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("cardPayment.(Landroid/util/Pair;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", this, __args);
                    // The result wrapper takes ownership of the returned local reference; a zero
                    // handle comes back as null.
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    GC.KeepAlive (p0);
                    GC.KeepAlive (p1);
                    GC.KeepAlive (p2);
                }
            }

            /// <summary>
            /// Set-taking cardPayment on the Companion. The parameter names read
            /// merchantIDAndEnvironmentPair, excludedCardSchemeSet, amountAndCurrencyPair and
            /// cardPaymentRegistration. The code passes each one through without looking inside it.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("cardPayment", "(Landroid/util/Pair;Ljava/util/Set;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Card.CardProcess.CardPayment? CardPayment (global::Android.Util.Pair? merchantIDAndEnvironmentPair, global::System.Collections.Generic.ICollection<global::EU.Nets.Pia.Card.CardScheme>? excludedCardSchemeSet, global::Android.Util.Pair? amountAndCurrencyPair, global::EU.Nets.Pia.Card.ICardPaymentRegistration? cardPaymentRegistration)
            {
                // The collection becomes a method-owned local reference to a Java Set, deleted in
                // the finally.
                var excludedCardSchemeSet_local = JavaSet<global::EU.Nets.Pia.Card.CardScheme>.ToLocalJniHandle (excludedCardSchemeSet);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                    // Slot order follows the descriptor: Pair, Set, Pair, registration.
                    __args [0] = new JniArgumentValue ((object) merchantIDAndEnvironmentPair == null ? IntPtr.Zero : ((global::Java.Lang.Object) merchantIDAndEnvironmentPair).Handle);
                    __args [1] = new JniArgumentValue (excludedCardSchemeSet_local);
                    __args [2] = new JniArgumentValue ((object) amountAndCurrencyPair == null ? IntPtr.Zero : ((global::Java.Lang.Object) amountAndCurrencyPair).Handle);
                    __args [3] = new JniArgumentValue (cardPaymentRegistration == null ? IntPtr.Zero : ((global::Java.Lang.Object) cardPaymentRegistration).Handle);
                    // Non-virtual call on this Companion using the Set-taking descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("cardPayment.(Landroid/util/Pair;Ljava/util/Set;Landroid/util/Pair;Leu/nets/pia/card/CardPaymentRegistration;)Leu/nets/pia/card/CardProcess$CardPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Deletes the Set reference before releasing the managed arguments.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (excludedCardSchemeSet_local);
                    GC.KeepAlive (merchantIDAndEnvironmentPair);
                    GC.KeepAlive (excludedCardSchemeSet);
                    GC.KeepAlive (amountAndCurrencyPair);
                    GC.KeepAlive (cardPaymentRegistration);
                }
            }

            /// <summary>
            /// Companion form of the first cardTokenPayment overload. token and expiryDate travel
            /// as Java strings and scheme as a SchemeType wrapper; none of them is checked or
            /// formatted here.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("cardTokenPayment", "(Landroid/util/Pair;Landroid/util/Pair;Ljava/lang/String;Leu/nets/pia/data/model/SchemeType;Ljava/lang/String;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment? CardTokenPayment (global::Android.Util.Pair? merchantIDAndEnvironmentPair, global::Android.Util.Pair? amountAndCurrencyPair, string? token, global::EU.Nets.Pia.Data.Model.SchemeType? scheme, string? expiryDate, global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration? paymentRegistration)
            {
                // Both strings become method-owned Java local references before the try, and the
                // finally deletes them.
                var token_local = JNIEnv.NewString (token);
                var expiryDate_local = JNIEnv.NewString (expiryDate);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                    __args [0] = new JniArgumentValue ((object) merchantIDAndEnvironmentPair == null ? IntPtr.Zero : ((global::Java.Lang.Object) merchantIDAndEnvironmentPair).Handle);
                    __args [1] = new JniArgumentValue ((object) amountAndCurrencyPair == null ? IntPtr.Zero : ((global::Java.Lang.Object) amountAndCurrencyPair).Handle);
                    // The token goes third and the expiry date fifth, as the descriptor orders
                    // String, SchemeType, String.
                    __args [2] = new JniArgumentValue (token_local);
                    __args [3] = new JniArgumentValue ((object) scheme == null ? IntPtr.Zero : ((global::Java.Lang.Object) scheme).Handle);
                    __args [4] = new JniArgumentValue (expiryDate_local);
                    __args [5] = new JniArgumentValue (paymentRegistration == null ? IntPtr.Zero : ((global::Java.Lang.Object) paymentRegistration).Handle);
                    // Non-virtual call on this Companion with the two-pair token descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("cardTokenPayment.(Landroid/util/Pair;Landroid/util/Pair;Ljava/lang/String;Leu/nets/pia/data/model/SchemeType;Ljava/lang/String;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // The string references are deleted; the managed strings need no keep-alive.
                    JNIEnv.DeleteLocalRef (token_local);
                    JNIEnv.DeleteLocalRef (expiryDate_local);
                    GC.KeepAlive (merchantIDAndEnvironmentPair);
                    GC.KeepAlive (amountAndCurrencyPair);
                    GC.KeepAlive (scheme);
                    GC.KeepAlive (paymentRegistration);
                }
            }

            /// <summary>
            /// Companion form of the second cardTokenPayment overload: one pair, token and
            /// expiryDate strings, a CardDisplay, a TokenizedCardPrompt named confirmationPrompt,
            /// and the registration.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("cardTokenPayment", "(Landroid/util/Pair;Ljava/lang/String;Ljava/lang/String;Leu/nets/pia/wallets/CardDisplay;Leu/nets/pia/wallets/TokenizedCardPrompt;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment? CardTokenPayment (global::Android.Util.Pair? merchantIDAndEnvironmentPair, string? token, string? expiryDate, global::EU.Nets.Pia.Wallets.CardDisplay? cardDisplay, global::EU.Nets.Pia.Wallets.TokenizedCardPrompt? confirmationPrompt, global::EU.Nets.Pia.Card.ICardTokenPaymentRegistration? paymentRegistration)
            {
                // The strings are converted to method-owned Java references before the try.
                var token_local = JNIEnv.NewString (token);
                var expiryDate_local = JNIEnv.NewString (expiryDate);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                    __args [0] = new JniArgumentValue ((object) merchantIDAndEnvironmentPair == null ? IntPtr.Zero : ((global::Java.Lang.Object) merchantIDAndEnvironmentPair).Handle);
                    // Token second and expiry date third, matching this descriptor's String,
                    // String order.
                    __args [1] = new JniArgumentValue (token_local);
                    __args [2] = new JniArgumentValue (expiryDate_local);
                    __args [3] = new JniArgumentValue ((object) cardDisplay == null ? IntPtr.Zero : ((global::Java.Lang.Object) cardDisplay).Handle);
                    __args [4] = new JniArgumentValue ((object) confirmationPrompt == null ? IntPtr.Zero : ((global::Java.Lang.Object) confirmationPrompt).Handle);
                    __args [5] = new JniArgumentValue (paymentRegistration == null ? IntPtr.Zero : ((global::Java.Lang.Object) paymentRegistration).Handle);
                    // Non-virtual call on this Companion with the CardDisplay/TokenizedCardPrompt
                    // descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("cardTokenPayment.(Landroid/util/Pair;Ljava/lang/String;Ljava/lang/String;Leu/nets/pia/wallets/CardDisplay;Leu/nets/pia/wallets/TokenizedCardPrompt;Leu/nets/pia/card/CardTokenPaymentRegistration;)Leu/nets/pia/card/CardProcess$TokenizedCardPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.TokenizedCardPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // The strings are released first, then the four wrapper arguments.
                    JNIEnv.DeleteLocalRef (token_local);
                    JNIEnv.DeleteLocalRef (expiryDate_local);
                    GC.KeepAlive (merchantIDAndEnvironmentPair);
                    GC.KeepAlive (cardDisplay);
                    GC.KeepAlive (confirmationPrompt);
                    GC.KeepAlive (paymentRegistration);
                }
            }

            /// <summary>
            /// Companion form of the two-argument cardTokenization: a Pair and a
            /// CardTokenizationRegistration, returning a CardProcess.CardTokenization, or null.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("cardTokenization", "(Landroid/util/Pair;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Card.CardProcess.CardTokenization? CardTokenization (global::Android.Util.Pair? p0, global::EU.Nets.Pia.Card.ICardTokenizationRegistration? p1)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    __args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                    // Non-virtual call on this Companion.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("cardTokenization.(Landroid/util/Pair;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardTokenization> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    GC.KeepAlive (p0);
                    GC.KeepAlive (p1);
                }
            }

            /// <summary>
            /// Companion form of the Set-taking cardTokenization. The excluded schemes travel as a
            /// Java Set built from the collection.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("cardTokenization", "(Landroid/util/Pair;Ljava/util/Set;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Card.CardProcess.CardTokenization? CardTokenization (global::Android.Util.Pair? merchantIDAndEnvironmentPair, global::System.Collections.Generic.ICollection<global::EU.Nets.Pia.Card.CardScheme>? excludedCardSchemeSet, global::EU.Nets.Pia.Card.ICardTokenizationRegistration? cardTokenizationRegistration)
            {
                // Method-owned Set reference, created before the try.
                var excludedCardSchemeSet_local = JavaSet<global::EU.Nets.Pia.Card.CardScheme>.ToLocalJniHandle (excludedCardSchemeSet);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue ((object) merchantIDAndEnvironmentPair == null ? IntPtr.Zero : ((global::Java.Lang.Object) merchantIDAndEnvironmentPair).Handle);
                    __args [1] = new JniArgumentValue (excludedCardSchemeSet_local);
                    __args [2] = new JniArgumentValue (cardTokenizationRegistration == null ? IntPtr.Zero : ((global::Java.Lang.Object) cardTokenizationRegistration).Handle);
                    // Non-virtual call with the descriptor that takes the Set in the middle.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("cardTokenization.(Landroid/util/Pair;Ljava/util/Set;Leu/nets/pia/card/CardTokenizationRegistration;)Leu/nets/pia/card/CardProcess$CardTokenization;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Card.CardProcess.CardTokenization> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // The Set reference is deleted on every path.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (excludedCardSchemeSet_local);
                    GC.KeepAlive (merchantIDAndEnvironmentPair);
                    GC.KeepAlive (excludedCardSchemeSet);
                    GC.KeepAlive (cardTokenizationRegistration);
                }
            }

            /// <summary>
            /// Companion form of the three-argument mobilePay. Its parameter names, presenter,
            /// listener and redirectReceiverActivityClass, match the WalletPayment getters
            /// Presenter, Listener and RedirectReceiverActivityClass. A null presenter or class
            /// still reaches Java as null despite the non-nullable annotation.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("mobilePay", "(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? MobilePay (global::EU.Nets.Pia.Wallets.Presenter presenter, global::EU.Nets.Pia.Wallets.IMobileWalletListener? listener, global::Java.Lang.Class redirectReceiverActivityClass)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue ((object) presenter == null ? IntPtr.Zero : ((global::Java.Lang.Object) presenter).Handle);
                    // The listener must be a Java.Lang.Object subclass, or the cast throws before
                    // the call.
                    __args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                    __args [2] = new JniArgumentValue ((object) redirectReceiverActivityClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) redirectReceiverActivityClass).Handle);
                    // Non-virtual call on this Companion keyed on mobilePay with the
                    // Presenter/listener/Class descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("mobilePay.(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    GC.KeepAlive (presenter);
                    GC.KeepAlive (listener);
                    GC.KeepAlive (redirectReceiverActivityClass);
                }
            }

            /// <summary>
            /// Companion form of Activity-based mobilePay. presenterListener must be an Activity
            /// that also implements MobileWalletListener, as the recorded bounds state, and the
            /// managed type does not check it.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("mobilePay", "(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends android.app.Activity & eu.nets.pia.wallets.MobileWalletListener"})]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? MobilePay (global::Java.Lang.Object? presenterListener)
            {
                // Method-owned local reference to the argument, deleted in the finally.
                var presenterListener_local = JNIEnv.ToLocalJniHandle (presenterListener);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (presenterListener_local);
                    // Non-virtual call with the Activity descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("mobilePay.(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (presenterListener_local);
                    GC.KeepAlive (presenterListener);
                }
            }

            /// <summary>
            /// Companion form of mobilePayWithFragment. The argument must be an androidx Fragment
            /// that implements MobileWalletListener.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("mobilePayWithFragment", "(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"PresenterListener extends androidx.fragment.app.Fragment & eu.nets.pia.wallets.MobileWalletListener"})]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? MobilePayWithFragment (global::Java.Lang.Object? presenterListener)
            {
                // Method-owned local reference to the fragment.
                var presenterListener_local = JNIEnv.ToLocalJniHandle (presenterListener);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (presenterListener_local);
                    // Non-virtual call to mobilePayWithFragment on this Companion.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("mobilePayWithFragment.(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (presenterListener_local);
                    GC.KeepAlive (presenterListener);
                }
            }

            /// <summary>
            /// Companion form of three-argument swish. It has the same parameters and handling as
            /// the Companion's three-argument mobilePay; only the Java method name differs.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("swish", "(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Swish (global::EU.Nets.Pia.Wallets.Presenter presenter, global::EU.Nets.Pia.Wallets.IMobileWalletListener? listener, global::Java.Lang.Class redirectReceiverActivityClass)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue ((object) presenter == null ? IntPtr.Zero : ((global::Java.Lang.Object) presenter).Handle);
                    __args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                    __args [2] = new JniArgumentValue ((object) redirectReceiverActivityClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) redirectReceiverActivityClass).Handle);
                    // Non-virtual call keyed on swish.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("swish.(Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    GC.KeepAlive (presenter);
                    GC.KeepAlive (listener);
                    GC.KeepAlive (redirectReceiverActivityClass);
                }
            }

            /// <summary>
            /// Companion form of Activity-based swish, with the same Activity-plus-listener bound.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("swish", "(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends android.app.Activity & eu.nets.pia.wallets.MobileWalletListener"})]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Swish (global::Java.Lang.Object? presenterListener)
            {
                // Method-owned local reference, released in the finally.
                var presenterListener_local = JNIEnv.ToLocalJniHandle (presenterListener);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (presenterListener_local);
                    // Non-virtual call with the Activity descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("swish.(Landroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (presenterListener_local);
                    GC.KeepAlive (presenterListener);
                }
            }

            /// <summary>
            /// Companion form of swishWithFragment. It records both the Activity-bounded type
            /// parameter and the Fragment-plus-listener bound.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("swishWithFragment", "(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends androidx.fragment.app.Fragment & eu.nets.pia.wallets.MobileWalletListener"})]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? SwishWithFragment (global::Java.Lang.Object? presenterListener)
            {
                // Method-owned local reference to the fragment argument.
                var presenterListener_local = JNIEnv.ToLocalJniHandle (presenterListener);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (presenterListener_local);
                    // Non-virtual call to swishWithFragment.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("swishWithFragment.(Landroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (presenterListener_local);
                    GC.KeepAlive (presenterListener);
                }
            }

            /// <summary>
            /// Companion form of three-argument vipps: isTest, presenter and listener, with no
            /// activity class. isTest is forwarded as a JNI boolean and used only in Java.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("vipps", "(ZLeu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Vipps (bool isTest, global::EU.Nets.Pia.Wallets.Presenter presenter, global::EU.Nets.Pia.Wallets.IMobileWalletListener? listener)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    // The boolean fills the first slot by value, so it needs no cleanup.
                    __args [0] = new JniArgumentValue (isTest);
                    __args [1] = new JniArgumentValue ((object) presenter == null ? IntPtr.Zero : ((global::Java.Lang.Object) presenter).Handle);
                    __args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                    // Non-virtual call; the descriptor starts with Z.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("vipps.(ZLeu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    GC.KeepAlive (presenter);
                    GC.KeepAlive (listener);
                }
            }

            /// <summary>
            /// Companion form of Activity-based vipps: isTest plus an Activity that implements
            /// MobileWalletListener.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("vipps", "(ZLandroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends android.app.Activity & eu.nets.pia.wallets.MobileWalletListener"})]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Vipps (bool isTest, global::Java.Lang.Object? presenterListener)
            {
                // Method-owned local reference to the Activity argument.
                var presenterListener_local = JNIEnv.ToLocalJniHandle (presenterListener);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue (isTest);
                    __args [1] = new JniArgumentValue (presenterListener_local);
                    // Non-virtual call with the (ZLandroid/app/Activity;) descriptor.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("vipps.(ZLandroid/app/Activity;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (presenterListener_local);
                    GC.KeepAlive (presenterListener);
                }
            }

            /// <summary>
            /// Companion form of vippsWithFragment: isTest plus an androidx Fragment that
            /// implements MobileWalletListener.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("vippsWithFragment", "(ZLandroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"RedirectReceiverActivity extends android.app.Activity", "PresenterListener extends androidx.fragment.app.Fragment & eu.nets.pia.wallets.MobileWalletListener"})]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? VippsWithFragment (bool isTest, global::Java.Lang.Object? presenterListener)
            {
                // Method-owned local reference to the fragment.
                var presenterListener_local = JNIEnv.ToLocalJniHandle (presenterListener);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue (isTest);
                    __args [1] = new JniArgumentValue (presenterListener_local);
                    // Non-virtual call to vippsWithFragment on this Companion.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("vippsWithFragment.(ZLandroidx/fragment/app/Fragment;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (presenterListener_local);
                    GC.KeepAlive (presenterListener);
                }
            }

        }

        [global::Android.Runtime.RegisterAttribute ("eu/nets/pia/wallets/PaymentProcess$WalletPayment", DoNotGenerateAcw=true)]
        public sealed partial class WalletPayment : global::EU.Nets.Pia.Wallets.PaymentProcess
        {
            /// <summary>
            /// WalletPayment wraps the nested Java class PaymentProcess$WalletPayment and derives
            /// from PaymentProcess. Every wallet method above returns it. This member hides the
            /// base class_ref so lookups through this type resolve to the nested class.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Gives the base this type's own _members, so inherited calls resolve against the
            /// WalletPayment class and not PaymentProcess.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The default JniPeerMembers is only used for invoking inherited members.")]
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// WalletPayment's class handle, taken from the same _members as class_ref.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Compatibility with existing behavior.")]
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Managed type paired with the WalletPayment class handle.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Compatibility with existing behavior.")]
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Member table for the WalletPayment class. The constructor, getters, component
            /// methods and Copy all look up their Java methods through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("eu/nets/pia/wallets/PaymentProcess$WalletPayment", typeof (global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment));

            /// <summary>
            /// Wraps an existing Java WalletPayment reference and chains to PaymentProcess's
            /// protected handle constructor. The transfer value decides who owns the reference.
            /// </summary>
            internal WalletPayment(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java WalletPayment from a MobileWallet, a Presenter, a
            /// MobileWalletListener and a Class, in that order. The four getters below read the
            /// same types back. Presenter and Class are annotated non-nullable, yet a null one is
            /// still sent as IntPtr.Zero.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref constructors. See https://github.com/xamarin/xamarin-android/issues/6129")]
            [global::Android.Runtime.RegisterAttribute (".ctor", "(Leu/nets/pia/wallets/MobileWallet;Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)V", "")]
            public unsafe WalletPayment (global::EU.Nets.Pia.Wallets.MobileWallet? p0, global::EU.Nets.Pia.Wallets.Presenter p1, global::EU.Nets.Pia.Wallets.IMobileWalletListener? p2, global::Java.Lang.Class p3)
                : base (
                    IntPtr.Zero,
                    JniHandleOwnership.DoNotTransfer)
            {

                // An already bound handle means the Java object exists, so no second one is
                // created.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // The finally keeps all four argument wrappers alive through creation.
                try {
                    // Four slots, in constructor descriptor order.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                    __args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    __args [1] = new JniArgumentValue ((object) p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                    // The listener must derive from Java.Lang.Object, or this cast throws before
                    // any Java object is created.
                    __args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                    __args [3] = new JniArgumentValue ((object) p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
                    // Starts creating the Java object with the four-argument constructor
                    // signature, for this wrapper's runtime type.
                    var __r = _members.InstanceMethods.StartCreateInstance ("(Leu/nets/pia/wallets/MobileWallet;Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)V", GetType (), __args);
                    // Binds the new reference to this wrapper and adopts its local reference
                    // before the creation finishes.
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    // Finishes construction with the same signature and the same argument block.
                    _members.InstanceMethods.FinishCreateInstance ("(Leu/nets/pia/wallets/MobileWallet;Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)V", this, __args);
                } finally {
                    GC.KeepAlive (p0);
                    GC.KeepAlive (p1);
                    GC.KeepAlive (p2);
                    GC.KeepAlive (p3);
                }
            }

            /// <summary>
            /// Reads the listener through the Java getter. Each read is a separate non-virtual JNI
            /// call, and nothing is cached on the managed side. A null Java value comes back as
            /// null.
            /// </summary>
            public unsafe global::EU.Nets.Pia.Wallets.IMobileWalletListener? Listener {
                [global::Android.Runtime.RegisterAttribute ("getListener", "()Leu/nets/pia/wallets/MobileWalletListener;", "")]
                get {
                    const string __id = "getListener.()Leu/nets/pia/wallets/MobileWalletListener;";
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.IMobileWalletListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Reads the presenter through the Java getter, calling Java again on every access.
            /// </summary>
            public unsafe global::EU.Nets.Pia.Wallets.Presenter Presenter {
                [global::Android.Runtime.RegisterAttribute ("getPresenter", "()Leu/nets/pia/wallets/Presenter;", "")]
                get {
                    const string __id = "getPresenter.()Leu/nets/pia/wallets/Presenter;";
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.Presenter> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Reads the activity class through the Java getter, as a Java.Lang.Class wrapper, on
            /// every access.
            /// </summary>
            public unsafe global::Java.Lang.Class RedirectReceiverActivityClass {
                [global::Android.Runtime.RegisterAttribute ("getRedirectReceiverActivityClass", "()Ljava/lang/Class;", "")]
                get {
                    const string __id = "getRedirectReceiverActivityClass.()Ljava/lang/Class;";
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Reads the wallet through the Java getter; it is declared nullable, and a zero handle
            /// from Java gives null.
            /// </summary>
            public unsafe global::EU.Nets.Pia.Wallets.MobileWallet? Wallet {
                [global::Android.Runtime.RegisterAttribute ("getWallet", "()Leu/nets/pia/wallets/MobileWallet;", "")]
                get {
                    const string __id = "getWallet.()Leu/nets/pia/wallets/MobileWallet;";
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.MobileWallet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Calls Java component1. Its return type, MobileWallet, matches the constructor's
            /// first parameter; Component2 to Component4 match the second to fourth in the same
            /// way. Each is a non-virtual JNI call with no arguments.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("component1", "()Leu/nets/pia/wallets/MobileWallet;", "")]
            public unsafe global::EU.Nets.Pia.Wallets.MobileWallet? Component1 ()
            {
                const string __id = "component1.()Leu/nets/pia/wallets/MobileWallet;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.MobileWallet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Calls Java component2, typed as the Presenter like the second constructor parameter.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("component2", "()Leu/nets/pia/wallets/Presenter;", "")]
            public unsafe global::EU.Nets.Pia.Wallets.Presenter Component2 ()
            {
                const string __id = "component2.()Leu/nets/pia/wallets/Presenter;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.Presenter> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Calls Java component3, typed as the MobileWalletListener like the third constructor
            /// parameter.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("component3", "()Leu/nets/pia/wallets/MobileWalletListener;", "")]
            public unsafe global::EU.Nets.Pia.Wallets.IMobileWalletListener? Component3 ()
            {
                const string __id = "component3.()Leu/nets/pia/wallets/MobileWalletListener;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.IMobileWalletListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Calls Java component4, typed as java.lang.Class like the fourth constructor
            /// parameter.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("component4", "()Ljava/lang/Class;", "")]
            public unsafe global::Java.Lang.Class Component4 ()
            {
                const string __id = "component4.()Ljava/lang/Class;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Calls Java copy on this object with a wallet, presenter, listener and class, and
            /// wraps the WalletPayment that Java returns. The types follow the same order as the
            /// constructor. All four are passed exactly as given, with no defaults filled in here,
            /// so to keep a current value the caller must read it through a getter and pass it back
            /// in.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute ("copy", "(Leu/nets/pia/wallets/MobileWallet;Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2046:UnrecognizedReflectionPattern",
                Justification = "Trimming doesn't currently support searching for by-ref methods. See https://github.com/xamarin/xamarin-android/issues/6129")]
            public unsafe global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment? Copy (global::EU.Nets.Pia.Wallets.MobileWallet? wallet, global::EU.Nets.Pia.Wallets.Presenter presenter, global::EU.Nets.Pia.Wallets.IMobileWalletListener? listener, global::Java.Lang.Class redirectReceiverActivityClass)
            {
                // The finally keeps every borrowed argument wrapper alive until copy returns.
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                    __args [0] = new JniArgumentValue ((object) wallet == null ? IntPtr.Zero : ((global::Java.Lang.Object) wallet).Handle);
                    __args [1] = new JniArgumentValue ((object) presenter == null ? IntPtr.Zero : ((global::Java.Lang.Object) presenter).Handle);
                    __args [2] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                    __args [3] = new JniArgumentValue ((object) redirectReceiverActivityClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) redirectReceiverActivityClass).Handle);
                    // Non-virtual call to copy; the return type in the descriptor is the nested
                    // Java WalletPayment class.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.(Leu/nets/pia/wallets/MobileWallet;Leu/nets/pia/wallets/Presenter;Leu/nets/pia/wallets/MobileWalletListener;Ljava/lang/Class;)Leu/nets/pia/wallets/PaymentProcess$WalletPayment;", this, __args);
                    // The returned reference is adopted by a new WalletPayment wrapper; a zero
                    // handle gives null.
                    return global::Java.Lang.Object.GetObject<global::EU.Nets.Pia.Wallets.PaymentProcess.WalletPayment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    GC.KeepAlive (wallet);
                    GC.KeepAlive (presenter);
                    GC.KeepAlive (listener);
                    GC.KeepAlive (redirectReceiverActivityClass);
                }
            }

        }
    }
}
