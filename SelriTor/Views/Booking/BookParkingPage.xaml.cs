/*
 * Code-behind for a Xamarin.Forms page that builds its XAML layout, then binds it to a booking
 * view model given the page's navigation object.
 */
using SelriTor.ViewModels.Booking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
#pragma warning disable CS0612

namespace SelriTor.Views.Booking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookParkingPage : ContentPage
    {
        public BookParkingPage()
        {
            InitializeComponent();
            // The page's XAML bindings resolve against this view model.
            BindingContext = new BookParkingPageViewModel(Navigation);
#pragma warning restore CS0612
        }
    }
}
