/*
 * Builds the parking session history page's list templates in code rather than from markup. Each
 * loader method makes a fresh template object, points its root at the page and returns what
 * LoadDataTemplate builds. For one session, LoadDataTemplate reads two colors from the application
 * resources. It then stacks a header, a divider, rows made by CreateRow and a button bar made by
 * CreateButton inside a rounded, shadowed card. Every binding path resolves against the item the
 * card is created for, so the views themselves hold no session data.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SelriTor.Views
{
    /// <summary>
    /// The template loaders that InitializeComponent (ParkingSessionHistory.Layout) names: the empty view of
    /// ParkingSessionHistory.XamlRuntime and the session card, ListItemTemplate.LoadDataTemplate.
    /// </summary>
    public partial class ParkingSessionHistory : ContentPage
    {
        /// <summary>
        /// A new template object is made on each call, and root is set before loading, so nothing
        /// carries over between calls.
        /// </summary>
        private object LoadEmptyViewTemplate() => new EmptyViewTemplate { root = this }.LoadDataTemplate();

        /// <summary>
        /// ListItemTemplate.LoadDataTemplate creates new views every time it runs, so no two cards
        /// share a view.
        /// </summary>
        private object LoadParkingHistoryItemTemplate() => new ListItemTemplate { root = this }.LoadDataTemplate();

        private sealed partial class ListItemTemplate
        {
            /// <summary>
            /// One ParkingSessionViewModel: icon, zone and date on top, then the session rows, and the
            /// receipt and cancel buttons, each shown by its own flag with the session as parameter.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Both colors are read again for every card. The indexer throws if either key is
                // missing, and the cast throws if the entry is not a Color.
                var labelColor = (Color)Application.Current.Resources["LabelColor"];
                var primaryColor = (Color)Application.Current.Resources["PrimaryColor"];

                var icon = new Image { HeightRequest = 30, VerticalOptions = LayoutOptions.Center };
                icon.SetBinding(Image.SourceProperty, "SessionIcon");
                var zoneLabel = new Label { FontFamily = "OpenSansBold", FontSize = 18, TextColor = labelColor, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center };
                zoneLabel.SetBinding(Label.TextProperty, "ZoneName");
                zoneLabel.SetBinding(Label.LineBreakModeProperty, "Wrap");
                var dateLabel = new Label { FontFamily = "OpenSansRegular", FontSize = 14, TextColor = labelColor, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
                dateLabel.SetBinding(Label.TextProperty, "EntryDate");
                // The zone label expands into the free space, which pushes the date to the right
                // end of the header.
                var header = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 10 };
                header.Children.Add(icon);
                header.Children.Add(zoneLabel);
                header.Children.Add(dateLabel);

                var content = new StackLayout { Spacing = 6 };
                content.Children.Add(header);
                // A line one unit high, in the primary color, separates the header from the rows.
                content.Children.Add(new BoxView { Color = primaryColor, HeightRequest = 1 });
                // A null visibility path leaves the row always shown; only the last three rows
                // follow a flag.
                content.Children.Add(CreateRow(SelriTorResource.LicensePlate, "LicensePlate", null, labelColor));
                // The caption is null here because CreateRow binds it from EntryTimeLbl on the
                // item instead.
                content.Children.Add(CreateRow(null, "EntryTime", null, labelColor, "EntryTimeLbl"));
                content.Children.Add(CreateRow(SelriTorResource.FinishedTable, "ExitTime", null, labelColor));
                content.Children.Add(CreateRow(null, "Amount", null, labelColor, "PriceLbl"));
                content.Children.Add(CreateRow(SelriTorResource.Status, "PaymentStatus", "IsvisiablePaymentStatus", labelColor));
                content.Children.Add(CreateRow(SelriTorResource.PaymentMethodTable, "PaymentType", "IsVisiblePaymentType", labelColor));
                content.Children.Add(CreateRow(SelriTorResource.Comment, "Comment", "ShowComment", labelColor));

                var buttons = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End };
                // Both buttons run a command found on the item itself, not on the page.
                buttons.Children.Add(CreateButton(SelriTorResource.PrintReceipts, "PrintReciept", "IsVisibleReciept", primaryColor));
                buttons.Children.Add(CreateButton(SelriTorResource.Cancel, "CancelCommand", "IsCancelable", primaryColor));
                content.Children.Add(buttons);

                return new PancakeView
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 18,
                    Margin = new Thickness(10, 0, 10, 0),
                    Padding = new Thickness(15),
                    Shadow = new DropShadow { Color = Color.Black, Offset = new Point(0, 2), Opacity = 0.2f, BlurRadius = 3 },
                    Content = content
                };
            }

            /// <summary>
            /// A caption and a bound value; the caption is bound too when captionPath is given, and the
            /// row follows visiblePath when that is given.
            /// </summary>
            private static StackLayout CreateRow(string caption, string valuePath, string visiblePath, Color textColor, string captionPath = null)
            {
                // When captionPath is given, its binding replaces this text once a binding context
                // arrives.
                var captionLabel = new Label { Text = caption, FontFamily = "OpenSansBold", FontSize = 14, TextColor = textColor, HorizontalOptions = LayoutOptions.StartAndExpand };
                if (captionPath != null)
                {
                    captionLabel.SetBinding(Label.TextProperty, captionPath);
                }
                var valueLabel = new Label { FontFamily = "OpenSansRegular", FontSize = 14, TextColor = textColor, HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = TextAlignment.End };
                valueLabel.SetBinding(Label.TextProperty, valuePath);
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                row.Children.Add(captionLabel);
                row.Children.Add(valueLabel);
                if (visiblePath != null)
                {
                    row.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                }
                return row;
            }

            /// <summary>
            /// Unlike CreateRow, this binds visiblePath without a null check, so every caller must
            /// pass one; both current callers do.
            /// </summary>
            private static Button CreateButton(string text, string commandPath, string visiblePath, Color backgroundColor)
            {
                var button = new Button { Text = text, BackgroundColor = backgroundColor, TextColor = Color.White, CornerRadius = 5, Padding = new Thickness(10, 0) };
                button.SetBinding(Button.CommandProperty, commandPath);
                // The path "." binds the parameter to the whole binding context, so the command
                // receives the item this card shows.
                button.SetBinding(Button.CommandParameterProperty, ".");
                button.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                return button;
            }
        }
    }
}
