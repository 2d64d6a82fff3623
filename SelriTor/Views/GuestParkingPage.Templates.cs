/*
 * Builds one guest parking row for GuestParkingPage's list and returns it wrapped in a ViewCell.
 * The row shows the item's Zone and CarLimit next to entries for PlateNumber and Comment, which
 * are bound to the item. Below them is an add-vehicle button that sends the item to
 * EditGuestParkingCmd. The plate entry also raises the TypeLicensePlate command on every text
 * change and passes the entry control itself. Colors and styles come from FindStaticResource,
 * which searches parentValues before falling back to the application resources. So parentValues
 * must be set before LoadDataTemplate runs.
 */
using SelriTor.Behaviour;
using SelriTor.Controls;
using SelriTor.Resources;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SelriTor.Views
{
    /// <summary>
    /// The item template loader that InitializeComponent names: one guest parking card, built from the
    /// item template of GuestParkingPage.xaml.
    /// </summary>
    public partial class GuestParkingPage : ContentPage
    {
        private sealed class GuestParkingItemTemplate
        {
            /// <summary>
            /// Containers searched for resources, in array order, with the first match winning.
            /// Entries that are not VisualElements or have no Resources are skipped; a null array
            /// throws in the foreach.
            /// </summary>
            internal object[] parentValues;
            internal GuestParkingPage root;

            /// <summary>
            /// Zone, car limit, plate number and comment entries in one row, with the button that runs
            /// EditGuestParkingCmd for the item below them.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Resolved once and reused for every dark label in the row.
                var darkGray = (Color)FindStaticResource("DarkGray");

                var zoneLabel = new Label { FontFamily = "OpenSansBold", FontSize = 30, TextColor = darkGray, VerticalOptions = LayoutOptions.Center };
                zoneLabel.SetBinding(Label.TextProperty, "Zone");
                // The 30-point bold zone name is centered in its own group and padded 20 units at
                // the bottom.
                var zoneLayout = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center, Margin = new Thickness(10, 0, 0, 20), HorizontalOptions = LayoutOptions.CenterAndExpand };
                zoneLayout.Children.Add(zoneLabel);

                var carLimitLabel = new Label { FontSize = 18, TextColor = darkGray, VerticalOptions = LayoutOptions.Center };
                carLimitLabel.SetBinding(Label.TextProperty, "CarLimit");
                var carLimitValue = new StackLayout { Orientation = StackOrientation.Vertical, Padding = new Thickness(0), Spacing = 0 };
                carLimitValue.Children.Add(carLimitLabel);
                var carLimitLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(10, 0, 0, 0) };
                carLimitLayout.Children.Add(new Label { Text = SelriTorResource.CarLimit, FontFamily = "OpenSansBold", FontSize = 20, TextColor = darkGray, VerticalOptions = LayoutOptions.Center });
                carLimitLayout.Children.Add(carLimitValue);

                // Plate input is capped at 15 characters. The left margin is 20 on iOS and 15 on
                // every other platform.
                var licenseInput = new BorderlessEntry
                {
                    MaxLength = 15,
                    Placeholder = SelriTorResource.PlateNumber,
                    FontFamily = "OpenSansRegular",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(20, 0, 10, 0) : new Thickness(15, 0, 10, 0)
                };
                licenseInput.SetBinding(Entry.TextProperty, "PlateNumber");
                licenseInput.Behaviors.Add(new RemoveSpaceFromEntry());
                // CommandParameter is the entry control, not its text, so the command receives the
                // whole view on each TextChanged.
                var typeLicensePlate = new EventToCommandBehavior { EventName = "TextChanged", CommandParameter = licenseInput };
                typeLicensePlate.SetBinding(EventToCommandBehavior.CommandProperty, "TypeLicensePlate");
                licenseInput.Behaviors.Add(typeLicensePlate);
                // DMVInfo is shown in LightGray beside the plate field and is only ever set from
                // the item.
                var dmvInfoLabel = new Label { FontFamily = "OpenSansBold", FontSize = 14, TextColor = (Color)FindStaticResource("LightGray"), HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
                dmvInfoLabel.SetBinding(Label.TextProperty, "DMVInfo");
                var plateLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(0, 0, 10, 0) };
                plateLayout.Children.Add(new Label { Text = SelriTorResource.PlateNumber, FontFamily = "OpenSansBold", Style = (Style)FindStaticResource("LabelStyle"), TextColor = darkGray, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End });
                // Each entry sits inside a rounded, bordered frame that CreateEntryFrame builds.
                plateLayout.Children.Add(CreateEntryFrame(licenseInput));
                plateLayout.Children.Add(dmvInfoLabel);

                // Comments allow up to 100 characters and use the text keyboard.
                var commentInput = new BorderlessEntry
                {
                    MaxLength = 100,
                    Placeholder = SelriTorResource.Comment,
                    Keyboard = Keyboard.Text,
                    FontFamily = "OpenSansRegular",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(20, 0, 10, 0) : new Thickness(15, 0, 10, 0)
                };
                commentInput.SetBinding(Entry.TextProperty, "Comment");
                var commentLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(0, 0, 10, 0) };
                commentLayout.Children.Add(new Label { Text = SelriTorResource.Comment, Style = (Style)FindStaticResource("LabelStyle"), TextColor = darkGray, FontFamily = "OpenSansBold" });
                commentLayout.Children.Add(CreateEntryFrame(commentInput));

                // All four groups sit side by side in one horizontal stack, placed in the grid's
                // first row.
                var topRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(topRow, 0);
                topRow.Children.Add(zoneLayout);
                topRow.Children.Add(carLimitLayout);
                topRow.Children.Add(plateLayout);
                topRow.Children.Add(commentLayout);

                var addVehicleButton = new Button
                {
                    Text = SelriTorResource.AddVehicle,
                    BackgroundColor = (Color)FindStaticResource("AppColor"),
                    TextColor = Color.White,
                    CornerRadius = 5,
                    Padding = new Thickness(10)
                };
                // The command is resolved on the row item.
                addVehicleButton.SetBinding(Button.CommandProperty, "EditGuestParkingCmd");
                // "." makes the item the command parameter.
                addVehicleButton.SetBinding(Button.CommandParameterProperty, ".");
                var buttonLayout = new StackLayout { Orientation = StackOrientation.Vertical, Margin = new Thickness(0, 10, 0, 0), HorizontalOptions = LayoutOptions.EndAndExpand, Padding = new Thickness(0), Spacing = 0 };
                // Goes in the second, star-sized row, aligned to the right by EndAndExpand.
                Grid.SetRow(buttonLayout, 1);
                buttonLayout.Children.Add(addVehicleButton);

                // The first row is Auto, so it takes the measured height of the entries; the star
                // row gets whatever height is left for the button.
                var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0, Margin = new Thickness(3) };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.Children.Add(topRow);
                grid.Children.Add(buttonLayout);

                var card = new PancakeView
                {
                    BackgroundColor = (Color)FindStaticResource("CardsColor"),
                    CornerRadius = 15,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10),
                    Margin = new Thickness(10),
                    Shadow = new DropShadow { Color = Color.Black, Offset = new Point(0, 2), Opacity = 0.2f, BlurRadius = 3 },
                    Content = grid
                };

                var item = new StackLayout { Orientation = StackOrientation.Vertical };
                item.Children.Add(card);
                // The card is returned inside a ViewCell rather than as a bare view.
                return new ViewCell { View = item };
            }

            /// <summary>
            /// A 55-high frame with corner radius 30, no shadow and a GrayBorderColor border. The
            /// same look is used for both entries.
            /// </summary>
            private Frame CreateEntryFrame(View entry)
            {
                return new Frame
                {
                    Padding = new Thickness(0),
                    HasShadow = false,
                    BorderColor = (Color)FindStaticResource("GrayBorderColor"),
                    CornerRadius = 30,
                    HeightRequest = 55,
                    Content = entry
                };
            }

            /// <summary>
            /// Searches the page and its containers first, then the application resources.
            /// </summary>
            private object FindStaticResource(string key)
            {
                // Searches page-level containers before the application, so a key defined there
                // overrides the app-wide value.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }
                // The ResourceDictionary indexer throws KeyNotFoundException when the key is in
                // none of the searched dictionaries.
                return Application.Current.Resources[key];
            }
        }
    }
}
