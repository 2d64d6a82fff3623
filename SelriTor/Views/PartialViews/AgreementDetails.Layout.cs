/*
 * Builds the agreement details popup in code: a vertical list of captions, each followed by a
 * bound value label, inside a rounded frame that sits over a dimming layer. AddDetail adds one
 * caption and value pair per call, in call order.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    public partial class AgreementDetails : ContentView
    {
        /// <summary>
        /// Builds the whole view in code. The overlay is added before the frame so the frame draws
        /// over the half-transparent black layer in the same grid cell.
        /// </summary>
        private void InitializeComponent()
        {
            var details = new StackLayout();
            AddDetail(details, SelriTorResource.MyAgreements, "CarLimit");
            AddDetail(details, SelriTorResource.AgreementName, "CarLimit");
            AddDetail(details, SelriTorResource.Zone, "CarLimit");
            AddDetail(details, SelriTorResource.Fromdate, "CarLimit");
            AddDetail(details, SelriTorResource.Todate, "CarLimit");
            AddDetail(details, SelriTorResource.NoEndDate, "CarLimit");
            AddDetail(details, SelriTorResource.FromTime, "CarLimit");
            AddDetail(details, SelriTorResource.ToTime, "CarLimit");
            AddDetail(details, SelriTorResource.TerminationPeriodMonth, "CarLimit");
            AddDetail(details, SelriTorResource.CarLimits, "CarLimit");
            AddDetail(details, SelriTorResource.FixedPeriod, "CarLimit");
            AddDetail(details, SelriTorResource.is24hr_7d, "CarLimit");
            AddDetail(details, SelriTorResource.TotalPrice_NOK_, "CarLimit");
            AddDetail(details, SelriTorResource.MVAAmount_NOK_, "CarLimit");
            AddDetail(details, SelriTorResource.CreatedBy, "CarLimit");

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            row.Children.Add(details);

            var frame = new Frame
            {
                CornerRadius = 20f,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20, 0, 20, 0),
                Content = row
            };
            Grid.SetRow(frame, 0);

            var overlay = new Grid
            {
                BackgroundColor = Color.Black,
                Opacity = 0.5,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(overlay, 0);

            var root = new Grid();
            root.Children.Add(overlay);
            root.Children.Add(frame);

            Content = root;
        }

        private static void AddDetail(StackLayout details, string caption, string bindingPath)
        {
            // Throws if the application resources have no "LabelColor" entry, and the cast fails
            // if that entry is not a Color.
            var labelColor = (Color)Application.Current.Resources["LabelColor"];

            // The caption is bold at 20 points and the value below it is regular at 18. Each call
            // adds two children, so the list holds twice as many labels as there are calls.
            var captionLabel = new Label
            {
                Text = caption,
                FontFamily = "OpenSansBold",
                FontSize = 20,
                TextColor = labelColor,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            details.Children.Add(captionLabel);

            var valueLabel = new Label
            {
                FontSize = 18,
                TextColor = labelColor,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            // The path resolves against the BindingContext this view inherits, so the value stays
            // empty until a context is set.
            valueLabel.SetBinding(Label.TextProperty, bindingPath);
            details.Children.Add(valueLabel);
        }
    }
}
