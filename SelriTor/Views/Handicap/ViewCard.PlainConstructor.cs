/*
 * Builds the ViewCard page, its XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Handicap
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewCard : ContentPage
    {
        public ViewCard()
        {
            // Creates the page's XAML-defined controls; named elements stay null until this runs.
            InitializeComponent ();
        }
    }
}
