using SelriTor.Controls;
using SelriTor.ViewModels;
using Xamarin.Forms;

namespace SelriTor.Views
{
    /// <summary>
    /// The named elements and template loaders that InitializeComponent (GuestVehicleListPage.xaml.cs) and the
    /// item templates of the other pieces refer to, bridged to the template builders of the SearchAndZones,
    /// VehicleCard and GuestVehicleTemplate pieces.
    /// </summary>
    public partial class GuestVehivleListPage : ContentPage
    {
        private GuestVehivleListPage thispage;
        private GuestVehicleViewModal Gvm;
        private BorderlessEntry SearchList;
        private ScrollView guestVehiclesScroll;

        private DataTemplate CreateParkingTemplate() => CreateVehicleCardTemplate();

        private DataTemplate CreatePlannedParkingTemplate() => CreateGuestVehicleTemplate();

        private sealed class EmptyVehicleTemplate
        {
            internal GuestVehivleListPage root;

            internal object LoadDataTemplate() => root.CreateEmptyDataTemplate().CreateContent();
        }

        private sealed class VehicleItemTemplate
        {
            internal GuestVehivleListPage root;

            internal object LoadDataTemplate() => root.CreateZoneTemplate().CreateContent();
        }
    }
}
