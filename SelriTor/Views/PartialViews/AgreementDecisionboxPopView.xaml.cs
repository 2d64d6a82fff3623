/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementDecisionboxPopView : ContentView
    {
        public AgreementDecisionboxPopView()
        {
            // Builds the XAML-defined child elements, so named elements are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
