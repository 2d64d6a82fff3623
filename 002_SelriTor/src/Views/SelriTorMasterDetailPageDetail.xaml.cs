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
	}
}
