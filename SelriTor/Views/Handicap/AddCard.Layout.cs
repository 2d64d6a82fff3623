/*
 * Builds the handicap card form in code and binds it to a new AddCardViewModel. The form has two
 * photos with delete buttons, a photo picker, entries for card identity, valid-to date and license
 * plate, and an add button. Loading, success and error overlays share one root grid above the
 * form, and each is shown through a view-model flag. Resources come only from the application
 * dictionary.
 */
using SelriTor.Controls;
using SelriTor.Resources;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Border = Xamarin.Forms.PancakeView.Border;
using DropShadow = Xamarin.Forms.PancakeView.DropShadow;

namespace SelriTor.Views.Handicap {
    public partial class AddCard : ContentPage {
        /// <summary>
        /// These fields are assigned during InitializeComponent and stay null until it runs.
        /// </summary>
        private SelriTor.ViewModels.Handicap.AddCardViewModel AddCardViewModel;
        private Image Image1;
        private Image Image2;
        private BorderlessEntry CardIdentity;
        private BorderlessDatePicker TDate;
        private BorderlessEntry LicensePlate;

        /// <summary>
        /// Named elements are registered and assigned to fields before BindingContext is set, so
        /// bindings resolve against the view model.
        /// </summary>
        private void InitializeComponent() {
            var addCardViewModel = new SelriTor.ViewModels.Handicap.AddCardViewModel();

            var image1 = new Image { Source = "displayPhoto1", HeightRequest = 80d };
            var image2 = new Image { Source = "displayPhoto2", HeightRequest = 80d };

            var cardIdentity = new BorderlessEntry {
                Keyboard = Keyboard.Text,
                MaxLength = 100,
                Placeholder = SelriTorResource.CardIdentityExample,
                Style = (Style)StaticResource("EntryStyle"),
                Margin = EntryMargin()
            };
            cardIdentity.SetBinding(Entry.TextProperty, "CardIdentity");

            var tDate = new BorderlessDatePicker {
                FontFamily = "OpenSansRegular",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10d, 0d, 10d, 0d),
                Format = "dd/MM/yyyy"
            };
            tDate.SetBinding(DatePicker.DateProperty, "ValidToDate");

            var licensePlate = new BorderlessEntry {
                Keyboard = Keyboard.Text,
                MaxLength = 20,
                Placeholder = SelriTorResource.LicensePlateExample,
                Style = (Style)StaticResource("EntryStyle"),
                Margin = EntryMargin()
            };
            licensePlate.SetBinding(Entry.TextProperty, "LicensePlate");
            licensePlate.TextChanged += TypeLicensePlate;

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("AddCardViewModel", addCardViewModel);
            nameScope.RegisterName("Image1", image1);
            if (image1.StyleId == null) image1.StyleId = "Image1";
            nameScope.RegisterName("Image2", image2);
            if (image2.StyleId == null) image2.StyleId = "Image2";
            nameScope.RegisterName("CardIdentity", cardIdentity);
            if (cardIdentity.StyleId == null) cardIdentity.StyleId = "CardIdentity";
            nameScope.RegisterName("TDate", tDate);
            if (tDate.StyleId == null) tDate.StyleId = "TDate";
            nameScope.RegisterName("LicensePlate", licensePlate);
            if (licensePlate.StyleId == null) licensePlate.StyleId = "LicensePlate";

            AddCardViewModel = addCardViewModel;
            Image1 = image1;
            Image2 = image2;
            CardIdentity = cardIdentity;
            TDate = tDate;
            LicensePlate = licensePlate;

            NavigationPage.SetHasNavigationBar(this, false);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BindingContext = addCardViewModel;

            // Header
            var menuTap = new TapGestureRecognizer();
            menuTap.SetBinding(TapGestureRecognizer.CommandProperty, "MenuCmd");
            var menuButton = new StackLayout { Padding = new Thickness(15d) };
            Grid.SetRow(menuButton, 0);
            menuButton.GestureRecognizers.Add(menuTap);
            var menuIcon = new Image {
                Source = "menuIcon",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 30d,
                Margin = new Thickness(0d)
            };
            Grid.SetRow(menuIcon, 0);
            menuButton.Children.Add(menuIcon);

