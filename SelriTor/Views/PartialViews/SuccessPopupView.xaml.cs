/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time and which only
 * builds its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessPopupView : ContentView
    {
        public SuccessPopupView()
        {
            // Creates the elements declared in the XAML, so the view stays empty without this
            // call.
            InitializeComponent();
        }


    }
}
