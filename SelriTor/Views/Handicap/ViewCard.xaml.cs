/*
 * Builds a compiled XAML page whose bindings read from a new ViewCardViewModel.
 */
using SelriTor.ViewModels.Handicap;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SelriTor.Views.Handicap
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewCard : ContentPage
    {
        public ViewCard()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so page state isn't shared between
            // instances.
            BindingContext = new ViewCardViewModel();
        }
        
    }
}
