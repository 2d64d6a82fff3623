/*
 * Code-behind for a reusable Xamarin.Forms content view whose layout is defined in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPopupView : ContentView
    {
        public InformationPopupView()
        {
            // Builds the child controls from the compiled XAML.
            InitializeComponent();
        }
    }
}
