/*
 * Builds the page from its compiled XAML and binds it to a new view model given the incoming
 * parameters and this page's navigation.
 */
using SelriTor.ViewModels.PaidGuestParking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PaidGuestParking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleAmounts : ContentPage
    {
        public VehicleAmounts(PaidGuestParkingNavigation parameters)
        {
            InitializeComponent();
            // Set after InitializeComponent, so the bindings declared in the XAML already exist
            // and pick up this context.
            BindingContext = new VehicleAmountsViewModel(parameters, Navigation);
        }
       
    }
}
