/*
 * Builds a charging status page from its compiled XAML and gives the page a new view model that
 * its bindings read from.
 */
using FFImageLoading.Forms;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargingStatus : ContentPage
    {
        public ChargingStatus()
        {
            InitializeComponent();
            // Each page instance creates its own view model, and bindings declared in the XAML
            // update once this context is set.
            this.BindingContext = new ChargingStatusViewModel();
        }
    }
}
