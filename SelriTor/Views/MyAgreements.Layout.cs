/*
 * Builds the agreements page in code. A header holds a menu tap and a title. Below it, a rounded
 * frame holds a plate-number search entry above a scrolling list of agreement cards bound to
 * MyAggrement. Search text changes go to SearchAgreementList. Action popups sit over the content
 * in the page grid, while loading, success and error popups sit one level up, over everything.
 */
using SelriTor.Controls;
using SelriTor.Converts;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views.PartialViews;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.Views
{
    public partial class MyAgreements : ContentPage
    {
        /// <summary>
        /// This is the page's only BindingContext, so every path bound on the page resolves against
        /// it.
        /// </summary>
        private MyAgreementsViewModal MyVehicle;
        private BorderlessEntry SearchList;

        /// <summary>
        /// Builds the whole page in code. Overlays are added after the page content so that,
        /// sharing the same grid cell, they draw on top of it.
        /// </summary>
        private void InitializeComponent()
        {
            MyVehicle = new MyAgreementsViewModal();

            Resources = new ResourceDictionary
            {
                { "ExpendConvert", new ExependConverter() },
                { "AgreementColor", new ReturnAgreementColor() },
                { "AgreementStatus", new ReturnAgreementStatus() },
                { "DiscountColor", new ReturnDiscountandPrice() }
            };
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = MyVehicle;

            var menuTap = new TapGestureRecognizer();
            menuTap.SetBinding(TapGestureRecognizer.CommandProperty, "MenuCmd");
            var menuButton = new StackLayout { Padding = new Thickness(15) };
            Grid.SetRow(menuButton, 0);
            menuButton.GestureRecognizers.Add(menuTap);
            var menuImage = new Image
            {
                Source = "menuIcon",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 30,
                Margin = new Thickness(0)
            };
            Grid.SetRow(menuImage, 0);
            menuButton.Children.Add(menuImage);

            var titleLabel = new Label
            {
                Text = SelriTorResource.MyAgreements,
                FontFamily = "OpenSansExtraBold",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22,
                Margin = new Thickness(10)
            };
            Grid.SetRow(titleLabel, 0);

            SearchList = new BorderlessEntry
            {
                MaxLength = 50,
                Keyboard = Keyboard.Text,
                Placeholder = SelriTorResource.SearchByPlateNumber,
                FontFamily = "OpenSansRegular",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                MinimumHeightRequest = 55
            };
            SearchList.TextChanged += SearchAgreementList;

            var searchFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = GetColorResource("GrayBorderColor"),
                CornerRadius = 30,
                HeightRequest = 55,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = SearchList
            };

            var agreementList = new StackLayout();
            agreementList.SetBinding(BindableLayout.ItemsSourceProperty, "MyAggrement");
            BindableLayout.SetItemTemplate(agreementList, new DataTemplate(LoadAgreementTemplate));

            var agreementScroll = new ScrollView { Content = agreementList };

            var contentLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            contentLayout.Children.Add(searchFrame);
            contentLayout.Children.Add(agreementScroll);

            var contentFrame = new CustomFrame
            {
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = GetColorResource("CustomeFramecolor"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = contentLayout
            };
            Grid.SetRow(contentFrame, 1);
            contentFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 30, 0, 0));

            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.Children.Add(menuButton);
            headerGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(contentFrame);

            var pageGrid = new Grid { BackgroundColor = GetColorResource("PageBackGroundColor") };
            Grid.SetRow(pageGrid, 0);
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            pageGrid.Children.Add(headerGrid);
            AddPopup(pageGrid, new DecisionboxPopView(), "IsVisiableDecisionBox");
            AddPopup(pageGrid, new AgreementReducePopView(), "IsVisiableReduceAgreement");
            AddPopup(pageGrid, new AgreementSharePopView(), "IsVisiableShareAgreement");
            AddPopup(pageGrid, new AgreementDeleteSharePopView(), "IsVisiableDeleteShareAgreement");
            AddPopup(pageGrid, new AgreementEditSharePopView(), "IsVisiableEditShareAgreement");
            AddPopup(pageGrid, new AgreementTerminate(), "IsAgreementTerminate");
            AddPopup(pageGrid, new RentalSpaceAgreementTerminate(), "IsRentSpaceAgreementTerminate");
            AddPopup(pageGrid, new SelectDefaultCardPopView(), "IsVisiableEditDefaultCard");
            AddPopup(pageGrid, new AgreementDecisionboxPopView(), "IsVisiableDecisionBoxAgreement");
            AddPopup(pageGrid, new AgreementPopView(), "IsVisableAgreeMent");

            var rootGrid = new Grid { BackgroundColor = Color.White };
            rootGrid.Children.Add(pageGrid);
            AddPopup(rootGrid, new LoadingView(), "IsBusy2");
            AddPopup(rootGrid, new SuccessPopupView(), "IsSuccessPopupView");
            AddPopup(rootGrid, new ErrorPopupView(), "IsErrorPopupView");

            Content = rootGrid;
        }

        /// <summary>
        /// Every popup goes in row 0 of the given grid, covering the content. Its visibility
        /// follows the named view-model property.
        /// </summary>
        private static void AddPopup(Grid grid, View popup, string visibleProperty)
        {
            Grid.SetRow(popup, 0);
            popup.SetBinding(VisualElement.IsVisibleProperty, visibleProperty);
            grid.Children.Add(popup);
        }

        /// <summary>
        /// The cast throws if the key is absent from the application resources.
        /// </summary>
        private static Color GetColorResource(string key)
        {
            return (Color)Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
