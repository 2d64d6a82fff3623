/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time and loaded by
 * the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementEditSharePopView : ContentView
    {
        public AgreementEditSharePopView()
        {
            // Must run first, because the elements named in the XAML stay null until it does.
            InitializeComponent();
        }

        private void ertoDate_Focused(object sender, FocusEventArgs e)
        {

        }
    }
}
