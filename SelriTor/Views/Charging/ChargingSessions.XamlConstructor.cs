/*
 * Builds the charging sessions page from XAML that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.PancakeView;
using Xamarin.CommunityToolkit.Extensions;

using SelriTor.Controls;
using SelriTor.ViewModels.Charging;

namespace SelriTor.Views.Charging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargingSessions : ContentPage
    {
        public ChargingSessions()
        {
            // Loads the XAML markup; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
