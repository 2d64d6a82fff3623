using SelriTor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardSelectionPage : ContentPage
    {
    }
}
