/*
 * Shows a Xamarin.Forms page whose XAML bindings read from a view model built from the product
 * given to its constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.ViewModels.RentSpace;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Views.RentSpace
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SpaceQuantitySelection : ContentPage
	{

		public SpaceQuantitySelectionViewModel model { get; set; }
		public SpaceQuantitySelection(RentingSpaceProduct product)
		{
			InitializeComponent();
			model = new SpaceQuantitySelectionViewModel(product);
			// Assigning model afterwards through its setter leaves this binding context unchanged.
			this.BindingContext = model;
		}

	}
}
