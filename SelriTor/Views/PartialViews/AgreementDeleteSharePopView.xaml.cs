/*
 * A Xamarin.Forms content view whose layout comes from XAML that the XamlCompilation attribute
 * compiles ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementDeleteSharePopView : ContentView
    {
        public AgreementDeleteSharePopView()
        {
            // Builds the elements from the XAML, so named elements are null until this runs.
            InitializeComponent();
        }

        private void ertoDate_Focused(object sender, FocusEventArgs e)
        {

        }
    }
}
