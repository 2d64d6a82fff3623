/*
 * Builds, in code, the card shown for each vehicle on the guest vehicle list page. The card is a
 * rounded, shadowed panel holding a header with plate number and status, the comment and registry
 * text, the remaining timebank with an info button and a tap-to-show extra timebank line, a nested
 * list of planned parkings, and the parking action buttons. Almost every binding resolves against
 * the item the template host assigns to the card. Add guest and delete instead reach the page's
 * own BindingContext, while still passing the card's item as their parameter. Theme colors come
 * from GetResourceColor, which checks page resources before application resources.
 */
using Xamarin.Forms;
using SelriTor.Resources;

namespace SelriTor.Views {
    
    
    public partial class GuestVehivleListPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Wraps the factory rather than a built view, so the template host calls LoadVehicleCard
        /// again for every item and each card gets its own view tree and bindings.
        /// </summary>
        private DataTemplate CreateVehicleCardTemplate() {
            return new DataTemplate(LoadVehicleCard);
        }
        
        /// <summary>
        /// Creates one complete card. Binding paths here are only strings, so a mistyped or renamed
        /// item property fails silently and leaves that element at its default value instead of
        /// throwing.
        /// </summary>
        private object LoadVehicleCard() {
            var card = new global::Xamarin.Forms.PancakeView.PancakeView {
                // Resolved once, at card creation, so changing the resource afterwards does not
                // recolor cards that already exist.
                BackgroundColor = GetResourceColor("CardsColor"),
                CornerRadius = new CornerRadius(15),
                Margin = new Thickness(10, 5, 10, 5),
                Padding = new Thickness(15),
                Shadow = new global::Xamarin.Forms.PancakeView.DropShadow {
                    Color = Color.Black,
                    Offset = new Point(0, 2),
                    Opacity = 0.2f,
                    BlurRadius = 3f
                }
            };
            var cardLayout = new StackLayout();
            
