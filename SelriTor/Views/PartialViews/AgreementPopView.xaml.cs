/*
 * Xamarin.Forms content view with no logic of its own; its layout comes from the paired XAML,
 * compiled at build time.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementPopView : ContentView
    {
        public AgreementPopView()
        {
            // Builds the XAML-declared children, so named elements are only usable after this
            // call.
            InitializeComponent();
        }
    }
}
