/*
 * Builds the view for one payment-card row in code rather than in XAML, and returns it as an
 * object, which suits the factory that a DataTemplate can take. Every binding resolves against the
 * row's binding context: CardImage, CardNumber, IsVisibleCheck, IsVisibleUnCheck and CheckCommand.
 * Tapping the card or either of its two icons runs the same CheckCommand, passing the row item
 * itself.
 */
using Xamarin.Forms;

namespace SelriTor.Views.RentSpace
{
    public partial class RentSpacePayment : ContentPage
    {
        object LoadDataTemplate()
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "CheckCommand");
            // The "." path binds to the binding context itself, so the command receives the whole
            // card item, not one of its properties.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var cardImage = new Image
            {
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center
            };
            cardImage.SetBinding(Image.SourceProperty, "CardImage");

            // TextColor is looked up in the page's own resources first and falls back to the
            // application's resources, so a page-level TertiaryColor overrides the app-wide one.
            var cardNumber = new Label
            {
                FontSize = 20,
                TextColor = (Color)(Resources.TryGetValue("TertiaryColor", out var tertiaryColor)
                    ? tertiaryColor
                    : Application.Current.Resources["TertiaryColor"]),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            cardNumber.SetBinding(Label.TextProperty, "CardNumber");

            var checkButton = new ImageButton
            {
                Source = new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("CheckNew.png") as Xamarin.Forms.ImageSource,
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
            };
            // The check and uncheck buttons share one slot at the row's end, and the item's two
            // visibility flags decide which icon shows.
            checkButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleCheck");
            checkButton.SetBinding(ImageButton.CommandProperty, "CheckCommand");
            checkButton.SetBinding(ImageButton.CommandParameterProperty, ".");

            var uncheckButton = new ImageButton
            {
                Source = new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("UncheckNew.png") as Xamarin.Forms.ImageSource,
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
            };
            uncheckButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleUnCheck");
            uncheckButton.SetBinding(ImageButton.CommandProperty, "CheckCommand");
            // Both icons, like the tap gesture, send the same command and parameter, so the icon
            // shown never changes what runs.
            uncheckButton.SetBinding(ImageButton.CommandParameterProperty, ".");

            // The outer view draws the rounded corners and the soft shadow, while the inner Frame
            // has no border or shadow of its own, so only one outline shows. The bottom margin of
            // 15 spaces consecutive rows.
            return new Xamarin.Forms.PancakeView.PancakeView
            {
                CornerRadius = 16,
                Margin = new Thickness(5, 0, 5, 15),
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                Shadow = new Xamarin.Forms.PancakeView.DropShadow()
                {
                    Color = new Color(0, 0, 0, 1),
                    Offset = new Xamarin.Forms.Point(0, 2),
                    Opacity = 0.2f,
                    BlurRadius = 3
                },
                GestureRecognizers = {
                        tapGesture
                    },
                Content = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    BorderColor = Color.Transparent,
                    HasShadow = false,
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0, 0, 0, 0),
                        Padding = new Thickness(10),
                        Children = {
                            cardImage,
                            cardNumber,
                            checkButton,
                            uncheckButton
                        },
                    }
                }
            };
        }
    }
}
