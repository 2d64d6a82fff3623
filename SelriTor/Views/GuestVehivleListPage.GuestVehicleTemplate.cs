/*
 * Builds the item template for a list of planned guest parkings, where each item is a rounded,
 * bordered frame around a two-column grid. Column 0 stacks four rows: a bound entry label, the
 * start time, a fixed exit caption and the end time. Column 1 holds a delete button that spans all
 * four rows. All bindings resolve against the list item, so each item must expose EntryLbl,
 * StartTime, EndTime and a DeletePlannedParking command.
 */
using SelriTor.Resources;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    public partial class GuestVehivleListPage : ContentPage
    {
        private DataTemplate CreateGuestVehicleTemplate()
        {
            // The lambda runs once for each displayed item, so every row gets its own grid, labels
            // and button rather than shared instances.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The Auto column takes only the width the labels need, and the Star column fills
                // the rest so the End-aligned button sits at the right edge.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var entryLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = Color.DarkGray
                };
                Grid.SetColumn(entryLabel, 0);
                entryLabel.SetBinding(Label.TextProperty, "EntryLbl");
                grid.Children.Add(entryLabel);

                var deleteButton = new ImageButton
                {
                    Source = ImageSource.FromFile("Terminate.png"),
                    BackgroundColor = Color.Default,
                    WidthRequest = 40,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetRow(deleteButton, 0);
                // Spanning rows 0 to 3 keeps the button beside the whole text stack, and
                // VerticalOptions.Start pins it to the top.
                Grid.SetRowSpan(deleteButton, 4);
                Grid.SetColumn(deleteButton, 1);
                // The command is looked up on the item itself, not on the page's view model.
                deleteButton.SetBinding(ImageButton.CommandProperty, "DeletePlannedParking");
                // The "." path passes the whole bound item as the parameter, so the command
                // receives the exact entry to delete.
                deleteButton.SetBinding(ImageButton.CommandParameterProperty, ".");
                grid.Children.Add(deleteButton);

                var startTimeLabel = new Label();
                Grid.SetColumn(startTimeLabel, 0);
                Grid.SetRow(startTimeLabel, 1);
                startTimeLabel.SetBinding(Label.TextProperty, "StartTime");
                grid.Children.Add(startTimeLabel);

                // This caption is fixed resource text, so it is the same on every item.
                var exitLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Text = SelriTorResource.GuestparkingExit,
                    TextColor = Color.DarkGray
                };
                Grid.SetColumn(exitLabel, 0);
                Grid.SetRow(exitLabel, 2);
                grid.Children.Add(exitLabel);

                var endTimeLabel = new Label();
                Grid.SetColumn(endTimeLabel, 0);
                Grid.SetRow(endTimeLabel, 3);
                endTimeLabel.SetBinding(Label.TextProperty, "EndTime");
                grid.Children.Add(endTimeLabel);

                return new Frame
                {
                    BackgroundColor = Color.FromHex("#FCFCFC"),
                    BorderColor = Color.FromHex("#55B363"),
                    CornerRadius = 15,
                    Margin = new Thickness(4),
                    HasShadow = false,
                    Content = grid
                };
            });
        }
    }
}
