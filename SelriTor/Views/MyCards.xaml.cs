using SelriTor.Controls;
using SelriTor.Helpers;
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCards : ContentPage
    {
        public MyCards()
        {
            // Builds the page's controls from its XAML, compiled at build time by the class
            // attribute; named elements exist only after this call.
            InitializeComponent();
        }
        /// <summary>
        /// Runs each time the page is shown, and does nothing beyond the base behaviour.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
