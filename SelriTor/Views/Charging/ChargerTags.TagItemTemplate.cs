/*
 * Builds in code the item template for the charger tag list on the ChargerTags page. Each item is
 * a rounded, shadowed white card holding a four-column grid: the bound description, a thin
 * separator, the bound serial number and a red delete button. The template binds to each item's
 * Description, SerialNumber and Delete properties. The delete tap also passes the enclosing
 * ChargerTagsViewModel as the command parameter. Colors come from GetColorResource, which checks
 * the page's resources before the application's.
 */
using SelriTor.Resources;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging
{
    public partial class ChargerTags : ContentPage
    {
        private DataTemplate CreateTagItemTemplate()
        {
            // The factory lambda runs once for each item view created, so every item gets its own
            // controls, and binding paths without a source resolve against that item's
            // BindingContext.
            return new DataTemplate(() =>
            {
                var descriptionLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 20d,
                    TextColor = GetColorResource("SecondaryColor"),
                    VerticalOptions = LayoutOptions.Center,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));

                var descriptionStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(10d, 15d),
                    VerticalOptions = LayoutOptions.Center
                };
                descriptionStack.Children.Add(descriptionLabel);
                // Column indexes must match the ColumnDefinitions added below; column 0 is the
                // first 4-star column.
                Grid.SetColumn(descriptionStack, 0);

                var separator = new BoxView
                {
                    WidthRequest = 1d,
                    Color = Color.FromHex("#B2DAFC")
                };
                // Column 1 is Auto-sized, so this separator's 1-unit WidthRequest sets that
                // column's width.
                Grid.SetColumn(separator, 1);

                var serialNumberLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 14d,
                    TextColor = GetColorResource("SecondaryColor"),
                    VerticalOptions = LayoutOptions.Center,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                serialNumberLabel.SetBinding(Label.TextProperty, new Binding("SerialNumber"));

                var serialNumberStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(5d, 5d),
                    VerticalOptions = LayoutOptions.Center
                };
                serialNumberStack.Children.Add(serialNumberLabel);
                Grid.SetColumn(serialNumberStack, 2);

                var deleteTap = new TapGestureRecognizer();
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("Delete"));
                // The parameter binding finds the nearest ancestor whose BindingContext is a
                // ChargerTagsViewModel and passes that view model itself ("."). The item's Delete
                // command therefore receives the page view model rather than the tag item.
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                    new Binding(".", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ChargerTagsViewModel))));

                var deleteLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    Text = SelriTorResource.Delete,
                    FontSize = 14d,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };

                // CornerRadius takes top-left, top-right, bottom-left, bottom-right, so this
                // button keeps a square top-left corner and rounds the other three by 18.
                var deleteButton = new PancakeView
                {
                    Padding = new Thickness(5d, 15d),
                    BackgroundColor = GetColorResource("ErrorColor"),
                    CornerRadius = new CornerRadius(0, 18, 18, 18),
                    Content = deleteLabel
                };
                deleteButton.GestureRecognizers.Add(deleteTap);
                Grid.SetColumn(deleteButton, 3);

                var grid = new Grid
                {
                    Margin = new Thickness(0d)
                };
                // Star columns share the width left after the Auto separator in a 4:4:2 ratio. For
                // example, a 301-unit-wide grid minus the 1-unit separator leaves 300 units, split
                // 120, 120 and 60.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.Children.Add(descriptionStack);
                grid.Children.Add(separator);
                grid.Children.Add(serialNumberStack);
                grid.Children.Add(deleteButton);

                var card = new PancakeView
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    CornerRadius = new CornerRadius(18),
                    Padding = new Thickness(0d),
                    Shadow = new DropShadow
                    {
                        Color = Color.FromHex("#262525"),
                        Offset = new Point(0, 1),
                        Opacity = 0.2f,
                        BlurRadius = 5f
                    },
                    Content = grid
                };
                Grid.SetRow(card, 0);

                var root = new StackLayout
                {
                    Padding = new Thickness(10d)
                };
                // The root's 10-unit padding surrounds each card, spacing adjacent cards apart.
                root.Children.Add(card);

                return root;
            });
        }

        /// <summary>
        /// Looks in the page's own Resources first and falls back to Application.Current.Resources.
        /// The indexer throws KeyNotFoundException when neither dictionary has the key, and the
        /// cast throws InvalidCastException if the stored value is not a Color.
        /// </summary>
        private Color GetColorResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Color)value;

            return (Color)Application.Current.Resources[key];
        }
    }
}
