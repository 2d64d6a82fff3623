/*
 * Xamarin.Forms page whose layout comes from its compiled XAML markup.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Language : ContentPage
    {
       
        public Language()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {

        }
    }

}
