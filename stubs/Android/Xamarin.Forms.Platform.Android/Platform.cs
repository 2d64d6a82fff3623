// Compile-only stand-in for Xamarin.Forms.Platform.Android (the MonoAndroid half of Xamarin.Forms): the
// members the Android head uses. Nothing here runs Android: the calls throw.
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        /// <summary>
        /// Throws here, unlike Xamarin.Forms, where Init sets up the Android platform;
        /// LoadApplication and the renderer's push and pop overrides below throw the same way.
        /// </summary>
        public static void Init(Context activity, Bundle bundle) => throw NoAndroid();

        internal static Exception NoAndroid()
        {
            return new PlatformNotSupportedException("Android is not available: compile-only stand-in of Xamarin.Forms.Platform.Android.");
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected void LoadApplication(Application application) => throw Forms.NoAndroid();
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer
    {
        public NavigationPageRenderer(Context context)
        {
        }

        protected virtual Task<bool> OnPushAsync(Page view, bool animated) => throw Forms.NoAndroid();

        protected virtual Task<bool> OnPopViewAsync(Page page, bool animated) => throw Forms.NoAndroid();

        protected virtual Task<bool> OnPopToRootAsync(Page page, bool animated) => throw Forms.NoAndroid();
    }
}
