/*
 * Builds the guest parking screen in code and binds it to a GuestParkingViewModel, whose boolean
 * properties switch between the record list, the edit form, the empty-list label and the overlay
 * pop-ups.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Controls;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views.PartialViews;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuestParkingPage : ContentPage
    {
        public GuestParkingPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Created inside InitializeComponent, so it stays null until the constructor has run.
        /// </summary>
        private GuestParkingViewModel vm;
        private ScrollView ScrollView;
        private BorderlessEntry Comment;
    }
    partial class GuestParkingPage
    {
        /// <summary>
        /// Builds the whole page in code. The pop-ups are added to pageGrid after mainGrid, so they
        /// draw above the list and form.
        /// </summary>
        private void InitializeComponent()
        {
            vm = new GuestParkingViewModel();

            var rootGrid = new Grid { BackgroundColor = Color.White };

            var pageGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["PageBackGroundColor"]
            };
            Grid.SetRow(pageGrid, 0);
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var mainGrid = new Grid();
            Grid.SetRow(mainGrid, 0);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var menuLayout = new StackLayout
            {
                Padding = new Thickness(15),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(menuLayout, 0);
            var menuTap = new TapGestureRecognizer();
            menuTap.SetBinding(TapGestureRecognizer.CommandProperty, "MenuCmd");
            menuLayout.GestureRecognizers.Add(menuTap);
            menuLayout.Children.Add(new Image
            {
                Source = "menuIcon",
                HeightRequest = 30d,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0)
            });
            mainGrid.Children.Add(menuLayout);

            var titleLabel = new Label
            {
                Text = SelriTorResource.GuestParking,
                FontFamily = "OpenSansExtraBold",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 22d,
                Margin = new Thickness(10)
            };
            Grid.SetRow(titleLabel, 0);
            mainGrid.Children.Add(titleLabel);

            var headerFrame = new CustomFrame();
            headerFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(30, 30, 0, 0));
            Grid.SetRow(headerFrame, 1);
            headerFrame.Margin = new Thickness(0, 0, 0, 0);
            headerFrame.BackgroundColor = (Color)Application.Current.Resources["CustomeFramecolor"];
            headerFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
            headerFrame.VerticalOptions = LayoutOptions.FillAndExpand;
            mainGrid.Children.Add(headerFrame);

            var bodyGrid = new Grid { RowSpacing = 0d };
            Grid.SetRow(bodyGrid, 1);

            var contentGrid = new Grid { Margin = new Thickness(10, 20, 10, 0) };
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var listGrid = new Grid();
            Grid.SetRow(listGrid, 1);
            listGrid.SetBinding(VisualElement.IsVisibleProperty, "IsNotEmptyData");
            listGrid.VerticalOptions = LayoutOptions.FillAndExpand;

            var listView = new ListView();
            listView.SetBinding(ListView.ItemsSourceProperty, "GuestParkingModels");
            listView.HasUnevenRows = true;
            listView.VerticalOptions = LayoutOptions.FillAndExpand;
            listView.SeparatorVisibility = SeparatorVisibility.None;
            listView.SelectionMode = ListViewSelectionMode.None;
            listView.BackgroundColor = Color.Transparent;
            listView.SeparatorColor = Color.Transparent;
            var itemTemplate = new DataTemplate();
            var itemTemplateLoader = new GuestParkingItemTemplate
            {
                parentValues = new object[] { itemTemplate, listView, listGrid, contentGrid, bodyGrid, mainGrid, pageGrid, rootGrid, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)itemTemplate).LoadTemplate = itemTemplateLoader.LoadDataTemplate;
            listView.ItemTemplate = itemTemplate;
            listGrid.Children.Add(listView);
            contentGrid.Children.Add(listGrid);

            ScrollView = new ScrollView();
            if (ScrollView.StyleId == null)
                ScrollView.StyleId = "ScrollView";
            Grid.SetRow(ScrollView, 1);
            ScrollView.Margin = new Thickness(10, 20, 10, 10);
            ScrollView.SetBinding(VisualElement.IsVisibleProperty, "IsAddGuestParkingPopupView");

            var formGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var goBackLabel = new Label
            {
                Text = SelriTorResource.GoBack,
                Margin = new Thickness(10, 0, 0, 10),
                FontFamily = "OpenSansExtraBold",
                TextColor = (Color)Application.Current.Resources["AppColor"],
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(goBackLabel, 1);
            var goBackTap = new TapGestureRecognizer { CommandParameter = "1" };
            goBackTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoBackCmd");
            goBackLabel.GestureRecognizers.Add(goBackTap);
            formGrid.Children.Add(goBackLabel);

            var formLayout = new StackLayout { Margin = new Thickness(0) };
            Grid.SetRow(formLayout, 2);

            // Zone
            var zoneLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 10, 10, 0)
            };
            zoneLayout.Children.Add(new Label
            {
                Text = SelriTorResource.ZoneName,
                Style = (Style)Application.Current.Resources["LabelStyle"],
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End
            });
            var zoneFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30f,
                HeightRequest = 55d
            };
            var zoneValueLabel = new Label
            {
                FontFamily = "OpenSansRegular",
                FontSize = 18d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };
            zoneValueLabel.SetBinding(Label.TextProperty, "GuestParkingModel.Zone");
            zoneFrame.Content = zoneValueLabel;
            zoneLayout.Children.Add(zoneFrame);
            formLayout.Children.Add(zoneLayout);

            // Agreement
            var agreementLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 10, 10, 0)
            };
            agreementLayout.Children.Add(new Label
            {
                Text = SelriTorResource.Agreement,
                Style = (Style)Application.Current.Resources["LabelStyle"],
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End
            });
            var agreementFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30f,
                HeightRequest = 55d
            };
            var agreementValueLabel = new Label
            {
                FontFamily = "OpenSansRegular",
                FontSize = 18d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };
            agreementValueLabel.SetBinding(Label.TextProperty, "GuestParkingModel.Agreement");
            agreementFrame.Content = agreementValueLabel;
            agreementLayout.Children.Add(agreementFrame);
            formLayout.Children.Add(agreementLayout);

            // Car limit
            var carLimitLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 10, 10, 0)
            };
            carLimitLayout.Children.Add(new Label
            {
                Text = SelriTorResource.CarLimit,
                Style = (Style)Application.Current.Resources["LabelStyle"],
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End
            });
            var carLimitFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30f,
                HeightRequest = 55d
            };
            var carLimitValueLabel = new Label
            {
                FontFamily = "OpenSansRegular",
                FontSize = 18d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };
            carLimitValueLabel.SetBinding(Label.TextProperty, "GuestParkingModel.CarLimit");
            carLimitFrame.Content = carLimitValueLabel;
            carLimitLayout.Children.Add(carLimitFrame);
            formLayout.Children.Add(carLimitLayout);

            // Plate number
            var plateNumberLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 10, 10, 0)
            };
            plateNumberLayout.Children.Add(new Label
            {
                Text = SelriTorResource.PlateNumber,
                Style = (Style)Application.Current.Resources["LabelStyle"],
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End
            });
            var plateNumberFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30f,
                HeightRequest = 55d
            };
            var plateNumberEntry = new BorderlessEntry();
            plateNumberEntry.SetBinding(Entry.TextProperty, "GuestParkingModel.PlateNumber");
            plateNumberEntry.MaxLength = 50;
            plateNumberEntry.Placeholder = SelriTorResource.PlateNumber;
            plateNumberEntry.FontFamily = "OpenSansRegular";
            plateNumberEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            plateNumberEntry.Margin = new Thickness(10, 0, 10, 0);
            plateNumberFrame.Content = plateNumberEntry;
            plateNumberLayout.Children.Add(plateNumberFrame);
            var plateNumberErrorLabel = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                TextColor = Color.Red
            };
            plateNumberErrorLabel.SetBinding(Label.TextProperty, "PlateNumberErrorMsg");
            plateNumberErrorLabel.SetBinding(VisualElement.IsVisibleProperty, "IsPlateNumberErrorMsg");
            plateNumberLayout.Children.Add(plateNumberErrorLabel);
            formLayout.Children.Add(plateNumberLayout);

            // Comment
            var commentLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 10, 10, 0)
            };
            commentLayout.Children.Add(new Label
            {
                Text = SelriTorResource.Comment,
                Style = (Style)Application.Current.Resources["LabelStyle"]
            });
            var commentFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["GrayBorderColor"],
                CornerRadius = 30f,
                HeightRequest = 55d
            };
            Comment = new BorderlessEntry();
            if (Comment.StyleId == null)
                Comment.StyleId = "Comment";
            Comment.SetBinding(Entry.TextProperty, "GuestParkingModel.Comment");
            Comment.MaxLength = 100;
            Comment.Keyboard = Keyboard.Text;
            Comment.Placeholder = SelriTorResource.Comment;
            Comment.FontFamily = "OpenSansRegular";
            Comment.HorizontalOptions = LayoutOptions.FillAndExpand;
            Comment.Margin = new Thickness(10, 0, 10, 0);
            commentFrame.Content = Comment;
            commentLayout.Children.Add(commentFrame);
            var commentErrorLabel = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                TextColor = Color.Red
            };
            commentErrorLabel.SetBinding(Label.TextProperty, "CommentErrorMsg");
            commentErrorLabel.SetBinding(VisualElement.IsVisibleProperty, "IsCommentErrorMsg");
            commentLayout.Children.Add(commentErrorLabel);
            formLayout.Children.Add(commentLayout);

            // Save button
            var saveLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };
            saveLayout.SetBinding(VisualElement.IsVisibleProperty, "IsSaveAndAddMoreCrew");
            var saveGrid = new Grid();
            var saveTap = new TapGestureRecognizer();
            saveTap.SetBinding(TapGestureRecognizer.CommandProperty, "UpdateGuestParkingCmd");
            saveTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "GuestParkingModel");
            saveGrid.GestureRecognizers.Add(saveTap);
            saveGrid.Children.Add(new Image
            {
                Source = "loginBtn",
                HorizontalOptions = LayoutOptions.FillAndExpand
            });
            saveGrid.Children.Add(new Label
            {
                Text = SelriTorResource.Save,
                TextColor = Color.White,
                FontSize = 18d,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = "OpenSansBold",
                HorizontalTextAlignment = TextAlignment.Center
            });
            saveLayout.Children.Add(saveGrid);
            formLayout.Children.Add(saveLayout);

            formGrid.Children.Add(formLayout);
            ScrollView.Content = formGrid;
            contentGrid.Children.Add(ScrollView);

            var noRecordLabel = new Label
            {
                Text = SelriTorResource.NoRecordText,
                Margin = new Thickness(0, 0, 0, 0),
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(noRecordLabel, 1);
            noRecordLabel.SetBinding(VisualElement.IsVisibleProperty, "IsEmptyData");
            contentGrid.Children.Add(noRecordLabel);

            bodyGrid.Children.Add(contentGrid);
            mainGrid.Children.Add(bodyGrid);
            pageGrid.Children.Add(mainGrid);

            var successPopupView = new SuccessPopupView();
            Grid.SetRow(successPopupView, 0);
            successPopupView.SetBinding(VisualElement.IsVisibleProperty, "IsSuccessPopupView");
            pageGrid.Children.Add(successPopupView);

            var errorPopupView = new ErrorPopupView();
            Grid.SetRow(errorPopupView, 0);
            errorPopupView.SetBinding(VisualElement.IsVisibleProperty, "IsErrorPopupView");
            pageGrid.Children.Add(errorPopupView);

            var deletePopupView = new DeletePopupView();
            Grid.SetRow(deletePopupView, 0);
            deletePopupView.SetBinding(VisualElement.IsVisibleProperty, "IsDletePopupView");
            pageGrid.Children.Add(deletePopupView);

            var alertPopupView = new AlertPopupView();
            Grid.SetRow(alertPopupView, 0);
            alertPopupView.SetBinding(VisualElement.IsVisibleProperty, "IsAlertPopupView");
            pageGrid.Children.Add(alertPopupView);

            rootGrid.Children.Add(pageGrid);

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = vm;
            Content = rootGrid;
        }
    }
}
