/*
 * Page code-behind that creates its own view model at construction and makes it the data source
 * for the XAML bindings.
 */
using SelriTor.ViewModels.Handicap;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Handicap
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HandicapInfo : ContentPage
    {
        HandicapInfoViewModel model;
		public HandicapInfo ()
		{
			InitializeComponent ();
			model = new HandicapInfoViewModel();
			// Bindings declared in the XAML resolve against this view model once it is assigned
			// here.
			BindingContext = model;
		}
	}
}
