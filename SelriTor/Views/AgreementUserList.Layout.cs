/*
 * Builds the agreement user list page in code. It creates the view model and sets it as the
 * binding context, then adds a menu button, a bound title, users and vehicles tabs, a search entry
 * wired to SearchAgreementList, an add button, a count label, a loading indicator, a templated
 * list and an error popup.
 */
using System;
using SelriTor.Controls;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Resources;
using System.Linq;


namespace SelriTor.Views
{
    public partial class AgreementUserList : ContentPage
    {
        private ViewModels.AgreementUserListViewModel MyAgreements;
        private BorderlessEntry SearchList;
        private ScrollView AgreementScroll;
        private StackLayout ZoneListView;

        public AgreementUserList()
        {
            InitializeComponent();

            // These fields are only created inside InitializeComponent, so they must be set after
            // it runs.
            SearchList.StyleId = "SearchList";
            AgreementScroll.StyleId = "AgreementScroll";
            ZoneListView.StyleId = "ZoneListView";
        }

        private void InitializeComponent()
        {
            MyAgreements = new ViewModels.AgreementUserListViewModel();

            NavigationPage.SetHasNavigationBar(this, false);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BindingContext = MyAgreements;

            var rootGrid = new Grid { BackgroundColor = Color.White };

            var pageGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["PageBackGroundColor"]
            };
            Grid.SetRow(pageGrid, 0);
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var contentGrid = new Grid();
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var menuLayout = new StackLayout { Padding = new Thickness(15) };
            Grid.SetRow(menuLayout, 0);
            var menuTap = new TapGestureRecognizer();
            menuTap.SetBinding(TapGestureRecognizer.CommandProperty, "MenuCmd");
            menuLayout.GestureRecognizers.Add(menuTap);

            var menuImage = new Image
            {
                Source = ImageSource.FromFile("menuIcon"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 30,
                Margin = new Thickness(0)
            };
            Grid.SetRow(menuImage, 0);
            menuLayout.Children.Add(menuImage);
            contentGrid.Children.Add(menuLayout);

            var titleLabel = new Label
            {
                FontFamily = "OpenSansExtraBold",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22,
                Margin = new Thickness(10)
            };
            Grid.SetRow(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, "PageTitle");
            contentGrid.Children.Add(titleLabel);

            var mainFrame = new CustomFrame
            {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0),
                BackgroundColor = (Color)Application.Current.Resources["CustomeFramecolor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mainFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 30, 0, 0));
            Grid.SetRow(mainFrame, 1);

            var mainLayout = new StackLayout();

            var tabGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["PageBackGroundColor"],
                MinimumHeightRequest = 55
            };
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var usersTab = new CustomFrame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(15),
                HasShadow = false,
                BackgroundColor = (Color)Application.Current.Resources["CustomeFramecolor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            usersTab.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 0, 0, 0));
            Grid.SetRow(usersTab, 0);
            Grid.SetColumn(usersTab, 0);
            usersTab.Content = new Label
            {
                Text = SelriTorResource.Users,
                FontSize = 18,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                BackgroundColor = Color.Transparent
            };
            tabGrid.Children.Add(usersTab);

            var vehiclesTab = new CustomFrame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(15),
                HasShadow = false,
                BackgroundColor = Color.FromHex("#BDBEC1"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            vehiclesTab.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(0, 30, 0, 0));
            Grid.SetRow(vehiclesTab, 0);
            Grid.SetColumn(vehiclesTab, 1);
            var vehiclesTap = new TapGestureRecognizer();
            vehiclesTap.SetBinding(TapGestureRecognizer.CommandProperty, "GotoVehiclesListPage");
            vehiclesTab.GestureRecognizers.Add(vehiclesTap);
            vehiclesTab.Content = new Label
            {
                Text = SelriTorResource.Vehicles,
                FontSize = 18,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                BackgroundColor = Color.Transparent
            };
            tabGrid.Children.Add(vehiclesTab);
            mainLayout.Children.Add(tabGrid);

            var searchSection = new StackLayout();

            var searchRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 20, 20, 10)
            };

            var searchFrame = new Frame
            {
                Padding = new Thickness(10, 0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30f,
                HeightRequest = 55,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            SearchList = new BorderlessEntry
            {
                MaxLength = 50,
                Keyboard = Keyboard.Plain,
                Placeholder = SelriTorResource.SearchByPlateNumber,
                FontFamily = "OpenSansRegular",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };
            SearchList.TextChanged += SearchAgreementList;
            searchFrame.Content = SearchList;
            searchRow.Children.Add(searchFrame);

            var addButton = new Button
            {
                Text = SelriTorResource.Add,
                Padding = new Thickness(0),
                WidthRequest = 110,
                BackgroundColor = (Color)Application.Current.Resources["AppColor"],
                TextColor = Color.White,
                CornerRadius = 30
            };
            addButton.SetBinding(Button.CommandProperty, "AddToAgreement");
            searchRow.Children.Add(addButton);
            searchSection.Children.Add(searchRow);

            var countLabel = new Label
            {
                FontSize = 16,
                TextColor = Color.FromHex("#A0A0A0"),
                FontFamily = "OpenSans",
                Margin = new Thickness(30, -10, 0, 10)
            };
            countLabel.SetBinding(Label.TextProperty, "AgreementCountUsers");
            searchSection.Children.Add(countLabel);
            mainLayout.Children.Add(searchSection);

            var loadingIndicator = new ActivityIndicator
            {
                IsRunning = true,
                Color = Color.FromHex("#263D82")
            };
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            mainLayout.Children.Add(loadingIndicator);

            AgreementScroll = new ScrollView
            {
                Padding = new Thickness(0, 5, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            ZoneListView = new StackLayout { Orientation = StackOrientation.Vertical };
            ZoneListView.SetBinding(BindableLayout.ItemsSourceProperty, "AgreementUserList");
            BindableLayout.SetEmptyViewTemplate(ZoneListView, new DataTemplate(LoadEmptyViewTemplate));
            BindableLayout.SetItemTemplate(ZoneListView, new DataTemplate(LoadUserItemTemplate));
            AgreementScroll.Content = ZoneListView;
            mainLayout.Children.Add(AgreementScroll);

            mainFrame.Content = mainLayout;
            contentGrid.Children.Add(mainFrame);
            pageGrid.Children.Add(contentGrid);
            rootGrid.Children.Add(pageGrid);

            var errorPopup = new ErrorPopupView();
            Grid.SetRow(errorPopup, 0);
            errorPopup.SetBinding(VisualElement.IsVisibleProperty, "IsErrorPopupView");
            rootGrid.Children.Add(errorPopup);

            Content = rootGrid;
        }

        void acceptUser(object sender, TappedEventArgs e)
        {

        }

        void vehicleListSection(object sender, TappedEventArgs e)
        {
        }
    }
}
