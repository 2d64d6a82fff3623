/*
 * Code-behind for a parking-period page: it builds a view model from the navigation parameters and
 * this page's Navigation, binds it, and forwards pan gesture events to it, rotations to its rotate
 * handlers and taps to hiding and then showing an animated image.
 */
using SelriTor.ViewModels.PaidGuestParking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PaidGuestParking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParkingPeriod : ContentPage
    {
        private ParkingPeriodViewModel model;

        public ParkingPeriod(PaidGuestParkingNavigation parameters)
        {
            InitializeComponent();
            model = new ParkingPeriodViewModel(parameters, Navigation);
            // Set after the model exists so that XAML bindings resolve against it.
            BindingContext = model;
        }

        public void OnRotateHandle(object sender, MR.Gestures.PanEventArgs e)
        {
            model.OnRotateHandle(sender, e);
        }

        /// <summary>
        /// The event arguments are ignored.
        /// </summary>
        public void OnTapHandle(object sender, MR.Gestures.PanEventArgs e)
        {
            model.TriggerHideAnimatedImage();
        }

        public void OnFinishRotateHandle(object sender, MR.Gestures.PanEventArgs e)
        {
            model.OnFinishRotateHandle(sender, e);
        }

        public void OnFinishTapHandle(object sender, MR.Gestures.PanEventArgs e)
        {
            model.TriggerShowAnimatedImage();
        }
    }
}
