/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorPopupView : ContentView
    {
        public ErrorPopupView()
        {
            // Builds the controls declared in the XAML; without it the view shows nothing.
            InitializeComponent();
        }
    }
}
