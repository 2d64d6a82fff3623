/*
 * Code-behind for a XAML-defined content view that adds no behaviour of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentSucessfullPop : ContentView
	{
		public PaymentSucessfullPop()
		{
			// Builds the view's elements from the compiled XAML.
			InitializeComponent();
		}
	}
}
