/*
 * Code-behind for a compiled XAML content view whose constructor only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ActivateEmailPopupView : Xamarin.Forms.ContentView
    {
        public ActivateEmailPopupView ()
        {
            // Without this call, the controls declared in XAML are never created.
            InitializeComponent ();
        }
    }
}
