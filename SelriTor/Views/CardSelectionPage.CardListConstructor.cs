/*
 * Builds the card-selection screen: the constructor makes a fresh CardSelectionViewModel the
 * page's binding context and then gives the XAML-declared list a code-built item template. Each
 * list item is drawn as a rounded, shadowed card holding the card image, the card number and a
 * pair of check/uncheck image buttons. Every row view binds by property name to the list item, so
 * each item must expose CardImage, CardNumber, IsVisibleCheck, IsVisibleUnCheck and CheckCommand.
 */
using SelriTor.ViewModels.Cards;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardSelectionPage : ContentPage
    {
        /// <summary>
        /// Created once per page instance; the page and its bindings share this object for the
        /// page's lifetime.
        /// </summary>
        CardSelectionViewModel cardSelectionViewModel;

        public CardSelectionPage()
        {
            // Must run first: listviewCards comes from the XAML and is unset until
            // InitializeComponent has run.
            InitializeComponent();

            cardSelectionViewModel = new CardSelectionViewModel();
            this.BindingContext = cardSelectionViewModel;

            // The factory runs for each row view the list creates. Each view gets the list item as
            // its binding context, so the paths below resolve on the item, not on the page's view
            // model.
            listviewCards.ItemTemplate = new DataTemplate(() =>
            {
                var pancakeView = new Xamarin.Forms.PancakeView.PancakeView
                {
                    CornerRadius = 18,
                    Margin = new Thickness(5, 0, 5, 15),
                    Padding = new Thickness(0),
                    BackgroundColor = Color.White,
                    Shadow = new Xamarin.Forms.PancakeView.DropShadow
                    {
                        Color = Color.FromRgb(0, 0, 0),
                        Offset = new Point(0, 2),
                        Opacity = 0.2f,
                        BlurRadius = 3
                    }
                };

                // Tapping anywhere on the card runs the same command as the two buttons, so the
                // whole card acts as a toggle.
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "CheckCommand");
                // The "." path passes the bound list item itself as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                pancakeView.GestureRecognizers.Add(tapGestureRecognizer);

                var frame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    BorderColor = Color.Transparent,
                    HasShadow = false,
                };

                var stackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(10),
                };

                var logoImage = new Image { HeightRequest = 35,  HorizontalOptions=LayoutOptions.Center};
                logoImage.SetBinding(Image.SourceProperty, "CardImage");
                stackLayout.Children.Add(logoImage);

                var descriptionLabel = new Label
                {
                    FontSize = int.Parse("20"),
                    TextColor = (Color)Application.Current.Resources["LabelColor"],
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand, 
                };
                descriptionLabel.SetBinding(Label.TextProperty, "CardNumber");
                stackLayout.Children.Add(descriptionLabel);

                var checkButton = new ImageButton
                {
                    Source = ImageSource.FromFile("CheckNew.png"),
                    HeightRequest = 20,
                    WidthRequest = 20
                };
                // The two buttons share one slot at the right edge. Which image shows depends only
                // on the item's IsVisibleCheck and IsVisibleUnCheck values.
                checkButton.SetBinding(ImageButton.IsVisibleProperty, "IsVisibleCheck");
                checkButton.SetBinding(ImageButton.CommandProperty, "CheckCommand");
                checkButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                checkButton.HorizontalOptions = LayoutOptions.EndAndExpand;
                checkButton.BackgroundColor = Color.Transparent;
                stackLayout.Children.Add(checkButton);

                var unCheckButton = new ImageButton
                {
                    Source = ImageSource.FromFile("UncheckNew.png"),
                    HeightRequest = 20,
                    WidthRequest = 20
                };
                unCheckButton.SetBinding(ImageButton.IsVisibleProperty, "IsVisibleUnCheck");
                unCheckButton.SetBinding(ImageButton.CommandProperty, "CheckCommand");
                unCheckButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                unCheckButton.HorizontalOptions = LayoutOptions.EndAndExpand;
                unCheckButton.BackgroundColor = Color.Transparent;
                stackLayout.Children.Add(unCheckButton);

                // Nesting goes stack inside frame inside pancakeView, and the outer view is
                // returned as the row's root.
                frame.Content = stackLayout;
                pancakeView.Content = frame;
                return pancakeView;
            });
        }
    }
}