            var headerTitle = new Label {
                Text = SelriTorResource.HandicapCard,
                FontFamily = "OpenSansExtraBold",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22d,
                Margin = new Thickness(10d)
            };
            Grid.SetRow(headerTitle, 0);

            // Photos
            var deleteImage1 = new ImageButton { Source = "DeleteContainer", HeightRequest = 30d };
            deleteImage1.SetBinding(ImageButton.CommandProperty, "DeleteImage1");
            var photo1Layout = new AbsoluteLayout { HorizontalOptions = LayoutOptions.Center };
            Grid.SetColumn(photo1Layout, 0);
            photo1Layout.SetBinding(VisualElement.IsVisibleProperty, "ShowImage1");
            photo1Layout.Children.Add(image1);
            photo1Layout.Children.Add(deleteImage1);
            var photo1Container = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            Grid.SetColumn(photo1Container, 0);
            photo1Container.Children.Add(photo1Layout);

            var deleteImage2 = new ImageButton { Source = "DeleteContainer", HeightRequest = 30d };
            deleteImage2.SetBinding(ImageButton.CommandProperty, "DeleteImage2");
            var photo2Layout = new AbsoluteLayout { HorizontalOptions = LayoutOptions.Center };
            Grid.SetColumn(photo2Layout, 1);
            photo2Layout.SetBinding(VisualElement.IsVisibleProperty, "ShowImage2");
            photo2Layout.Children.Add(image2);
            photo2Layout.Children.Add(deleteImage2);
            var photo2Container = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            Grid.SetColumn(photo2Container, 1);
            photo2Container.Children.Add(photo2Layout);

            var photosGrid = new Grid { Padding = new Thickness(10d) };
            photosGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            photosGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            photosGrid.Children.Add(photo1Container);
            photosGrid.Children.Add(photo2Container);

            // Upload hint
            var uploadHint = new Label {
                Text = SelriTorResource.HandicapUploadImageText,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                FontFamily = "OpenSansBold",
                FontSize = 14d,
                TextColor = (Color)StaticResource("DarkGray")
            };
            uploadHint.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ImageError", converter: (IValueConverter)StaticResource("InvertedBoolConverter")));
            var uploadError = new Label {
                Text = SelriTorResource.HandicapUploadImageText,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                TextColor = Color.Red,
                FontSize = 14d
            };
            uploadError.SetBinding(VisualElement.IsVisibleProperty, "ImageError");
            var uploadSection = new StackLayout();
            uploadSection.SetBinding(VisualElement.IsVisibleProperty, "ShowPickPhoto");
            uploadSection.Children.Add(uploadHint);
            uploadSection.Children.Add(uploadError);

