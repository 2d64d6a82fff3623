/*
 * Builds the page's placeholder template: a centered, dark grey label showing the localized
 * no-data text.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging
{
    public partial class ChargingSessions : ContentPage
    {
        private DataTemplate CreateNoDataTemplate()
        {
            // The factory lambda runs on each instantiation of the template, so every consumer
            // gets its own new Label rather than sharing one view instance.
            return new DataTemplate(() => new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = SelriTorResource.NoData,
                FontSize = 22,
                TextColor = Color.FromRgb(37, 35, 35),
                FontFamily = "OpenSans",
                Margin = new Thickness(20)
            });
        }
    }
}
