/*
 * Shows booking details by building the page from compiled XAML and binding it to a view model
 * made from the given parameters.
 */
using SelriTor.ViewModels.Booking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Booking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookingDetailPage : ContentPage
    {
        public BookingDetailPage(BookingDetailsNavigationParameters parameters)
        {
            InitializeComponent();
            // The view model gets this page's navigation stack along with the parameters.
            BindingContext = new BookingDetailPageViewModel(parameters, Navigation);
        }
    }
}
