/*
 * Backs a Xamarin.Forms content view whose layout is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RentalSpaceAgreementTerminate : ContentView
    {
        public RentalSpaceAgreementTerminate()
        {
            // Builds the elements declared in this view's XAML markup.
            InitializeComponent();
        }
    }
}
