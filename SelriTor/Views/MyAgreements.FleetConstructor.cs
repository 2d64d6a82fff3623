/*
 * Sets up the agreements page: stores MyVehicle in Globals, starts the geolocation service, and
 * asks the view model to refetch vehicles when DEB_Finished fires.
 */
using SelriTor.ViewModels;
using SelriTor.VUtils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAgreements : ContentPage
    {
		public MyAgreements()
		{
			InitializeComponent();
            Globals.MyAgreements = MyVehicle;
            GeoLocation.InitGeoService();
        }
        public void DEB_Finished(object sender, System.EventArgs e)
        {
            var vm = BindingContext as MyAgreementsViewModal;
            // When BindingContext is not a MyAgreementsViewModal, the handler does nothing.
            if (vm != null)
                vm.FetchVehicles(false, false);
        }
	}
}
