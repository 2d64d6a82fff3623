/*
 * Code-behind for a compiled XAML content page whose constructor only builds the page from its
 * markup.
 */
using SelriTor.ViewModels.Handicap;
using Xamarin.Forms;
using SelriTor.App.Infrastructure;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Handicap
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ViewCard : ContentPage
    {
        public ViewCard()
        {
            // Creates the page's controls from the XAML, so named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
