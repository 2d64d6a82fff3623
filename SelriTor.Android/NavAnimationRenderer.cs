using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Android.Content;
using System.Threading.Tasks;

namespace SelriTor.Droid
{
    /// <summary>
    /// Navigation page renderer that makes every push and pop non-animated, whatever the caller
    /// asked for.
    /// </summary>
    public class NavAnimationRenderer : NavigationPageRenderer
    {
        public NavAnimationRenderer(Context context) : base(context)
        {
            
        }

       /// <summary>
       /// The animated argument is ignored, so a push is never animated.
       /// </summary>
       protected override Task<bool> OnPushAsync(Page view, bool animated)
        {
            //Use the animated: false parameter to disable native animations
            return base.OnPushAsync(view, false);
        }

        /// <summary>
        /// Pops are forced to be non-animated in the same way.
        /// </summary>
        protected override Task<bool> OnPopViewAsync(Page page, bool animated)
        {
            //Use the animated: false parameter to disable native animations
            return base.OnPopViewAsync(page, false);
        }

        /// <summary>
        /// Popping to the root is also forced to be non-animated.
        /// </summary>
        protected override Task<bool> OnPopToRootAsync(Page page, bool animated)
        {
            //Use the animated: false parameter to disable native animations
            return base.OnPopToRootAsync(page, false);
        }
    }
}
