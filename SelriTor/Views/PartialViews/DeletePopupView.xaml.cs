/*
 * Xamarin.Forms content view whose layout comes entirely from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeletePopupView : ContentView
    {
        public DeletePopupView()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
