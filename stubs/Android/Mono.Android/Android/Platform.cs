// Compile-only stand-in for the Android.* (and Java.IO) platform types of Mono.Android used by the Nets PiA binding (EU.Nets.Pia)
// and the Android head (SelriTor.Android), with the members they call only. Nothing here runs Java: calls that would
// reach it throw.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.IO
{
    public interface ISerializable : IJavaObject
    {
    }
}

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
    }

    public interface IParcelableCreator : IJavaObject
    {
    }

    public sealed class Parcel : Java.Lang.Object
    {
    }

    public enum ParcelableWriteFlags
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        /// <summary>
        /// Throws here, as do Intent.Data and the Activity and Application members below, where
        /// Mono.Android calls into Java; an override that calls base.OnCreate fails on this host.
        /// </summary>
        public static Uri Parse(string uriString) => throw JniPeerMembers.NoJava();

        public abstract string Scheme { get; }
    }
}

namespace Android.Util
{
    public sealed class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second) => throw JniPeerMembers.NoJava();
    }
}

namespace Android.Text
{
    public interface IInputFilter : IJavaObject
    {
    }

    public interface ITextWatcher : IJavaObject
    {
    }

    public interface INoCopySpan : IJavaObject
    {
    }

    public interface IEditable : IJavaObject
    {
    }

    public interface ISpanned : IJavaObject
    {
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Android.Net.Uri Data => throw JniPeerMembers.NoJava();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024,
    }

    public enum LaunchMode
    {
        SingleTask = 2,
    }
}

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        public virtual Android.Content.Intent Intent => throw JniPeerMembers.NoJava();

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) => throw JniPeerMembers.NoJava();

        protected virtual void OnNewIntent(Android.Content.Intent intent) => throw JniPeerMembers.NoJava();
    }

    public class Application : Android.Content.Context
    {
        public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual void OnCreate() => throw JniPeerMembers.NoJava();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        /// <summary>
        /// The actions are dropped here, unlike Mono.Android, whose attribute keeps them in its
        /// Actions property for the manifest.
        /// </summary>
        public IntentFilterAttribute(string[] actions)
        {
        }

        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }
}
