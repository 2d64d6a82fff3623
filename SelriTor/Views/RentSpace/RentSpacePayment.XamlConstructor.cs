/*
 * Constructs a Xamarin.Forms page whose content comes entirely from its compiled XAML markup.
 */
using MR.Gestures;
using SelriTor.Models.GlobalModels;
using SelriTor.ViewModels.RentSpace;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.RentSpace {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RentSpacePayment : Xamarin.Forms.ContentPage
    {
        public RentSpacePayment()
        {
            // Builds the XAML-defined element tree; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
