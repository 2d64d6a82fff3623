/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPopupView : ContentView
    {
        public ResetPasswordPopupView()
        {
            // Builds the controls declared in the paired XAML, so it runs before any named element
            // is used.
            InitializeComponent ();
        }
    }
}
