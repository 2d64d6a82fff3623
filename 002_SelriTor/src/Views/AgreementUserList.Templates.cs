using Xamarin.Forms;

namespace SelriTor.Views
{
    /// <summary>
    /// The template loaders that InitializeComponent (AgreementUserList.2) names, bridged to the empty view of
    /// AgreementUserList.3 and the user card of AgreementUserList.4.
    /// </summary>
    public partial class AgreementUserList : ContentPage
    {
        private object LoadEmptyViewTemplate() => CreateNoDataTemplate().CreateContent();

        private object LoadUserItemTemplate() => LoadDataTemplate();
    }
}
