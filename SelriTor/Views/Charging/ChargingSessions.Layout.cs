/*
 * Builds the charging sessions page entirely in code: a header with menu and tags commands, a
 * collapsible filter holding a search entry and tag grid, the session list, and a loading overlay
 * bound to LocalIsBusy.
 */
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using SelriTor.Controls;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Views.PartialViews;

namespace SelriTor.Views.Charging
{
    public partial class ChargingSessions : ContentPage
    {
        ChargingSessionsViewModel ChargingSessionsViewModel;

        /// <summary>
        /// Shown only while IsFilterExpanded is true, with a fixed height of 400.
        /// </summary>
        StackLayout FilterBlock;

        /// <summary>
        /// Each text change calls SearchBrickList; input is capped at 20 characters.
        /// </summary>
        BorderlessEntry SearchList;

        /// <summary>
        /// Lays out UserBrickCode items three per row.
        /// </summary>
        CollectionView ChargingTagsFilter;

        /// <summary>
        /// Bound to ChargeSession; shows EmptySessionsTemplate when there are no items.
        /// </summary>
        CollectionView ParkingHistoryCollectionView;

        /// <summary>
        /// Builds the whole page in code. The view model is created and set as BindingContext
        /// before any control binds, so every binding path here resolves against
        /// ChargingSessionsViewModel.
        /// </summary>
        private void InitializeComponent()
        {
            ChargingSessionsViewModel = new ChargingSessionsViewModel();

            Color primaryColor = (Color)Application.Current.Resources["PrimaryColor"];
            Color secondaryColor = (Color)Application.Current.Resources["SecondaryColor"];

            NavigationPage.SetHasNavigationBar(this, false);
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            BindingContext = ChargingSessionsViewModel;

            var pageGrid = new Grid { BackgroundColor = Color.White };

            var backgroundGrid = new Grid { BackgroundColor = secondaryColor };
            Grid.SetRow(backgroundGrid, 0);
            backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var contentGrid = new Grid();
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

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
            contentGrid.Children.Add(menuLayout);

            // Charging tags button
            var tagsButton = new PancakeView
            {
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(0, 18, 18, 18),
                Padding = new Thickness(8, 3, 8, 3),
                Border = new Border { Color = primaryColor, Thickness = 3 }
            };
            Grid.SetRow(tagsButton, 0);
            var tagsTap = new TapGestureRecognizer();
            tagsTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoToChargingTags");
            tagsTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            tagsButton.GestureRecognizers.Add(tagsTap);
            tagsButton.Content = new Label
            {
                Padding = new Thickness(0, 10),
                Text = SelriTorResource.ChargingTags,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                TextColor = primaryColor,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            contentGrid.Children.Add(tagsButton);

            // Title
            var titleLabel = new Label
            {
                Text = SelriTorResource.Charger,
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

            // Content frame
            var contentFrame = new CustomFrame
            {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0),
                HasShadow = false,
                BackgroundColor = (Color)Application.Current.Resources["CustomeFramecolor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            contentFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 30, 0, 0));
            Grid.SetRow(contentFrame, 1);

            var frameLayout = new StackLayout();
            var filterLayout = new StackLayout();

            // Filter toggle
            var filterToggle = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(10, 15)
            };
            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleFilterBoard");
            filterToggle.GestureRecognizers.Add(filterTap);

            var expandImage = new Image { Source = "expandNew.png", HeightRequest = 25 };
            expandImage.SetBinding(VisualElement.IsVisibleProperty, "IsFilterExpanded", converter: (IValueConverter)Application.Current.Resources["InvertedBoolConverter"]);
            filterToggle.Children.Add(expandImage);

            var collapseImage = new Image { Source = "collapseNew.png", HeightRequest = 25 };
            collapseImage.SetBinding(VisualElement.IsVisibleProperty, "IsFilterExpanded");
            filterToggle.Children.Add(collapseImage);

            filterToggle.Children.Add(new Label
            {
                HorizontalTextAlignment = TextAlignment.End,
                Text = SelriTorResource.FilterrChargingSession,
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                TextColor = secondaryColor
            });
            filterLayout.Children.Add(filterToggle);

            // Filter block
            FilterBlock = new StackLayout { HeightRequest = 400 };
            FilterBlock.SetBinding(VisualElement.IsVisibleProperty, "IsFilterExpanded");

            var searchFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["PrimaryBorderColor"],
                CornerRadius = 18f,
                Margin = new Thickness(15, 0, 15, 0),
                HeightRequest = 55
            };
            var searchLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            searchLayout.Children.Add(new Image
            {
                Source = "searchIconGreen",
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(15, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 25
            });

            SearchList = new BorderlessEntry
            {
                Keyboard = Keyboard.Text,
                MaxLength = 20
            };
            SearchList.TextChanged += SearchBrickList;
            SearchList.Placeholder = SelriTorResource.BrickSearchText;
            SearchList.Style = (Style)Application.Current.Resources["EntryStyle"];
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    SearchList.PlaceholderColor = primaryColor;
                    SearchList.Margin = new Thickness(10, 0, 0, 0);
                    break;
                case Device.Android:
                    SearchList.PlaceholderColor = primaryColor;
                    SearchList.Margin = new Thickness(5, 0, 0, 0);
                    break;
            }
            searchLayout.Children.Add(SearchList);
            searchFrame.Content = searchLayout;
            FilterBlock.Children.Add(searchFrame);

            ChargingTagsFilter = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    Span = 3,
                    HorizontalItemSpacing = 0,
                    VerticalItemSpacing = 0
                }
            };
            ChargingTagsFilter.SetBinding(ItemsView.ItemsSourceProperty, "UserBrickCode");
            ChargingTagsFilter.ItemTemplate = new DataTemplate(new ChargingTagFilterTemplate { root = this }.LoadDataTemplate);
            FilterBlock.Children.Add(ChargingTagsFilter);
            filterLayout.Children.Add(FilterBlock);

            filterLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = primaryColor,
                Margin = new Thickness(0, 0, 0, 10)
            });
            frameLayout.Children.Add(filterLayout);

            // Charging sessions list
            ParkingHistoryCollectionView = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 15, 0, 0)
            };
            ParkingHistoryCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "ChargeSession");
            ParkingHistoryCollectionView.EmptyViewTemplate = new DataTemplate(new EmptySessionsTemplate { root = this }.LoadDataTemplate);
            ParkingHistoryCollectionView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 10 };
            ParkingHistoryCollectionView.ItemTemplate = new DataTemplate(new ChargingSessionTemplate { root = this }.LoadDataTemplate);
            frameLayout.Children.Add(ParkingHistoryCollectionView);

            contentFrame.Content = frameLayout;
            contentGrid.Children.Add(contentFrame);
            backgroundGrid.Children.Add(contentGrid);
            pageGrid.Children.Add(backgroundGrid);

            // Loading indicator
            var loadingView = new LoadingView();
            Grid.SetRow(loadingView, 0);
            loadingView.SetBinding(VisualElement.IsVisibleProperty, "LocalIsBusy");
            pageGrid.Children.Add(loadingView);

            Content = pageGrid;
        }
    }
}
