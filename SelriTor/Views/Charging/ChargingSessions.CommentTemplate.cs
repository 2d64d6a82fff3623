/*
 * Builds the item template for the comment list on the charging sessions page. Each item becomes a
 * tappable container holding two rounded cards that show the item's Comment text. The item's
 * IsChecked value decides which card is visible, so the look follows the checked state without
 * rebuilding views. Colors and the converter come from a lookup that checks the page's resources
 * before the application's.
 */
using SelriTor.Resources;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging
{
    public partial class ChargingSessions : ContentPage
    {
        private DataTemplate CreateCommentTemplate()
        {
            // The factory runs for each realized item, so every item gets its own container,
            // gesture and pair of cards.
            return new DataTemplate(() =>
            {
                var container = new StackLayout
                {
                    Padding = new Thickness(3),
                    Margin = new Thickness(0)
                };
                // Runs the page's handler whenever the container receives a new item as its
                // binding context.
                container.BindingContextChanged += StackLayout_LayoutChanged;

                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "CheckBrickTag");
                // The "." path passes the bound item itself to that item's CheckBrickTag command.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                container.GestureRecognizers.Add(tapGesture);

                // Unchecked look: white card, secondary-colored text and a shadow blur of 3.
                var uncheckedCard = CreateCommentCard(
                    Color.White,
                    (Color)LookupStaticResource("SecondaryColor"),
                    3f);
                // Bound through the InvertedBoolConverter resource, while the checked card binds
                // IsChecked directly.
                uncheckedCard.SetBinding(
                    VisualElement.IsVisibleProperty,
                    "IsChecked",
                    converter: (IValueConverter)LookupStaticResource("InvertedBoolConverter"));
                container.Children.Add(uncheckedCard);

                var checkedCard = CreateCommentCard(
                    (Color)LookupStaticResource("PrimaryColor"),
                    Color.White,
                    5f);
                checkedCard.SetBinding(VisualElement.IsVisibleProperty, "IsChecked");
                container.Children.Add(checkedCard);

                return container;
            });
        }

        /// <summary>
        /// The two cards differ only in these three arguments. Tail truncation keeps long comments
        /// on one line.
        /// </summary>
        private PancakeView CreateCommentCard(Color backgroundColor, Color textColor, float shadowBlurRadius)
        {
            var commentLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                TextColor = textColor,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            commentLabel.SetBinding(Label.TextProperty, "Comment");

            var content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10, 15),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(content, 0);
            content.Children.Add(commentLabel);

            return new PancakeView
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = backgroundColor,
                CornerRadius = 18,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Shadow = new DropShadow
                {
                    Color = Color.FromHex("#262525"),
                    Offset = new Point(0, 1),
                    Opacity = 0.2f,
                    BlurRadius = shadowBlurRadius
                },
                Content = content
            };
        }

        /// <summary>
        /// A page resource wins over an application resource with the same key. Callers cast the
        /// result, so the stored value must have the expected type.
        /// </summary>
        private object LookupStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
