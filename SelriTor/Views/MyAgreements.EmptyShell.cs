using MR.Gestures;
using SelriTor.Models;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAgreements : ContentPage
    {
    }
}
