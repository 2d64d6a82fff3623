/*
 * Code-behind for a compiled-XAML Xamarin.Forms page bound to its own AgreementListViewModel.
 */
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementList : ContentPage
    {
        public AgreementList()
        {
            InitializeComponent();
            // Each page constructs a fresh view model as its binding source.
            BindingContext = new AgreementListViewModel();
        }
    }
}
