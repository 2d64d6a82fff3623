/*
 * Builds the row template for the saved-card list. Each row is a horizontal strip showing the card
 * image, the card number, and a check and an uncheck image. Taps on the row or on either mark run
 * the item's CheckCommand, with the item itself as the parameter.
 */
namespace SelriTor.Views
{
    using SelriTor.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Define a clase <see cref="CardSelectionPage"/>.
    /// </summary>
    public partial class CardSelectionPage : ContentPage
    {
        /// <summary>
        /// Crea la plantilla de cada tarjeta guardada.
        /// </summary>
        private static DataTemplate CreateSavedCardTemplate()
        {
            // The factory runs for each row created, so every row gets its own views and
            // recognizers. The bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                var cardTap = new TapGestureRecognizer();
                cardTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SavedCardModel.CheckCommand));
                // "." binds the whole item as the command parameter, so the command receives the
                // tapped card rather than one of its properties.
                cardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var cardImage = new Image();
                cardImage.SetBinding(Image.SourceProperty, nameof(SavedCardModel.CardImage));

                var cardNumber = new Label();
                cardNumber.SetBinding(Label.TextProperty, nameof(SavedCardModel.CardNumber));

                // Each mark gets its own recognizer instance instead of sharing cardTap, so taps
                // on the marks also run the same command.
                var checkTap = new TapGestureRecognizer();
                checkTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SavedCardModel.CheckCommand));
                checkTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var checkMark = new Image { Source = ImageSource.FromFile("CheckNew.png") };
                // Both marks are always in the layout; which one shows depends only on the two
                // bound visibility flags.
                checkMark.SetBinding(VisualElement.IsVisibleProperty, nameof(SavedCardModel.IsVisibleCheck));
                checkMark.GestureRecognizers.Add(checkTap);

                var unCheckTap = new TapGestureRecognizer();
                unCheckTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SavedCardModel.CheckCommand));
                unCheckTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var unCheckMark = new Image { Source = ImageSource.FromFile("UncheckNew.png") };
                unCheckMark.SetBinding(VisualElement.IsVisibleProperty, nameof(SavedCardModel.IsVisibleUnCheck));
                unCheckMark.GestureRecognizers.Add(unCheckTap);

                var content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { cardImage, cardNumber, checkMark, unCheckMark }
                };
                // The row-level recognizer lets a tap anywhere on the strip run the command, not
                // just a tap on the marks.
                content.GestureRecognizers.Add(cardTap);

                return new ViewCell { View = content };
            });
        }
    }
}
