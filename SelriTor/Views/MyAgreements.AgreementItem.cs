/*
 * Builds the card shown for each agreement in a list on this page. CreateAgreementItemTemplate
 * hands CreateAgreementItemView to a DataTemplate as a factory, so a new Frame is built for each
 * item. Its labels bind to CreatedBy, LicensePlate and EntryTime on that item's binding context.
 * Text color comes from GetLabelColor, which checks the page's resources before the application's.
 */
using System;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.FirebasePushNotification;
namespace SelriTor.Views
{
    public partial class MyAgreements : ContentPage
    {
        private DataTemplate CreateAgreementItemTemplate()
        {
            // Passing the method instead of a built view lets the template call it again for each
            // item, so no two items share controls.
            return new DataTemplate(CreateAgreementItemView);
        }

        private object CreateAgreementItemView()
        {
            // Looked up once per card and applied to the first two labels only; the entry time
            // spans set no color and keep the default.
            var labelColor = GetLabelColor();

            var createdByLabel = new Label
            {
                FontSize = 18,
                TextColor = labelColor,
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            createdByLabel.SetBinding(Label.TextProperty, "CreatedBy");

            var licensePlateLabel = new Label
            {
                FontSize = 18,
                TextColor = labelColor,
                LineBreakMode = LineBreakMode.CharacterWrap,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            licensePlateLabel.SetBinding(Label.TextProperty, "LicensePlate");

            // Only this span is bound; the caption and separator spans hold fixed text, so the
            // line reads as the resource caption, a colon, then the bound value.
            var entryTimeValueSpan = new Span { FontSize = 18 };
            entryTimeValueSpan.SetBinding(Span.TextProperty, "EntryTime");

            var entryTimeText = new FormattedString();
            entryTimeText.Spans.Add(new Span { Text = SelriTorResource.EntryTime, FontSize = 18 });
            entryTimeText.Spans.Add(new Span { Text = ": ", FontSize = 18 });
            entryTimeText.Spans.Add(entryTimeValueSpan);

            var entryTimeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                FormattedText = entryTimeText
            };

            var content = new StackLayout();
            content.Children.Add(createdByLabel);
            content.Children.Add(licensePlateLabel);
            content.Children.Add(entryTimeLabel);

            return new Frame
            {
                BackgroundColor = Color.FromHex("#FCFCFC"),
                BorderColor = Color.FromHex("#007BFF"),
                CornerRadius = 15,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(4),
                HasShadow = false,
                Content = content
            };
        }

        private Color GetLabelColor()
        {
            object value;
            // Page-level resources win over application ones; the is Color check skips a key
            // holding another type instead of failing on the cast.
            if (Resources != null && Resources.TryGetValue("LabelColor", out value) && value is Color)
                return (Color)value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("LabelColor", out value) && value is Color)
                return (Color)value;
            // With no Color under the key in either place, Color.Default leaves the labels with
            // the platform's default text color.
            return Color.Default;
        }
    }
}
