/*
 * Shows a payment page for a rented-space product and quantity, passing both to a view model that
 * serves as the page's binding context.
 */
using SelriTor.APIServices.APIModels;
using SelriTor.ViewModels.RentSpace;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.RentSpace
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RentSpacePayment : ContentPage
    {
        RentSpacePaymentViewModel model;
        public RentSpacePayment(RentingSpaceProduct product, int NoOfRentSpace)
        {
            InitializeComponent();
            model = new RentSpacePaymentViewModel(product, NoOfRentSpace);
            // Bindings declared in the page's XAML resolve against this view model.
            BindingContext = model;
        }
    }
}
