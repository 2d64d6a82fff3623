/*
 * Code-behind for a XAML view compiled at build time; it only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordView
    {
        public ForgotPasswordView()
        {
            // Named XAML elements stay unset until this call.
            InitializeComponent();
        }
    }
}
