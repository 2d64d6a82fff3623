/*
 * Declares a Xamarin.Forms content view whose layout comes from its XAML, compiled ahead of time.
 */
namespace SelriTor.Views.PartialViews {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DecisionboxMultiplePopView : global::Xamarin.Forms.ContentView {
        
        public DecisionboxMultiplePopView() {
            // Builds the XAML-defined children; without this call the view renders empty.
            this.InitializeComponent();
        }
    }
}
