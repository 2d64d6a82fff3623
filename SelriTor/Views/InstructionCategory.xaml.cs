/*
 * Code-behind for a Xamarin.Forms page whose layout comes entirely from its compiled XAML.
 */
using FFImageLoading.Forms;
using SelriTor.ViewModels;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Essentials.Permissions;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstructionCategory : ContentPage
    {
        public InstructionCategory()
        {
            // Builds the page's controls from the XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
