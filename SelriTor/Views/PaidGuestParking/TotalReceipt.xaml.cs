/*
 * Builds the receipt page for a paid guest parking session, binding it to a view model that gets
 * the session and this page's navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.ViewModels.PaidGuestParking;

namespace SelriTor.Views.PaidGuestParking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotalReceipt : ContentPage
    {
        public TotalReceipt(PaidGuestParkingSession payGuestParkingInfo)
        {
            InitializeComponent();
            this.BindingContext = new TotalReceiptViewModel(this.Navigation, payGuestParkingInfo);
        }
    }
}
