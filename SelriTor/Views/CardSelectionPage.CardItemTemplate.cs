/*
 * Builds in code the visual tree for one card item: an image, a number label and a pair of check
 * and uncheck image buttons sit in a horizontal row, inside a borderless frame, inside a rounded
 * PancakeView with a drop shadow. Every binding is a path resolved against the item's binding
 * context. The two buttons and a tap anywhere on the tile all run the item's CheckCommand, with
 * the item itself as the parameter. The label color comes from FindStaticResource, which needs
 * parentValues to be assigned before LoadDataTemplate runs.
 */
namespace SelriTor.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;

    public partial class CardSelectionPage : ContentPage
    {
        private sealed partial class CardItemTemplate
        {
            /// <summary>
            /// Candidate owners of resource dictionaries, searched in array order, so an earlier
            /// entry's value shadows a later one with the same key. A null array makes the lookup
            /// throw.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call creates a fresh, unshared tile, so several items can use the template at
            /// once.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cardImage = new Image
                {
                    HeightRequest = 35D,
                    HorizontalOptions = LayoutOptions.Center
                };
                cardImage.SetBinding(Image.SourceProperty, "CardImage");

                var cardNumberLabel = new Label
                {
                    FontSize = 20D,
                    TextColor = (Color)FindStaticResource("LabelColor"),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                cardNumberLabel.SetBinding(Label.TextProperty, "CardNumber");

                var checkButton = new ImageButton
                {
                    Source = ImageSource.FromFile("CheckNew.png"),
                    HeightRequest = 20D,
                    WidthRequest = 20D,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BackgroundColor = Color.Transparent
                };
                // Both buttons take the same slot at the row's end, and the item's two visibility
                // flags decide which icon shows. Either one runs the same command.
                checkButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleCheck");
                checkButton.SetBinding(ImageButton.CommandProperty, "CheckCommand");
                // The "." path binds the whole binding context, so the command gets the card item
                // itself.
                checkButton.SetBinding(ImageButton.CommandParameterProperty, ".");

                var uncheckButton = new ImageButton
                {
                    Source = ImageSource.FromFile("UncheckNew.png"),
                    HeightRequest = 20D,
                    WidthRequest = 20D,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BackgroundColor = Color.Transparent
                };
                uncheckButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleUnCheck");
                uncheckButton.SetBinding(ImageButton.CommandProperty, "CheckCommand");
                uncheckButton.SetBinding(ImageButton.CommandParameterProperty, ".");

                var cardRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0D, 0D, 0D, 0D),
                    Padding = new Thickness(10D)
                };
                cardRow.Children.Add(cardImage);
                cardRow.Children.Add(cardNumberLabel);
                cardRow.Children.Add(checkButton);
                cardRow.Children.Add(uncheckButton);

                var cardFrame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    BorderColor = Color.Transparent,
                    HasShadow = false,
                    Content = cardRow
                };

                var cardTile = new PancakeView
                {
                    CornerRadius = new CornerRadius(18),
                    Margin = new Thickness(5, 0, 5, 15),
                    Padding = new Thickness(0),
                    BackgroundColor = Color.White,
                    Shadow = new DropShadow
                    {
                        Color = new Color(0D, 0D, 0D, 1D),
                        Offset = new Point(0, 2),
                        Opacity = 0.2F,
                        BlurRadius = 3F
                    }
                };

                var tapGesture = new TapGestureRecognizer();
                // This is the same binding as on the buttons, so tapping the card's body works
                // like pressing whichever icon is visible.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "CheckCommand");
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                cardTile.GestureRecognizers.Add(tapGesture);

                cardTile.Content = cardFrame;
                return cardTile;
            }

            private object FindStaticResource(string key)
            {
                // Entries that are not VisualElements, or that lack a Resources dictionary, are
                // skipped. The first one that holds the key wins.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // Reached only when no parent has the key; the application's own dictionary is
                // then used directly.
                return Application.Current.Resources[key];
            }
        }
    }
}
