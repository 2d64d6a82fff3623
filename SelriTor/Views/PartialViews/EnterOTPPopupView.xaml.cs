/*
 * Code-behind that builds this view from its XAML, compiled at build time.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterOTPPopupView : ContentView
    {
        public EnterOTPPopupView()
        {
            // Creates the XAML-declared child elements; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
