/*
 * Code-behind for a Xamarin.Forms content page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashLangSelection : ContentPage
    {
        public DashLangSelection()
        {
            // Builds the XAML-defined controls, so any code using them must come after this call.
            InitializeComponent();
        }
    }
}
