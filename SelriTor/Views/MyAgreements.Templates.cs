/*
 * Builds one agreement card for each item of the page's agreement list, so every bound path and
 * command resolves against that item rather than against the page's view model. A header tap runs
 * the item's ViewMoreCommand, and the details block and the minus icon both follow MinusVisible.
 * Rows and buttons come from CreateAgreementRow and CreateAgreementButton. The status row uses a
 * converter from the page's Resources, which InitializeComponent fills before it assigns this
 * template.
 */
using SelriTor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SelriTor.Views
{
    /// <summary>
    /// The agreement card that InitializeComponent (MyAgreements.Layout) names as LoadAgreementTemplate. It nests
    /// the active parking template of MyAgreements.AgreementItem and the shared agreement card of MyAgreements.SharedAgreementCard.
    /// </summary>
    public partial class MyAgreements : ContentPage
    {
        /// <summary>
        /// One MyAgreementModal: name and zone with the view-more toggle, the agreement rows (the status through
        /// the page's AgreementStatus converter), its active parkings and shares, and the action buttons, each
        /// running its command with the agreement as parameter.
        /// </summary>
        private object LoadAgreementTemplate()
        {
            // These colors are looked up once per card and passed to every row and button, so all
            // text and button colors on a card come from these two keys.
            var labelColor = GetColorResource("LabelColor");
            var primaryColor = GetColorResource("PrimaryColor");

            // StartAndExpand takes the spare width, which pushes the plus and minus icons to the
            // right end of the header.
            var nameLabel = new Label { FontFamily = "OpenSansBold", FontSize = 20, TextColor = primaryColor, HorizontalOptions = LayoutOptions.StartAndExpand };
            nameLabel.SetBinding(Label.TextProperty, "Agreement");
            var plusImage = new Image { Source = "PlushBlack.png", HeightRequest = 25 };
            // Each icon follows its own item flag, and the minus flag also drives the details
            // block below.
            plusImage.SetBinding(VisualElement.IsVisibleProperty, "PlusVisiable");
            var minusImage = new Image { Source = "MinusBlack.png", HeightRequest = 25 };
            minusImage.SetBinding(VisualElement.IsVisibleProperty, "MinusVisible");
            var header = new StackLayout { Orientation = StackOrientation.Horizontal };
            header.Children.Add(nameLabel);
            header.Children.Add(plusImage);
            header.Children.Add(minusImage);
            var viewMoreTap = new TapGestureRecognizer();
            viewMoreTap.SetBinding(TapGestureRecognizer.CommandProperty, "ViewMoreCommand");
            // "." binds to the card's own binding context, so the command receives the agreement
            // item itself. CreateAgreementButton passes its parameter the same way.
            viewMoreTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            header.GestureRecognizers.Add(viewMoreTap);

            var descriptionLabel = new Label { FontFamily = "OpenSansRegular", FontSize = 14, TextColor = labelColor };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");

            var details = new StackLayout { Spacing = 4 };
            // Only this block collapses; the header, zone and description stay visible.
            details.SetBinding(VisualElement.IsVisibleProperty, "MinusVisible");
            details.Children.Add(CreateAgreementRow(SelriTorResource.Fromdate, "FromDate", null, labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.Todate, "ToDate", null, labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.NoEndDate, "NoEnddate", null, labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.FromTime, "FromTime", "ShowValidDays", labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.ToTime, "ToTime", "ShowValidDays", labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.Days, "ValidDays", "ShowValidDays", labelColor));
            // Children[1] is the value label, because a non-null caption puts the caption label at
            // index 0. Binding the same TextProperty again replaces the plain binding with one
            // that goes through the AgreementStatus converter. Resources here is the page
            // dictionary set in InitializeComponent, and the cast throws if that entry is absent.
            var statusRow = CreateAgreementRow(SelriTorResource.Status, "AgreementStatusId", null, labelColor);
            ((Label)statusRow.Children[1]).SetBinding(Label.TextProperty, "AgreementStatusId", converter: (IValueConverter)Resources["AgreementStatus"]);
            details.Children.Add(statusRow);
            details.Children.Add(CreateAgreementRow(SelriTorResource.CarLimit, "CarLimit", null, labelColor));
            // A null caption leaves the value label alone at index 0, spanning the row.
            // AvailableParking and its parent variant each have their own visibility flag.
            details.Children.Add(CreateAgreementRow(null, "AvailableParking", "ShowAvailableParking", labelColor));
            details.Children.Add(CreateAgreementRow(null, "AvailableParkingParent", "ShowAvailableParkingParent", labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.ParkingPeriod, "CurrentPeriod", null, labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.TotalPrice, "TotalPrice", null, labelColor));
            // This row shares ShowDefaultCardEdit with the default card row below, so renewal and
            // card details show together.
            details.Children.Add(CreateAgreementRow(SelriTorResource.AutomaticRenewal, "AutomaticRenewalYesNo", "ShowDefaultCardEdit", labelColor));
            details.Children.Add(CreateAgreementRow(SelriTorResource.CreatedBy, "CreatedBy", null, labelColor));
            details.Children.Add(CreateAgreementRow(null, "SharedBy", "IsShared", labelColor));

            var defaultCardRow = CreateAgreementRow(SelriTorResource.DefaultCard, "DefaultCard", "ShowDefaultCardEdit", labelColor);
            // The button is appended after the value label, so the row reads caption, value, Edit.
            // It has no flag of its own and hides with the row.
            defaultCardRow.Children.Add(CreateAgreementButton(SelriTorResource.Edit, "EditDefaultCard", null, primaryColor));
            details.Children.Add(defaultCardRow);

            var activeParking = new StackLayout();
            activeParking.SetBinding(BindableLayout.ItemsSourceProperty, "ActiveParking");
            activeParking.SetBinding(VisualElement.IsVisibleProperty, "ShowActiveParking");
            // Each active parking of this agreement gets the template from
            // CreateAgreementItemTemplate, bound to that parking item.
            BindableLayout.SetItemTemplate(activeParking, CreateAgreementItemTemplate());
            details.Children.Add(activeParking);

            var sharedAgreements = new StackLayout();
            sharedAgreements.SetBinding(BindableLayout.ItemsSourceProperty, "SharedAgreements");
            sharedAgreements.SetBinding(VisualElement.IsVisibleProperty, "ShowSharedAgreements");
            // Each shared agreement item is rendered by LoadDataTemplate.
            BindableLayout.SetItemTemplate(sharedAgreements, new DataTemplate(LoadDataTemplate));
            details.Children.Add(sharedAgreements);

            var actions = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End };
            // The whole button bar follows ShowActions. Inside it, Expand/Reduce has no flag and
            // shows whenever the bar does, while the other two buttons also follow their own
            // flags.
            actions.SetBinding(VisualElement.IsVisibleProperty, "ShowActions");
            actions.Children.Add(CreateAgreementButton(SelriTorResource.ExpandReduceLbl, "ExpandReduce", null, primaryColor));
            actions.Children.Add(CreateAgreementButton(SelriTorResource.ShareAgreement, "ShareAgreement", "IsSharable", primaryColor));
            actions.Children.Add(CreateAgreementButton(SelriTorResource.MyAgreementTerminateButtonText, "TerminateAgreement", "IsHideTerminateButton", primaryColor));
            details.Children.Add(actions);

            var content = new StackLayout { Spacing = 6 };
            content.Children.Add(header);
            content.Children.Add(CreateAgreementRow(SelriTorResource.Zone, "Zone", null, labelColor));
            content.Children.Add(descriptionLabel);
            content.Children.Add(details);

            return new PancakeView
            {
                BackgroundColor = Color.White,
                CornerRadius = 18,
                Margin = new Thickness(10, 5, 10, 10),
                Padding = new Thickness(15),
                Shadow = new DropShadow { Color = Color.Black, Offset = new Point(0, 2), Opacity = 0.2f, BlurRadius = 3 },
                Content = content
            };
        }

        /// <summary>
        /// A caption and a bound value; without a caption the value fills the row. The row follows
        /// visiblePath when that is given.
        /// </summary>
        private static StackLayout CreateAgreementRow(string caption, string valuePath, string visiblePath, Color textColor)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (caption != null)
            {
                row.Children.Add(new Label { Text = caption, FontFamily = "OpenSansBold", FontSize = 14, TextColor = textColor, HorizontalOptions = LayoutOptions.StartAndExpand });
            }
            // With a caption, the value is pushed to the right end; without one, it fills the row.
            var valueLabel = new Label { FontFamily = "OpenSansRegular", FontSize = 14, TextColor = textColor, HorizontalOptions = caption == null ? LayoutOptions.FillAndExpand : LayoutOptions.End };
            valueLabel.SetBinding(Label.TextProperty, valuePath);
            row.Children.Add(valueLabel);
            // Without a visibility path, the row keeps the default visible state.
            if (visiblePath != null)
            {
                row.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            }
            return row;
        }

        /// <summary>
        /// Buttons follow the same pattern as rows: the command path resolves on the bound item,
        /// the parameter is the item itself, and visiblePath is optional.
        /// </summary>
        private static Button CreateAgreementButton(string text, string commandPath, string visiblePath, Color backgroundColor)
        {
            var button = new Button { Text = text, BackgroundColor = backgroundColor, TextColor = Color.White, CornerRadius = 5, Padding = new Thickness(10, 0), FontSize = 12 };
            button.SetBinding(Button.CommandProperty, commandPath);
            button.SetBinding(Button.CommandParameterProperty, ".");
            if (visiblePath != null)
            {
                button.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            }
            return button;
        }
    }
}
