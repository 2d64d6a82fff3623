/*
 * Code-behind for a reusable Xamarin.Forms content view whose layout comes from XAML compiled at
 * build time.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsandAgreementPopView : ContentView
    {
        public TermsandAgreementPopView()
        {
            // Builds the XAML-defined child elements; elements named in the XAML stay null until
            // this runs.
            InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {

        }
    }
}
