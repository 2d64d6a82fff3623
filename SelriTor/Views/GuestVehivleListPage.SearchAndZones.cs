/*
 * Toggles a search overlay over the guest vehicle list and builds the item templates for that
 * list. Every place that shows the search list also disables the vehicle scroll view, and every
 * place that hides it re-enables the scroll, so the two stay in step. Leaving the page hides the
 * overlay. The zone template lays out a name header, an add-guest button bound to a page-level
 * command, and a nested parkings list that uses a separate parking template.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.ViewModels;
using SelriTor.Resources;

namespace SelriTor.Views
{
    public partial class GuestVehivleListPage : ContentPage
    {
        /// <summary>
        /// Acts only when the search list exists and is showing, and ignores its arguments, so it
        /// can also be called with nulls as a plain reset.
        /// </summary>
        private void Used_TransactionInitiatedEvent(object sender, System.EventArgs e)
        {
            if (SearchList != null && SearchList.IsVisible)
            {
                SearchList.IsVisible = false;
                guestVehiclesScroll.IsEnabled = true;
            }
        }

        /// <summary>
        /// Flips the overlay: if hidden, it is shown and the list beneath stops scrolling; if
        /// shown, it is hidden and scrolling resumes.
        /// </summary>
        private void InitiateSearch(object sender, EventArgs e)
        {
            if (SearchList.IsVisible == false)
            {
                SearchList.IsVisible = true;
                guestVehiclesScroll.IsEnabled = false;
            }
            else
            {
                SearchList.IsVisible = false;
                guestVehiclesScroll.IsEnabled = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Reuses the handler with null arguments so the overlay is closed whenever the user
            // navigates away.
            Used_TransactionInitiatedEvent(null, null);
        }

        /// <summary>
        /// Template for a list with no items: one centered label with the localized empty-data
        /// text.
        /// </summary>
        private DataTemplate CreateEmptyDataTemplate()
        {
            return new DataTemplate(() => new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = SelriTorResource.EmptyData,
                FontSize = 22,
                TextColor = Color.FromHex("#252323"),
                FontFamily = "OpenSans"
            });
        }

        private DataTemplate CreateZoneTemplate()
        {
            // The factory runs once per zone item, and the bindings below resolve against that
            // zone as their BindingContext.
            return new DataTemplate(() =>
            {
                var zoneLabel = new Label
                {
                    FontFamily = "OpenSansBold",
                    FontSize = 20,
                    TextColor = GetLabelColor(),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                zoneLabel.SetBinding(Label.TextProperty, "ZoneName");

                var headerLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                headerLayout.Children.Add(zoneLabel);

                var addGuestButton = new Button
                {
                    Text = SelriTorResource.AddGuest,
                    BackgroundColor = Color.FromHex("#263D82"),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 242,
                    Margin = new Thickness(25, 5, 25, 5),
                    TextColor = Color.White,
                    CornerRadius = 20,
                    Padding = new Thickness(10)
                };
                // The item's context is the zone, so the command path goes through the page's own
                // BindingContext; the "." binding passes the zone itself as the parameter.
                addGuestButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.StartPaidGuestParking", source: thispage));
                addGuestButton.SetBinding(Button.CommandParameterProperty, ".");
                // The button is hidden for zones whose PaidGuestParkingAllowed is false.
                addGuestButton.SetBinding(VisualElement.IsVisibleProperty, "PaidGuestParkingAllowed");

                var buttonLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(buttonLayout, 0);
                Grid.SetRow(buttonLayout, 0);
                buttonLayout.Children.Add(addGuestButton);

                var parkingsLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Each entry in the zone's Parkings collection becomes a child view built from the
                // parking template.
                parkingsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Parkings");
                BindableLayout.SetItemTemplate(parkingsLayout, CreateParkingTemplate());

                var zoneContent = new StackLayout();
                zoneContent.Children.Add(headerLayout);
                zoneContent.Children.Add(buttonLayout);
                zoneContent.Children.Add(parkingsLayout);

                return new Frame
                {
                    Margin = new Thickness(0, 10, 0, 10),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    BackgroundColor = Color.FromHex("#EDEDED"),
                    Content = zoneContent
                };
            });
        }

        private Color GetLabelColor()
        {
            object labelColor;
            // Page resources are checked first, then the application's, so a page-level
            // "LabelColor" overrides the app-wide one. If neither defines it, labelColor stays
            // null and the cast to Color throws.
            if (!Resources.TryGetValue("LabelColor", out labelColor))
            {
                Application.Current.Resources.TryGetValue("LabelColor", out labelColor);
            }
            return (Color)labelColor;
        }
    }
}
