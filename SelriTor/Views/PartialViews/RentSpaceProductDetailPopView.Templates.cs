/*
 * Supplies two item templates for this partial view. One shows a centered "no data" message and
 * the other a rounded white card with the bound item as bold text. The templates are only stored
 * in fields, and each call to the factory builds a new control tree.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    public partial class RentSpaceProductDetailPopView : ContentView
    {
        /// <summary>
        /// The text comes from the localized resource, not from a binding, so every item rendered
        /// with this template shows the same message.
        /// </summary>
        private readonly DataTemplate ZoneTemplate = new DataTemplate(() =>
        {
            Label Title = new Label();
            Title.HorizontalTextAlignment = TextAlignment.Center;
            Title.Text = SelriTorResource.NoData;
            Title.FontSize = 22;
            Title.TextColor = Color.FromHex("#252323");
            Title.FontFamily = "OpenSans";
            Title.Margin = new Thickness(20);
            return Title;
        });

        private readonly DataTemplate ProductDetailTemplate = new DataTemplate(() =>
        {
            Xamarin.Forms.PancakeView.PancakeView View = new Xamarin.Forms.PancakeView.PancakeView();
            View.CornerRadius = 12;
            View.BackgroundColor = Color.White;
            View.Padding = 5;
            View.Margin = new Thickness(20, 5, 20, 0);
            // The resource is read each time a card is built, so "PrimaryColor" must already be in
            // the application resources by then. The negative Y offset moves the shadow upward.
            View.Shadow = new Xamarin.Forms.PancakeView.DropShadow
            {
                Color = (Color)Application.Current.Resources["PrimaryColor"],
                Offset = new Point(0, -2),
                Opacity = 0.2F,
                BlurRadius = 4,
            };

            Label Title = new Label();
            // The path "." binds to the whole item, so the item's string form becomes the text.
            Title.SetBinding(Label.TextProperty, new Binding("."));
            Title.HorizontalTextAlignment = TextAlignment.Center;
            Title.FontAttributes = FontAttributes.Bold;
            Title.TextColor = (Color)Application.Current.Resources["PrimaryColor"];
            View.Content = Title;

            return View;
        });
    }
}