            // Pick photo button
            var choosePictureLabel = new Label {
                Text = SelriTorResource.ChoosePicture,
                FontSize = 18d,
                TextColor = (Color)StaticResource("PrimaryColor"),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var choosePictureContent = new StackLayout();
            choosePictureContent.Children.Add(choosePictureLabel);
            var pickPhotoTap = new TapGestureRecognizer();
            pickPhotoTap.SetBinding(TapGestureRecognizer.CommandProperty, "PickPhoto");
            var pickPhotoButton = new Xamarin.Forms.PancakeView.PancakeView {
                Margin = new Thickness(20d, 0d, 20d, 10d),
                CornerRadius = new CornerRadius(0d, 18d, 18d, 18d),
                BackgroundColor = Color.White,
                Padding = new Thickness(10d),
                VerticalOptions = LayoutOptions.Start,
                Shadow = CreateShadow(),
                Border = new Border { Color = (Color)StaticResource("SecondaryColor"), Thickness = 3 },
                Content = choosePictureContent
            };
            pickPhotoButton.SetBinding(VisualElement.IsEnabledProperty, "ShowPickPhoto");
            pickPhotoButton.GestureRecognizers.Add(pickPhotoTap);

            // Card identity
            var cardIdentityTitle = new Label {
                Text = SelriTorResource.CardIdentity,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                FontFamily = "OpenSansBold",
                FontSize = 17d,
                TextColor = (Color)StaticResource("DarkGray"),
                IsVisible = true
            };
            var cardIdentityContent = new StackLayout { Orientation = StackOrientation.Horizontal };
            cardIdentityContent.Children.Add(cardIdentity);
            var cardIdentityFrame = new Frame {
                Padding = new Thickness(0d),
                HasShadow = false,
                BorderColor = (Color)StaticResource("GrayBorderColor"),
                CornerRadius = 30f,
                Margin = new Thickness(0d, 0d, 0d, 0d),
                HeightRequest = 55d,
                Content = cardIdentityContent
            };
            var cardIdentityError = new Label {
                Text = SelriTorResource.CardIdentityErrorMsg,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                Style = (Style)StaticResource("ErrorStyle")
            };
            cardIdentityError.SetBinding(VisualElement.IsVisibleProperty, "CardIdentityError");
            var cardIdentitySection = new StackLayout { Padding = new Thickness(10d) };
            cardIdentitySection.Children.Add(cardIdentityTitle);
            cardIdentitySection.Children.Add(cardIdentityFrame);
            cardIdentitySection.Children.Add(cardIdentityError);

            // Valid to date
            var validToDateTitle = new Label {
                Text = SelriTorResource.ValidToDate,
                FontFamily = "OpenSansBold",
                FontSize = 17d,
                Style = (Style)StaticResource("LabelStyle"),
                TextColor = (Color)StaticResource("DarkGray"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.End
            };
            var calendarButton = new ImageButton {
                Source = "Calander.png",
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0d, 0d, 20d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 25d
            };
            calendarButton.SetBinding(ImageButton.CommandProperty, "SettingDate");
            calendarButton.Clicked += TDate_Clicked;
            var validToDateContent = new StackLayout { Orientation = StackOrientation.Horizontal };
            validToDateContent.Children.Add(tDate);
            validToDateContent.Children.Add(calendarButton);
            var validToDateFrame = new Frame {
                Padding = new Thickness(0d),
                HasShadow = false,
                BorderColor = (Color)StaticResource("GrayBorderColor"),
                CornerRadius = 30f,
                Margin = new Thickness(0d, 0d, 0d, 0d),
                HeightRequest = 55d,
                Content = validToDateContent
            };
            var validToDateError = new Label {
                Text = SelriTorResource.ValidToDateErrorMsg,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                Style = (Style)StaticResource("ErrorStyle")
            };
            validToDateError.SetBinding(VisualElement.IsVisibleProperty, "ValidToDateError");
            var validToDateSection = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10d)
            };
            validToDateSection.Children.Add(validToDateTitle);
            validToDateSection.Children.Add(validToDateFrame);
            validToDateSection.Children.Add(validToDateError);

            // License plate
            var licensePlateTitle = new Label {
                Text = SelriTorResource.LicensePlate,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                FontFamily = "OpenSansBold",
                FontSize = 17d,
                TextColor = (Color)StaticResource("DarkGray"),
                IsVisible = true
            };
            var licensePlateContent = new StackLayout { Orientation = StackOrientation.Horizontal };
            licensePlateContent.Children.Add(licensePlate);
            var licensePlateFrame = new Frame {
                Padding = new Thickness(0d),
                HasShadow = false,
                BorderColor = (Color)StaticResource("GrayBorderColor"),
                CornerRadius = 30f,
                Margin = new Thickness(0d, 0d, 0d, 0d),
                HeightRequest = 55d,
                Content = licensePlateContent
            };
            var dmvInfoLabel = new Label {
                FontFamily = "OpenSansBold",
                FontSize = 14d,
                TextColor = (Color)StaticResource("LightGray"),
                HorizontalOptions = LayoutOptions.Start
            };
            dmvInfoLabel.SetBinding(Label.TextProperty, "DMVInfo");
            var canBeChangedLabel = new Label {
                Text = SelriTorResource.CanBeChanged,
                Margin = new Thickness(10d, 0d, 0d, 0d),
                FontFamily = "OpenSansBold",
                FontSize = 14d,
                TextColor = (Color)StaticResource("DarkGray")
            };
            var licensePlateSection = new StackLayout { Padding = new Thickness(10d) };
            licensePlateSection.Children.Add(licensePlateTitle);
            licensePlateSection.Children.Add(licensePlateFrame);
            licensePlateSection.Children.Add(dmvInfoLabel);
            licensePlateSection.Children.Add(canBeChangedLabel);

