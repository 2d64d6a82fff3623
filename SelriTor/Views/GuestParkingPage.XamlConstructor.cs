/*
 * Builds the guest parking page from its compiled XAML and binds it to a new
 * GuestParkingViewModel.
 */
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmHelpers;
using SelriTor.Behaviour;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Extensions;
using static SelriTor.ViewModels.GuestParkingViewModel;
using SelriTor.Resources;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuestParkingPage : ContentPage
    {
        public GuestParkingPage()
        {
            InitializeComponent();

            // Set after InitializeComponent, so the controls declared in XAML already exist; each
            // new page gets its own view model instance.
            BindingContext = new GuestParkingViewModel();
        }

    }
}
