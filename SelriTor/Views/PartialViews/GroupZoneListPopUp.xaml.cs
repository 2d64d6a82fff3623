/*
 * Code-behind for a Xamarin.Forms view whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupZoneListPopUp : ContentView
    {
        public GroupZoneListPopUp()
        {
            // Builds the XAML-defined children; named element fields stay null until this runs.
            InitializeComponent();
        }
    }
}
