using Xamarin.Forms;

namespace SelriTor.Views
{
    /// <summary>
    /// The template loaders that InitializeComponent (AgreementUserList.Layout) names, bridged to the empty view of
    /// AgreementUserList.SizeAndNoData and the user card of AgreementUserList.UserItem.
    /// </summary>
    public partial class AgreementUserList : ContentPage
    {
        private object LoadEmptyViewTemplate() => CreateNoDataTemplate().CreateContent();

        private object LoadUserItemTemplate() => LoadDataTemplate();
    }
}