            // Add card button
            var addCardLabel = new Label {
                Text = SelriTorResource.AddHandicapCard,
                FontSize = 24d,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var addCardTap = new TapGestureRecognizer();
            addCardTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddCard");
            var addCardButton = new Xamarin.Forms.PancakeView.PancakeView {
                Margin = new Thickness(20d),
                CornerRadius = new CornerRadius(0d, 18d, 18d, 18d),
                BackgroundColor = (Color)StaticResource("PrimaryColor"),
                Padding = new Thickness(20d),
                VerticalOptions = LayoutOptions.EndAndExpand,
                Shadow = CreateShadow(),
                Border = new Border { Color = (Color)StaticResource("SecondaryColor"), Thickness = 3 },
                Content = addCardLabel
            };
            addCardButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ShowCard", converter: (IValueConverter)StaticResource("InvertedBoolConverter")));
            addCardButton.GestureRecognizers.Add(addCardTap);

            // Form
            var formLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            formLayout.Children.Add(photosGrid);
            formLayout.Children.Add(uploadSection);
            formLayout.Children.Add(pickPhotoButton);
            formLayout.Children.Add(cardIdentitySection);
            formLayout.Children.Add(validToDateSection);
            formLayout.Children.Add(licensePlateSection);
            formLayout.Children.Add(addCardButton);

            var scrollView = new ScrollView {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0d),
                Content = formLayout
            };

            var contentLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0d)
            };
            contentLayout.Children.Add(scrollView);

            var contentFrame = new CustomFrame();
            contentFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30d, 30d, 0d, 0d));
            Grid.SetRow(contentFrame, 1);
            contentFrame.Margin = new Thickness(0d, 0d, 0d, 0d);
            contentFrame.Padding = new Thickness(0d);
            contentFrame.HasShadow = false;
            contentFrame.BackgroundColor = (Color)StaticResource("CustomeFramecolor");
            contentFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
            contentFrame.VerticalOptions = LayoutOptions.FillAndExpand;
            contentFrame.Content = contentLayout;

            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.Children.Add(menuButton);
            headerGrid.Children.Add(headerTitle);
            headerGrid.Children.Add(contentFrame);

            var mainGrid = new Grid { BackgroundColor = (Color)StaticResource("SecondaryColor") };
            Grid.SetRow(mainGrid, 0);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.Children.Add(headerGrid);

            // Overlays
            var loadingView = new LoadingView();
            Grid.SetRow(loadingView, 0);
            loadingView.SetBinding(VisualElement.IsVisibleProperty, "LocalIsBusy");

            var successPopupView = new SuccessPopupView();
            Grid.SetRow(successPopupView, 0);
            successPopupView.SetBinding(VisualElement.IsVisibleProperty, "IsSuccessPopupView");

            var errorPopupView = new ErrorPopupView();
            Grid.SetRow(errorPopupView, 0);
            errorPopupView.SetBinding(VisualElement.IsVisibleProperty, "IsErrorPopupView");

            var rootGrid = new Grid { BackgroundColor = Color.White };
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(loadingView);
            rootGrid.Children.Add(successPopupView);
            rootGrid.Children.Add(errorPopupView);

            Content = rootGrid;
        }

        private static object StaticResource(string key) {
            // Looks up the application-wide dictionary only, so the key must exist there before
            // this page is built; a missing key throws rather than falling back to page resources.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Left inset only: 20 on iOS and 15 on Android.
        /// </summary>
        private static Thickness EntryMargin() {
            if (Device.RuntimePlatform == Device.iOS)
                return new Thickness(20d, 0d, 0d, 0d);
            if (Device.RuntimePlatform == Device.Android)
                return new Thickness(15d, 0d, 0d, 0d);
            // Platforms other than iOS and Android get no left inset.
            return default(Thickness);
        }

        /// <summary>
        /// Shared by the pick-photo and add-card buttons.
        /// </summary>
        private static DropShadow CreateShadow() {
            return new DropShadow {
                Color = new Color(0d, 0d, 0d, 1d),
                Offset = new Point(0d, 2d),
                Opacity = 0.2f,
                BlurRadius = 3f
            };
        }
    }
}
