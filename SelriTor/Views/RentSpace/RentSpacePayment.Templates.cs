using SelriTor.ViewModels.RentSpace;
using Xamarin.Forms;

namespace SelriTor.Views.RentSpace
{
    /// <summary>
    /// The named elements and the card template loader that InitializeComponent (RentSpacePayment.Layout) uses;
    /// the card row itself is LoadDataTemplate of RentSpacePayment.CardItem.
    /// </summary>
    public partial class RentSpacePayment : ContentPage
    {
        private RentSpacePaymentViewModel RentSpacePaymentViewModel;
        private ScrollView CardScroll;

        private sealed class CardTemplateLoader
        {
            internal object[] parentValues;
            internal RentSpacePayment root;

            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }
    }
}
