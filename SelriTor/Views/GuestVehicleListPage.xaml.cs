/*
 * Builds the guest vehicle page in code. It has a header, then a card holding a new-vehicle
 * button, a plate search box and a pull-to-refresh list, and popups laid over it, all bound to one
 * view model.
 */
using System.ComponentModel;
using SelriTor.Controls;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;

namespace SelriTor.Views
{
    [DesignTimeVisible(false)]
    public partial class GuestVehivleListPage : ContentPage
    {
        private void InitializeComponent()
        {
            thispage = this;
            StyleId = "thispage";
            Gvm = new GuestVehicleViewModal();

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = Gvm;

            var rootGrid = new Grid { BackgroundColor = Color.White };

            var pageGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["PageBackGroundColor"]
            };
            Grid.SetRow(pageGrid, 0);
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var contentGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["PageBackGroundColor"]
            };
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var mainGrid = new Grid();
            Grid.SetRow(mainGrid, 0);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Menu button
            var menuLayout = new StackLayout { Padding = new Thickness(15) };
            Grid.SetRow(menuLayout, 0);
            var menuTap = new TapGestureRecognizer();
            menuTap.SetBinding(TapGestureRecognizer.CommandProperty, "MenuCmd");
            menuLayout.GestureRecognizers.Add(menuTap);
            var menuImage = new Image
            {
                Source = "menuIcon",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 30,
                Margin = new Thickness(0)
            };
            Grid.SetRow(menuImage, 0);
            menuLayout.Children.Add(menuImage);
            mainGrid.Children.Add(menuLayout);

            // Title
            var titleLabel = new Label
            {
                Text = SelriTorResource.GuestVehicles,
                FontFamily = "OpenSansExtraBold",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22,
                Margin = new Thickness(10)
            };
            Grid.SetRow(titleLabel, 0);
            mainGrid.Children.Add(titleLabel);

            // Content card
            var cardFrame = new CustomFrame
            {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0),
                BackgroundColor = Color.FromRgb(237, 237, 237),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cardFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 30, 0, 0));
            Grid.SetRow(cardFrame, 1);

            var cardLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            var toolbarLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 20, 20, 10)
            };

            var newVehicleButton = new Button
            {
                Text = SelriTorResource.NewVehicle,
                Padding = new Thickness(0),
                WidthRequest = 170,
                BackgroundColor = Color.FromRgb(38, 61, 130),
                TextColor = Color.White,
                CornerRadius = 20
            };
            newVehicleButton.SetBinding(Button.CommandProperty, "CommandGuestParkingNavi");
            toolbarLayout.Children.Add(newVehicleButton);

            var searchFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30,
                HeightRequest = 55,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            SearchList = new BorderlessEntry
            {
                StyleId = "SearchList",
                MaxLength = 50,
                Keyboard = Keyboard.Text,
                Placeholder = SelriTorResource.SearchByPlateNumber,
                FontFamily = "OpenSansRegular",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            SearchList.TextChanged += SearchVehicleList;
            searchFrame.Content = SearchList;
            toolbarLayout.Children.Add(searchFrame);
            cardLayout.Children.Add(toolbarLayout);

            var separator = new BoxView
            {
                BackgroundColor = Color.Gray,
                HeightRequest = 0.5,
                Margin = new Thickness(15, 10, 15, 0)
            };
            cardLayout.Children.Add(separator);

            // Vehicle list
            var listLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            var refreshView = new RefreshView { VerticalOptions = LayoutOptions.FillAndExpand };
            refreshView.SetBinding(RefreshView.CommandProperty, "LoadItemCommand");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsBusy", BindingMode.TwoWay);

            guestVehiclesScroll = new ScrollView
            {
                StyleId = "guestVehiclesScroll",
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var vehiclesLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            vehiclesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ParkingDetails");
            BindableLayout.SetEmptyViewTemplate(vehiclesLayout,
                new DataTemplate(new EmptyVehicleTemplate { root = this }.LoadDataTemplate));
            BindableLayout.SetItemTemplate(vehiclesLayout,
                new DataTemplate(new VehicleItemTemplate { root = this }.LoadDataTemplate));

            guestVehiclesScroll.Content = vehiclesLayout;
            refreshView.Content = guestVehiclesScroll;
            listLayout.Children.Add(refreshView);
            cardLayout.Children.Add(listLayout);
            cardFrame.Content = cardLayout;
            mainGrid.Children.Add(cardFrame);
            contentGrid.Children.Add(mainGrid);

            // Popups
            contentGrid.Children.Add(CreatePopup(new DeletePopupView(), "IsDletePopupView"));
            contentGrid.Children.Add(CreatePopup(new AlertPopupView(), "IsAlertPopupView"));
            contentGrid.Children.Add(CreatePopup(new DecisionboxPopView(), "IsVisiableDecisionBox"));
            contentGrid.Children.Add(CreatePopup(new AgreementDecisionboxPopView(), "IsVisiableDecisionBoxAgreement"));
            contentGrid.Children.Add(CreatePopup(new GuestParkingSuccessPopView(), "IsVisableGuestParkingDecisionPopUp"));
            contentGrid.Children.Add(CreatePopup(new StartGuestParkingPopView(), "IsVisableStartGuestParkingPopUp"));
            contentGrid.Children.Add(CreatePopup(new StopGuestParkingPopView(), "IsVisableStopGuestParkingPopUp"));
            contentGrid.Children.Add(CreatePopup(new AgreementPopView(), "IsVisableAgreeMent"));
            contentGrid.Children.Add(CreatePopup(new InformationPopupView(), "ShowInformationPopup"));
            pageGrid.Children.Add(contentGrid);

            pageGrid.Children.Add(CreatePopup(new LoadingView(), "IsBusy2"));
            pageGrid.Children.Add(CreatePopup(new SuccessPopupView(), "IsSuccessPopupView"));
            pageGrid.Children.Add(CreatePopup(new ErrorPopupView(), "IsErrorPopupView"));
            pageGrid.Children.Add(CreatePopup(new ErrorCarLimit(), "IsLimitErrorPopupView"));

            rootGrid.Children.Add(pageGrid);
            Content = rootGrid;
        }

        /// <summary>
        /// Every popup goes in row 0 and overlays the page. Later children draw on top, so the
        /// loading and error popups in pageGrid cover those in contentGrid.
        /// </summary>
        private static View CreatePopup(View popup, string visibilityPath)
        {
            Grid.SetRow(popup, 0);
            // The path resolves against the BindingContext inherited from the page, so each popup
            // shows or hides as that view model property changes.
            popup.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            return popup;
        }
    }
}
