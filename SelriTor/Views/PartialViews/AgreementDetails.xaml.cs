/*
 * Xamarin.Forms content view whose visual content comes entirely from its compiled XAML markup.
 */
using System.Net.Http;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementDetails : ContentView
    {
        public AgreementDetails()
        {
            // Builds the XAML-declared elements; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
