/*
 * Code-behind for a reusable content view whose layout is declared in XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopupView : ContentView
    {
        public AlertPopupView()
        {
            // Builds the controls declared in the paired XAML; named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
