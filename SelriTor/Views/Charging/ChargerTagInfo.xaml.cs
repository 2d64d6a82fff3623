/*
 * Page code-behind that loads its compiled XAML, then creates its own view model and binds the
 * page to it.
 */
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargerTagInfo : ContentPage
    {
        ChargerTagInfoViewModel model;
        public ChargerTagInfo()
        {
            InitializeComponent();
             model = new ChargerTagInfoViewModel();
            // Bindings declared in the XAML resolve against this model.
            BindingContext = model;
        }
    }
}
