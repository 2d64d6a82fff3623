/*
 * Builds in code the item views for the ChargingSessions page's session list: the tag filter tile,
 * the empty view and one card per charging session. Each nested loader holds a back-reference to
 * the page in root and produces new content on every LoadDataTemplate call. The first two loaders
 * take the page's own templates and turn them into content with CreateContent. The session loader
 * builds a collapsed card and an expanded card and binds both to the item's IsExpanded, so the
 * item alone decides which one is visible. Colors and the converter come from
 * root.LookupStaticResource, so root must be set before any load.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SelriTor.Views.Charging
{
    /// <summary>
    /// The template loaders that InitializeComponent (ChargingSessions.Layout) uses: the tag filter tile (.CommentTemplate), the
    /// empty view (.NoDataTemplate) and the session card, built from the item template of ChargingSessions.xaml.
    /// </summary>
    public partial class ChargingSessions : ContentPage
    {
        /// <summary>
        /// Loader for the tag filter tile. It asks the page for its comment template on every load
        /// and returns that template's content.
        /// </summary>
        private sealed class ChargingTagFilterTemplate
        {
            /// <summary>
            /// The page that owns the templates; a null value fails with NullReferenceException on
            /// the first load.
            /// </summary>
            internal ChargingSessions root;

            internal object LoadDataTemplate() => root.CreateCommentTemplate().CreateContent();
        }

        /// <summary>
        /// Loader for the view shown when the list has no sessions. It works like the tag filter
        /// loader, but uses the page's no-data template.
        /// </summary>
        private sealed class EmptySessionsTemplate
        {
            internal ChargingSessions root;

            internal object LoadDataTemplate() => root.CreateNoDataTemplate().CreateContent();
        }

        /// <summary>
        /// Loader for one session row. It builds the whole row tree in code instead of using a
        /// DataTemplate.
        /// </summary>
        private sealed class ChargingSessionTemplate
        {
            /// <summary>
            /// Used only to resolve the color and converter resources while the row is built.
            /// </summary>
            internal ChargingSessions root;

            /// <summary>
            /// One session: a collapsed card, shown while IsExpanded is false, and an expanded card with the
            /// session details. A tap on either header runs the item's ExpandSessionDetail.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Both colors are read once per row and unboxed directly, so a resource that is
                // not a Color throws here.
                var primaryColor = (Color)root.LookupStaticResource("PrimaryColor");
                var secondaryColor = (Color)root.LookupStaticResource("SecondaryColor");

                // Collapsed card: zone text in the secondary color and charger code in the primary
                // color, with the expand arrow. The top-left corner is square and the other three
                // corners have radius 18.
                var collapsedCard = new PancakeView
                {
                    Margin = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    CornerRadius = new CornerRadius(0, 18, 18, 18),
                    Padding = new Thickness(18, 0),
                    Shadow = CreateShadow(),
                    Content = CreateHeader(secondaryColor, primaryColor, Color.FromHex("#b2dafc"), "expandArrowNew.png")
                };
                // The inverted converter makes this card visible only while IsExpanded is false.
                // Because the expanded card binds to the same value without a converter, exactly
                // one of the two cards shows.
                collapsedCard.SetBinding(VisualElement.IsVisibleProperty, "IsExpanded",
                    converter: (IValueConverter)root.LookupStaticResource("InvertedBoolConverter"));
                // Each tappable view gets a new recognizer from CreateExpandTap instead of sharing
                // one instance.
                collapsedCard.GestureRecognizers.Add(CreateExpandTap());

                // The expanded header reuses the same header layout, with white text and divider
                // on a primary-color background and the collapse arrow.
                var header = CreateHeader(Color.White, Color.White, Color.White, "collapseArrowNew.png");
                header.Margin = new Thickness(0);
                header.Padding = new Thickness(18, 0);
                header.HorizontalOptions = LayoutOptions.FillAndExpand;
                header.BackgroundColor = primaryColor;
                // This tap and the collapsed card's tap send the same command and the same
                // parameter, so any change to IsExpanded happens on the item's side.
                header.GestureRecognizers.Add(CreateExpandTap());

                // Six caption/value rows, separated by 1-unit rules in the primary color.
                var details = new StackLayout { Margin = new Thickness(0), Padding = new Thickness(18, 20) };
                // Only this row passes true for truncate, so a long tag description is cut at the
                // tail; the other values keep the label's default wrapping.
                details.Children.Add(CreateDetailRow(SelriTorResource.ChargingTag, "IdTagDescription", secondaryColor, true));
                details.Children.Add(CreateLine(primaryColor));
                details.Children.Add(CreateDetailRow(SelriTorResource.StartedTable, "StartDateString", secondaryColor, false));
                details.Children.Add(CreateLine(primaryColor));
                details.Children.Add(CreateDetailRow(SelriTorResource.FinishedTable, "FinishedDateString", secondaryColor, false));
                details.Children.Add(CreateLine(primaryColor));
                details.Children.Add(CreateDetailRow(SelriTorResource.PaymentMethodTable, "PaymentMethod", secondaryColor, false));
                details.Children.Add(CreateLine(primaryColor));
                details.Children.Add(CreateDetailRow(SelriTorResource.ChargedKWHTable, "ChargedkWH", secondaryColor, false));
                details.Children.Add(CreateLine(primaryColor));
                details.Children.Add(CreateDetailRow(SelriTorResource.Price, "Price", secondaryColor, false));

                // Spacing 0 keeps the colored header flush against the white details panel below
                // it.
                var expandedContent = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0,
                    Padding = new Thickness(0)
                };
                expandedContent.Children.Add(header);
                // Only the bottom corners are rounded (18), so the panel meets the square-edged
                // header without a gap in the curve.
                expandedContent.Children.Add(new PancakeView
                {
                    BackgroundColor = Color.FromHex("#FFFFFF"),
                    CornerRadius = new CornerRadius(0, 0, 18, 18),
                    Content = details
                });

                // The expanded card adds a 3-unit border drawn inside its bounds and a 10-unit
                // bottom margin, where the collapsed card has 5.
                var expandedCard = new PancakeView
                {
                    Margin = new Thickness(10, 5, 10, 10),
                    BackgroundColor = Color.White,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    CornerRadius = new CornerRadius(0, 18, 18, 18),
                    Shadow = CreateShadow(),
                    Border = new Border { Color = primaryColor, Thickness = 3, DrawingStyle = BorderDrawingStyle.Inside },
                    Content = expandedContent
                };
                // This binding has no converter, so the card is visible while IsExpanded is true.
                expandedCard.SetBinding(VisualElement.IsVisibleProperty, "IsExpanded");

                // Both cards stay in the tree for the whole life of the row. Expanding or
                // collapsing only flips visibility and never rebuilds views.
                var item = new StackLayout();
                item.Children.Add(collapsedCard);
                item.Children.Add(expandedCard);
                return item;
            }

            /// <summary>
            /// Returns a new shadow on every call, so each card gets its own instance.
            /// </summary>
            private static DropShadow CreateShadow()
            {
                return new DropShadow { Color = Color.FromHex("#262525"), Offset = new Point(0, 1), Opacity = 0.15f, BlurRadius = 3 };
            }

            private static TapGestureRecognizer CreateExpandTap()
            {
                var tap = new TapGestureRecognizer();
                // The command is resolved by name on the row's binding context, which is the
                // session item.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, "ExpandSessionDetail");
                // "." binds the parameter to the binding context itself, so the command receives
                // the session that was tapped.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                return tap;
            }

            /// <summary>
            /// Zone and charger code on the left, a divider, and the charge date with the two icons on the right.
            /// </summary>
            private static Grid CreateHeader(Color zoneColor, Color codeColor, Color dividerColor, string arrowIcon)
            {
                var grid = new Grid { Margin = new Thickness(0) };
                // Columns are 5*, a fixed 2 and 2*. For a 302-unit-wide header, the divider takes
                // 2 and the remaining 300 split 5:2, giving about 214.3 and 85.7.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // zoneColor also colors the date label on the right, so a single argument sets
                // both lighter texts.
                var zoneLabel = new Label { HorizontalTextAlignment = TextAlignment.Start, FontSize = 16, TextColor = zoneColor, LineBreakMode = LineBreakMode.TailTruncation };
                zoneLabel.SetBinding(Label.TextProperty, "ZoneName");
                // The charger code is always shown in upper case, bold and larger, and is cut at
                // the tail if it is too long.
                var codeLabel = new Label { HorizontalTextAlignment = TextAlignment.Start, TextTransform = TextTransform.Uppercase, FontSize = 20, FontAttributes = FontAttributes.Bold, TextColor = codeColor, LineBreakMode = LineBreakMode.TailTruncation };
                codeLabel.SetBinding(Label.TextProperty, "ChargerCode");
                var left = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(5, 15) };
                left.Children.Add(zoneLabel);
                left.Children.Add(codeLabel);
                Grid.SetColumn(left, 0);
                grid.Children.Add(left);

                // The divider fills the 2-unit column for the full row height, because a BoxView
                // with no size request stretches.
                var divider = new BoxView { Color = dividerColor };
                Grid.SetColumn(divider, 1);
                grid.Children.Add(divider);

                var dateLabel = new Label { HorizontalTextAlignment = TextAlignment.Start, FontSize = 16, TextColor = zoneColor };
                dateLabel.SetBinding(Label.TextProperty, "ChargedDate");
                var icons = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(6, 0) };
                icons.Children.Add(new Image { Source = "chargingNew.png", HorizontalOptions = LayoutOptions.StartAndExpand, HeightRequest = 25 });
                // The arrow image is the only part of the header that differs between the
                // collapsed and expanded forms besides the colors.
                icons.Children.Add(new Image { Source = arrowIcon, HorizontalOptions = LayoutOptions.EndAndExpand, HeightRequest = 25 });
                var right = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(5, 15) };
                right.Children.Add(dateLabel);
                right.Children.Add(icons);
                Grid.SetColumn(right, 2);
                grid.Children.Add(right);
                return grid;
            }

            /// <summary>
            /// Puts a bold caption on the left and, on the right, a value bound to valuePath on the
            /// session item, both in textColor.
            /// </summary>
            private static StackLayout CreateDetailRow(string caption, string valuePath, Color textColor, bool truncate)
            {
                var row = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(10) };
                row.Children.Add(new Label { Text = caption, TextColor = textColor, FontSize = 16, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.StartAndExpand });
                var value = new Label { TextColor = textColor, FontSize = 16, HorizontalOptions = LayoutOptions.EndAndExpand };
                if (truncate)
                {
                    value.LineBreakMode = LineBreakMode.TailTruncation;
                }
                value.SetBinding(Label.TextProperty, valuePath);
                row.Children.Add(value);
                return row;
            }

            /// <summary>
            /// A 1-unit-high rule that stretches to the width of the details stack.
            /// </summary>
            private static BoxView CreateLine(Color color)
            {
                return new BoxView { Color = color, HeightRequest = 1 };
            }
        }
    }
}
