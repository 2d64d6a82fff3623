/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in XAML compiled at build
 * time.
 */
using SelriTor.Controls;
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StopGuestParkingPopView : ContentView
    {
        public StopGuestParkingPopView()
        {
            // Builds the XAML-declared element tree; named child elements stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
