/*
 * Code-behind for a Xamarin.Forms view with build-time compiled XAML; the constructor only loads
 * that markup.
 */
using SelriTor.Helpers;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DecisionboxPopView : ContentView {
        public DecisionboxPopView() {
            // Builds the elements declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
