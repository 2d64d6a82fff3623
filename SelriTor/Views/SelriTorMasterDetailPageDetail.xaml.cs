using System;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelriTorMasterDetailPageDetail : ContentPage
{
	public SelriTorMasterDetailPageDetail()
	{
		// This also creates the GuestParkingViewModel binding context, so use vm only after it.
		InitializeComponent();
		// The counts and the pending terms come from the IndexData stored at the start of the main page.
		// (XamlC leaves the vm field unset, so the view model is read from the binding context.)
		GuestParkingViewModel model = (GuestParkingViewModel)BindingContext;
		IndexReponseModal indexData = JsonConvert.DeserializeObject<IndexReponseModal>(Helper.GetUserData("IndexData"));
		model.ParkingSession = Convert.ToString(indexData.UserParkingSessionHistoryCount);
		model.VehicleCount = Convert.ToString(indexData.UserAllVehicleCount);
		model.IsVisableTermsCondition = indexData.IsAcceptTermsConditionsPrivacyPolicy;
		model.GetAgreeMentt();
	}
}
