/*
 * Code-behind for a reusable Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorPopupViewAddVehicle : ContentView
    {
        public ErrorPopupViewAddVehicle()
        {
            // Builds the view's content from its XAML, which does not exist before this call.
            InitializeComponent();
        }
    }
}
