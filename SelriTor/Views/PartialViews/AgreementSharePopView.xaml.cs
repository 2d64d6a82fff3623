/*
 * Xamarin.Forms content view whose layout comes from compiled XAML, with handlers for a click and
 * a focus event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementSharePopView : ContentView
    {
        public AgreementSharePopView()
        {
            // Builds the XAML-declared controls, so it must run before any named element is
            // touched.
            InitializeComponent();
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {

        }

        private void ertoDate_Focused(object sender, FocusEventArgs e)
        {

        }
    }
}