            // Plate number and status
            var headerLayout = new StackLayout {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            // Both header labels use FillAndExpand, so they split the row width. The plate is
            // start-aligned and the status end-aligned, which puts them at opposite edges.
            var plateLabel = new Label {
                FontFamily = "OpenSansBold",
                FontSize = 20,
                TextColor = GetResourceColor("LabelColor"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            plateLabel.SetBinding(Label.TextProperty, "PlateNumber");
            headerLayout.Children.Add(plateLabel);
            // No TextColor is set here, because the binding to StatusLableColor below supplies it
            // from the item.
            var statusLabel = new Label {
                FontFamily = "OpenSansBold",
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            statusLabel.SetBinding(Label.TextProperty, "Status");
            statusLabel.SetBinding(Label.TextColorProperty, "StatusLableColor");
            headerLayout.Children.Add(statusLabel);
            cardLayout.Children.Add(headerLayout);
            
            // Comment and vehicle registry details
            var infoLayout = new StackLayout {
                Orientation = StackOrientation.Vertical
            };
            // The StyleId matches the name registered in the card's name scope at the end of
            // LoadVehicleCard.
            var lblComment = new Label {
                StyleId = "lblcomment",
                FontSize = 17,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                VerticalTextAlignment = TextAlignment.Start
            };
            lblComment.SetBinding(Label.TextProperty, "Comment");
            // The whole comment label is hidden when IsVisiableComment is false, so it takes no
            // space rather than showing as a blank line.
            lblComment.SetBinding(VisualElement.IsVisibleProperty, "IsVisiableComment");
            infoLayout.Children.Add(lblComment);
            // The 15-unit left margin indents the registry text under the comment.
            var dmvInfoLabel = new Label {
                FontSize = 14,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(15, 0, 0, 0),
                VerticalTextAlignment = TextAlignment.Start
            };
            dmvInfoLabel.SetBinding(Label.TextProperty, "DMVInfo");
            infoLayout.Children.Add(dmvInfoLabel);
            cardLayout.Children.Add(infoLayout);
            
            var detailLayout = new StackLayout();
            
            // Remaining time bank
            var timebankGrid = new Grid();
            // A star column for the timebank text and an auto column for the button let the text
            // take all the width the 30-unit info button does not need.
            timebankGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            timebankGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var timebankLayout = new StackLayout();
            // Grid.SetColumn sets an attached property, so calling it before the view is added to
            // the grid still takes effect.
            Grid.SetColumn(timebankLayout, 0);
            var timebankLabel = new Label {
                FontFamily = "OpenSansBold",
                FontSize = 16,
                TextColor = GetResourceColor("LabelColor"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            timebankLabel.SetBinding(Label.TextProperty, "FocusedRemainingTimebank");
            timebankLayout.Children.Add(timebankLabel);
            timebankGrid.Children.Add(timebankLayout);
            var infoButton = new ImageButton {
                Source = "infobtn.png",
                BackgroundColor = GetResourceColor("CardsColor"),
                WidthRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0)
            };
            infoButton.SetBinding(VisualElement.IsVisibleProperty, "ShowInfobtn");
            Grid.SetColumn(infoButton, 1);
            infoButton.SetBinding(ImageButton.CommandProperty, "ShowTimebankInfo");
            // The path "." binds to the card's whole item, so the command receives the vehicle
            // item itself rather than one of its properties.
            infoButton.SetBinding(ImageButton.CommandParameterProperty, ".");
            timebankGrid.Children.Add(infoButton);
            detailLayout.Children.Add(timebankGrid);
            
            // Works as a link-style toggle: it is visible only while
            // ShowUnfocusedRemainingTimebank is true, and its text comes from the item so the
            // caption can change.
            var viewMoreLabel = new Label {
                FontSize = 15,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = GetResourceColor("CardsColor"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.End,
                TextDecorations = TextDecorations.Underline
            };
            viewMoreLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowUnfocusedRemainingTimebank");
            viewMoreLabel.SetBinding(Label.TextProperty, "ShowUnfocusedTimebankBtnLbl");
            // A Label has no Command of its own, so the tap is handled through a gesture
            // recognizer whose command and parameter are bound to the item.
            var viewMoreTap = new TapGestureRecognizer();
            viewMoreTap.SetBinding(TapGestureRecognizer.CommandProperty, "ViewMoreCommand");
            viewMoreTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            viewMoreLabel.GestureRecognizers.Add(viewMoreTap);
            detailLayout.Children.Add(viewMoreLabel);
            
            var unfocusedLayout = new StackLayout();
            // The extra timebank text is controlled only by ViewMoreVisiable on the item. The tap
            // handler above toggles nothing in the view directly, so the item must raise a change
            // for this to appear.
            unfocusedLayout.SetBinding(VisualElement.IsVisibleProperty, "ViewMoreVisiable");
            var unfocusedLabel = new Label {
                FontSize = 15
            };
            unfocusedLabel.SetBinding(Label.TextProperty, "UnfocusedRemainingTimebank");
            unfocusedLayout.Children.Add(unfocusedLabel);
            detailLayout.Children.Add(unfocusedLayout);
            
            // Planned parkings
            var plannedLayout = new StackLayout();
            plannedLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowPlannedParking");
            // The title text comes from the resource class when the card is built, so it does not
            // follow a culture change made after that.
            var plannedTitle = new Label {
                Text = SelriTorResource.GuestParkPlannedParkings,
                LineBreakMode = LineBreakMode.CharacterWrap,
                FontFamily = "OpenSansBold",
                FontSize = 20,
                TextColor = Color.FromHex("#55B363"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            };
            plannedLayout.Children.Add(plannedTitle);
            var plannedList = new StackLayout();
            // Nested bindable layout: each planned parking in the item's PlannedParkings
            // collection becomes a row built from CreatePlannedParkingTemplate. A null collection
            // gives no rows, while the title still shows if ShowPlannedParking is true.
            plannedList.SetBinding(BindableLayout.ItemsSourceProperty, "PlannedParkings");
            BindableLayout.SetItemTemplate(plannedList, CreatePlannedParkingTemplate());
            plannedLayout.Children.Add(plannedList);
            detailLayout.Children.Add(plannedLayout);
            
            // Actions
            var actionsLayout = new StackLayout {
                Margin = new Thickness(0, 20, 0, 0)
            };
            // As in the timebank grid, the parking buttons fill the star column and the delete
            // button sits in the auto column at the right.
            var actionsGrid = new Grid();
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var parkingButtons = new StackLayout {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(parkingButtons, 0);
            // Row 0 is the default, so this call and the one for deleteLayout only make the
            // placement explicit.
            Grid.SetRow(parkingButtons, 0);
            var startButton = new Button {
                Text = SelriTorResource.StartParking,
                BackgroundColor = Color.FromHex("#263D82"),
                TextColor = Color.White,
                CornerRadius = 20,
                Padding = new Thickness(10)
            };
            startButton.SetBinding(Button.CommandProperty, "StartCommand");
            startButton.SetBinding(Button.CommandParameterProperty, ".");
            // Start and stop each get their own visibility flag from the item, so the item decides
            // whether one, both or neither appears.
            startButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisiableStartParking");
            parkingButtons.Children.Add(startButton);
            var stopButton = new Button {
                Text = SelriTorResource.StopParking,
                BackgroundColor = Color.FromHex("#EE842D"),
                TextColor = Color.White,
                CornerRadius = 20,
                Padding = new Thickness(10)
            };
            stopButton.SetBinding(Button.CommandProperty, "StopCommand");
            stopButton.SetBinding(Button.CommandParameterProperty, ".");
            stopButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisiableStopParking");
            parkingButtons.Children.Add(stopButton);
            // The fixed 242-unit width request, beside the other buttons in the same horizontal
            // stack, can push the row past the star column on narrow screens.
            var addGuestButton = new Button {
                Text = SelriTorResource.AddGuest,
                BackgroundColor = Color.FromHex("#263D82"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 242,
                Margin = new Thickness(0, 0, 10, 0),
                TextColor = Color.White,
                CornerRadius = 20,
                Padding = new Thickness(10)
            };
            // Using source: this makes the path resolve against the page, so the command is taken
            // from the page's BindingContext rather than from the vehicle item. If the page's
            // context is null or lacks the property, the button has no command.
            addGuestButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.StartExtraPaidGuestParking", source: this));
            // This parameter binding has no source set, so "." still gives the card's vehicle
            // item, telling the page-level command which vehicle is meant.
            addGuestButton.SetBinding(Button.CommandParameterProperty, ".");
            addGuestButton.SetBinding(VisualElement.IsVisibleProperty, "IsNotAvailableTimeBankOrCarLimit");
            parkingButtons.Children.Add(addGuestButton);
            actionsGrid.Children.Add(parkingButtons);
            
            var deleteLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(deleteLayout, 1);
            Grid.SetRow(deleteLayout, 0);
            var deleteButton = new Button {
                Text = SelriTorResource.Delete,
                BackgroundColor = Color.FromHex("#97979C"),
                Padding = new Thickness(10),
                TextColor = Color.White,
                CornerRadius = 20,
                HorizontalOptions = LayoutOptions.Start
            };
            // Uses the same page-level pattern as add guest: the command comes from the page's
            // BindingContext and the parameter is the card's item.
            deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleleVehicleCommand", source: this));
            deleteButton.SetBinding(Button.CommandParameterProperty, ".");
            deleteButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisiableDelete");
            deleteLayout.Children.Add(deleteButton);
            actionsGrid.Children.Add(deleteLayout);
            actionsLayout.Children.Add(actionsGrid);
            detailLayout.Children.Add(actionsLayout);
            
            cardLayout.Children.Add(detailLayout);
            card.Content = cardLayout;
            
            // Each card gets its own name scope, so the "lblcomment" name is looked up per card
            // and repeated cards do not clash over it.
            var nameScope = new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(card, nameScope);
            ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("lblcomment", lblComment);
            // Only the outer panel is returned. Every other view stays reachable through its
            // Content tree.
            return card;
        }
        
        /// <summary>
        /// Returns the color stored under key, checking the page's resources first and falling back
        /// to the application's. A key found on the page hides an application entry with the same
        /// key.
        /// </summary>
        private Color GetResourceColor(string key) {
            if (this.Resources != null && this.Resources.TryGetValue(key, out var value)) {
                // The cast throws InvalidCastException if the entry under key is not a Color.
                return (Color)value;
            }
            // The dictionary indexer throws KeyNotFoundException when the key is missing from the
            // application resources as well.
            return (Color)Application.Current.Resources[key];
        }
    }
}
