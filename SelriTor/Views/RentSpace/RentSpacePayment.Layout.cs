/*
 * Builds the rent-space payment page in code, with every part bound to the page's own view model.
 * The page has a header, a summary of spaces and price, an add-card button and a list of saved
 * cards. Below those come a terms check, return and buy buttons, and busy and result overlays. The
 * helpers read resources and bind tap commands.
 */
using SelriTor.Resources;
using SelriTor.ViewModels.RentSpace;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.RentSpace
{
    public partial class RentSpacePayment : ContentPage
    {
        /// <summary>
        /// Builds the whole view tree in code; the binding context is the page's own
        /// RentSpacePaymentViewModel, so every binding path below resolves against it.
        /// </summary>
        public RentSpacePayment()
        {
            InitializeComponent();
        }

        private static T Resource<T>(string key)
        {
            // Throws if the key is missing or holds a different type.
            return (T)Application.Current.Resources[key];
        }

        private static TapGestureRecognizer Tap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// Overlays are added to rootGrid last so they draw above the page content.
        /// </summary>
        private void InitializeComponent()
        {
            RentSpacePaymentViewModel = new RentSpacePaymentViewModel();
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = RentSpacePaymentViewModel;

            var rootGrid = new Grid { BackgroundColor = Color.White };

            var outerGrid = new Grid();
            Grid.SetRow(outerGrid, 0);
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var pageGrid = new Grid();
            Grid.SetRow(pageGrid, 0);
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header with product name and close button
            var header = new PancakeView
            {
                BackgroundColor = Resource<Color>("PrimaryColor"),
                Padding = new Thickness(15, 10, 15, 10),
                CornerRadius = new CornerRadius(0, 0, 12, 12)
            };
            Grid.SetRow(header, 0);

            var titleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 22,
                TextColor = Color.White
            };
            titleLabel.SetBinding(Label.TextProperty, "ProductSelected.Name");

            var closeImage = new Image
            {
                Source = "PopupClose",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 30,
                WidthRequest = 30
            };
            closeImage.GestureRecognizers.Add(Tap("BackCommand"));

            header.Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { titleLabel, closeImage }
            };
            pageGrid.Children.Add(header);

            var bodyFrame = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(15, 10),
                BackgroundColor = Resource<Color>("CustomeFramecolor"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bodyFrame, 1);

            var body = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            var content = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            // Summary: number of spaces and total price
            var summaryGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 20, 0, 0)
            };
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            var countSpan = new Span
            {
                TextColor = Resource<Color>("PrimaryColor"),
                FontSize = 30,
                FontAttributes = FontAttributes.Bold
            };
            countSpan.SetBinding(Span.TextProperty, "RentSpaceCount");

            var countLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        countSpan,
                        new Span { Text = " ", TextColor = Resource<Color>("TertiaryColor"), FontSize = 18 },
                        new Span { Text = SelriTorResource.RentSpaces, TextColor = Resource<Color>("TertiaryColor"), FontSize = 18 }
                    }
                }
            };

            var countStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children = { countLabel }
            };
            Grid.SetColumn(countStack, 0);
            Grid.SetRow(countStack, 0);
            summaryGrid.Children.Add(countStack);

            var amountSpan = new Span
            {
                TextColor = Resource<Color>("PrimaryColor"),
                FontSize = 30,
                FontAttributes = FontAttributes.Bold
            };
            amountSpan.SetBinding(Span.TextProperty, "TotalAmount");

            var priceLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = SelriTorResource.PriceInclVAT, TextColor = Resource<Color>("SecondaryColor"), FontSize = 18 },
                        new Span { Text = " ", TextColor = Resource<Color>("TertiaryColor"), FontSize = 18 },
                        amountSpan,
                        new Span { Text = " NOK", TextColor = Resource<Color>("SecondaryColor"), FontSize = 18 }
                    }
                }
            };

            var priceStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0),
                Children = { priceLabel }
            };
            Grid.SetColumn(priceStack, 0);
            Grid.SetRow(priceStack, 1);
            summaryGrid.Children.Add(priceStack);

            var divider = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Resource<Color>("PrimaryColor"),
                WidthRequest = 150,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(divider, 0);
            Grid.SetRow(divider, 2);
            summaryGrid.Children.Add(divider);

            content.Children.Add(summaryGrid);

            // Add card button
            var addCardButton = new PancakeView
            {
                Margin = new Thickness(0, 10),
                Padding = new Thickness(10),
                CornerRadius = new CornerRadius(0, 12, 12, 12),
                Border = new Border { Thickness = 1, Color = Resource<Color>("SecondaryColor") }
            };
            var addCardTap = Tap("AddCard");
            addCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            addCardButton.GestureRecognizers.Add(addCardTap);

            addCardButton.Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    new Image
                    {
                        Source = "addIcon",
                        Margin = new Thickness(0, 0, 10, 0),
                        HeightRequest = 40,
                        HorizontalOptions = LayoutOptions.StartAndExpand
                    },
                    new Label
                    {
                        Padding = new Thickness(0),
                        Text = SelriTorResource.AddCard,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 18,
                        TextColor = Resource<Color>("TertiaryColor"),
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }
                }
            };
            content.Children.Add(addCardButton);

            // Saved cards
            var paymentArea = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 0, 0)
            };
            paymentArea.Children.Add(new Label
            {
                Text = SelriTorResource.PayWith,
                FontAttributes = FontAttributes.Bold,
                TextColor = Resource<Color>("SecondaryColor"),
                FontSize = 18,
                Margin = new Thickness(15, 0, 0, 0)
            });

            CardScroll = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };

            var cardsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 0)
            };
            cardsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Cards");

            var cardTemplateLoader = new CardTemplateLoader();
            var cardTemplate = new DataTemplate(cardTemplateLoader.LoadDataTemplate);
            cardTemplateLoader.parentValues = new object[]
            {
                cardTemplate, cardsLayout, CardScroll, paymentArea, content, body, bodyFrame, pageGrid, outerGrid, rootGrid, this
            };
            cardTemplateLoader.root = this;
            BindableLayout.SetItemTemplate(cardsLayout, cardTemplate);

            CardScroll.Content = cardsLayout;
            paymentArea.Children.Add(CardScroll);
            content.Children.Add(paymentArea);

            // Terms acceptance
            var privacyRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0)
            };

            var checkedImage = new Image
            {
                Source = "checkedBox",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 20,
                WidthRequest = 20
            };
            checkedImage.SetBinding(VisualElement.IsVisibleProperty, "AcceptPrivacy");
            checkedImage.GestureRecognizers.Add(Tap("TogglePrivacy"));
            privacyRow.Children.Add(checkedImage);

            var uncheckedImage = new Image
            {
                Source = "uncheckedBox",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 20,
                WidthRequest = 20
            };
            uncheckedImage.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("AcceptPrivacy", converter: Resource<IValueConverter>("InvertedBoolConverter")));
            uncheckedImage.GestureRecognizers.Add(Tap("TogglePrivacy"));
            privacyRow.Children.Add(uncheckedImage);

            var termsLink = new Span
            {
                Text = SelriTorResource.TermConditionLink1,
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.None,
                CharacterSpacing = 1
            };
            termsLink.GestureRecognizers.Add(Tap("CommandURL1"));

            privacyRow.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Resource<Color>("DarkGray"),
                FontSize = 16,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = SelriTorResource.AgreementMsg2, CharacterSpacing = 1 },
                        termsLink
                    }
                }
            });
            content.Children.Add(privacyRow);

            // Return and buy buttons
            var buttonRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                MinimumHeightRequest = 44,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 10, 0, 0),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var returnButton = new PancakeView
            {
                HeightRequest = 100,
                WidthRequest = 120,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                CornerRadius = new CornerRadius(0, 18, 18, 18),
                Border = new Border { Color = Resource<Color>("SecondaryColor"), Thickness = 1 },
                Content = new Label
                {
                    Padding = new Thickness(0),
                    Text = SelriTorResource.Return,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18,
                    TextColor = Resource<Color>("SecondaryColor"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }
            };
            returnButton.GestureRecognizers.Add(Tap("BackCommand"));
            buttonRow.Children.Add(returnButton);

            var buyButton = new PancakeView
            {
                HeightRequest = 100,
                WidthRequest = 120,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Resource<Color>("PrimaryColor"),
                CornerRadius = new CornerRadius(0, 18, 18, 18),
                Border = new Border { Color = Resource<Color>("SecondaryColor"), Thickness = 1 },
                Content = new Label
                {
                    Padding = new Thickness(0),
                    Text = SelriTorResource.Buy,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18,
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }
            };
            buyButton.GestureRecognizers.Add(Tap("PayNowCommand"));
            buttonRow.Children.Add(buyButton);

            content.Children.Add(buttonRow);

            body.Children.Add(content);
            bodyFrame.Children.Add(body);
            pageGrid.Children.Add(bodyFrame);
            outerGrid.Children.Add(pageGrid);
            rootGrid.Children.Add(outerGrid);

            // Overlays
            var loadingView = new LoadingView();
            Grid.SetRow(loadingView, 0);
            loadingView.SetBinding(VisualElement.IsVisibleProperty, "LocalIsBusy");
            rootGrid.Children.Add(loadingView);

            var successPopup = new SuccessPopupView();
            Grid.SetRow(successPopup, 0);
            successPopup.SetBinding(VisualElement.IsVisibleProperty, "IsSuccessPopupView");
            rootGrid.Children.Add(successPopup);

            var errorPopup = new ErrorPopupView();
            Grid.SetRow(errorPopup, 0);
            errorPopup.SetBinding(VisualElement.IsVisibleProperty, "IsErrorPopupView");
            rootGrid.Children.Add(errorPopup);

            var paymentSuccessPopup = new PaymentSucessfullPop();
            Grid.SetRow(paymentSuccessPopup, 0);
            paymentSuccessPopup.SetBinding(VisualElement.IsVisibleProperty, "PaymentSuccess");
            rootGrid.Children.Add(paymentSuccessPopup);

            Content = rootGrid;
        }
    }
}
