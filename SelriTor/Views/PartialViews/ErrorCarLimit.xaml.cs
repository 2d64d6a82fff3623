/*
 * Reusable Xamarin.Forms content view whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorCarLimit : ContentView {

        public ErrorCarLimit() {
            // Builds the XAML-declared content; without this call the view stays empty.
            this.InitializeComponent();
        }
    }
}
