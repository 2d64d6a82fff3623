/*
 * Constructing the page loads its XAML-defined layout through the generated InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    public partial class AddToAgreementCompanyUser : ContentPage
    {
        public AddToAgreementCompanyUser()
        {
            InitializeComponent();
        }
    }
}
