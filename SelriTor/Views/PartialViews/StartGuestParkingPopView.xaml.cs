/*
 * Code-behind for a compiled XAML content view. Its constructor builds the markup's elements
 * through InitializeComponent, which must run before those elements are used.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartGuestParkingPopView : ContentView
    {
        public StartGuestParkingPopView()
        {
            InitializeComponent();
        }
        private void PlanGuestStopSwitch_Toggled(object sender, ToggledEventArgs e)
        {

        }
    }
}
