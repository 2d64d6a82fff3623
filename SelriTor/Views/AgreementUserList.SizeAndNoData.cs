/*
 * Sizes the agreement scroll area from the page height and builds the label template shown when
 * there is no data.
 */
using System;
using SelriTor.Resources;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    public partial class AgreementUserList : ContentPage
    {
        void containerSizeChanged(Object sender, EventArgs e)
        {
            
            var _size = base.Height;
            // The page's current height minus a fixed 225 is used each time this handler runs, so
            // a page 800 tall gives 575.
            AgreementScroll.HeightRequest = _size - 225;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        static DataTemplate CreateNoDataTemplate()
        {
            // The factory builds a new label, with the localized no-data text, each time the
            // template is instantiated.
            return new DataTemplate(() => new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = SelriTorResource.NoData,
                FontSize = 22,
                TextColor = Color.FromHex("#252323"),
                FontFamily = "OpenSans"
            });
        }
    }
}
