/*
 * Builds the parking session history page in code. A header holds a menu tap and a title. Below
 * it, a rounded frame wraps pull-to-refresh around a list bound to ParkingHistory, whose item and
 * empty templates come from LoadParkingHistoryItemTemplate and LoadEmptyViewTemplate.
 */
using Plugin.NFC;
using SelriTor.Controls;
using SelriTor.Converts;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views.PartialViews;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    public partial class ParkingSessionHistory : ContentPage
    {
        /// <summary>
        /// Created once per page instance and used as BindingContext, so every binding path below
        /// ("MenuCmd", "ParkingHistory", popup flags) must exist on this view model.
        /// </summary>
        private ParkingSessionHistoryViewModel vm;
        /// <summary>
        /// Its items come only from the ParkingHistory binding.
        /// </summary>
        private CollectionView ParkingHistoryCollectionView;

        /// <summary>
        /// Overlays share row 0 and are added after the content, so later children draw on top; the
        /// error popup covers everything.
        /// </summary>
        private void InitializeComponent()
        {
            vm = new ParkingSessionHistoryViewModel();

            Resources = new ResourceDictionary();
            Resources.Add("WordWrap", new ReturnWorlWrap());

            SetValue(NavigationPage.HasNavigationBarProperty, false);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BindingContext = vm;

            var rootGrid = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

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
            contentGrid.Children.Add(menuLayout);

            var titleLabel = new Label
            {
                Text = SelriTorResource.SessionHistory,
                FontFamily = "OpenSansExtraBold",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22,
                Margin = new Thickness(10)
            };
            Grid.SetRow(titleLabel, 0);
            contentGrid.Children.Add(titleLabel);

            var historyFrame = new CustomFrame
            {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0),
                BackgroundColor = (Color)Application.Current.Resources["CustomeFramecolor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            historyFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 30, 0, 0));
            Grid.SetRow(historyFrame, 1);

            var refreshView = new RefreshView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 30, 0, 0)
            };
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshParkingHistory");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing", BindingMode.TwoWay);

            ParkingHistoryCollectionView = new CollectionView
            {
                StyleId = "ParkingHistoryCollectionView",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                EmptyViewTemplate = new DataTemplate(LoadEmptyViewTemplate),
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 10 },
                ItemTemplate = new DataTemplate(LoadParkingHistoryItemTemplate)
            };
            ParkingHistoryCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "ParkingHistory");

            refreshView.Content = ParkingHistoryCollectionView;
            historyFrame.Content = refreshView;
            contentGrid.Children.Add(historyFrame);
            pageGrid.Children.Add(contentGrid);

            var termsPopup = new TermsandAgreementPopView();
            Grid.SetRow(termsPopup, 0);
            termsPopup.SetBinding(IsVisibleProperty, "IsVisableTermsCondition");
            pageGrid.Children.Add(termsPopup);

            var loadingView = new LoadingView();
            Grid.SetRow(loadingView, 0);
            loadingView.SetBinding(IsVisibleProperty, "IsBusy2");
            pageGrid.Children.Add(loadingView);

            var decisionPopup = new DecisionboxPopView();
            Grid.SetRow(decisionPopup, 0);
            decisionPopup.SetBinding(IsVisibleProperty, "IsVisiableDecisionBox");
            pageGrid.Children.Add(decisionPopup);

            var decisionMultiplePopup = new DecisionboxMultiplePopView();
            Grid.SetRow(decisionMultiplePopup, 0);
            decisionMultiplePopup.SetBinding(IsVisibleProperty, "IsVisibleDecisionMakingBox");
            pageGrid.Children.Add(decisionMultiplePopup);

            var successPopup = new SuccessPopupView();
            Grid.SetRow(successPopup, 0);
            successPopup.SetBinding(IsVisibleProperty, "IsSuccessPopupView");
            pageGrid.Children.Add(successPopup);

            var errorPopup = new ErrorPopupView();
            Grid.SetRow(errorPopup, 0);
            errorPopup.SetBinding(IsVisibleProperty, "IsErrorPopupView");
            pageGrid.Children.Add(errorPopup);

            rootGrid.Children.Add(pageGrid);
            Content = rootGrid;
        }
    }
}
