/*
 * Content view whose XAML layout is compiled at build time; the constructor only loads that
 * layout.
 */
namespace SelriTor.Views.PartialViews {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ActivateEmailErrorPopupView : Xamarin.Forms.ContentView {
        
        public ActivateEmailErrorPopupView() {
            // Builds the controls declared in the paired XAML; without this call the view shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
