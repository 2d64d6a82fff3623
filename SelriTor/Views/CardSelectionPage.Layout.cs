/*
 * Builds the card-selection page's visual tree in code rather than XAML, binding every control to
 * a view-model property by name. The bindings resolve against the page's BindingContext, so
 * labels, visibility flags and commands all follow that object. Two payment paths exist side by
 * side: a standalone pay button and a back-plus-pay row, each shown by its own flag and both
 * invoking PayNowCommand. A busy indicator and two popups sit in the same grid cell as the main
 * content, so they draw over it.
 */
using System;
using SelriTor.Models;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace SelriTor.Views
{
    public partial class CardSelectionPage : ContentPage
    {
        public CardSelectionPage(bool showPayNow)
		{
			// No BindingContext is assigned here, so every binding stays unresolved until one is
			// set on the page.
			InitializeLayout();
		}

        private void InitializeLayout()
        {
            var totalAmountLabel = new Label();
            totalAmountLabel.SetBinding(Label.TextProperty, nameof(CardSelectionPageViewModel.TotalAmountString));

            var transactionFeeLabel = new Label();
            // This label and the total-with-fee label share one flag, so they always appear or
            // disappear together.
            transactionFeeLabel.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.IsTransactionFeeVisible));
            transactionFeeLabel.SetBinding(Label.TextProperty, nameof(CardSelectionPageViewModel.TotalTransactionFeeString));

            var totalWithFeeLabel = new Label();
            totalWithFeeLabel.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.IsTransactionFeeVisible));
            totalWithFeeLabel.SetBinding(Label.TextProperty, nameof(CardSelectionPageViewModel.TotalAmountWithTransactionFeeString));

            var backButton = new Button();
            backButton.SetBinding(Button.CommandProperty, nameof(CardSelectionPageViewModel.BackCommand));

            var payNowButton = new Button();
            payNowButton.SetBinding(Button.CommandProperty, nameof(CardSelectionPageViewModel.PayNowCommand));
            payNowButton.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.IsVisiblePayNow));
            payNowButton.SetBinding(Button.TextProperty, nameof(CardSelectionPageViewModel.PayNowText));

            // Has no text or visibility binding of its own, so it is shown or hidden only through
            // its parent row's TwoButtonLayout flag.
            var twoButtonPayButton = new Button();
            twoButtonPayButton.SetBinding(Button.CommandProperty, nameof(CardSelectionPageViewModel.PayNowCommand));

            var twoButtonLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, twoButtonPayButton }
            };
            twoButtonLayout.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.TwoButtonLayout));

            var busyIndicator = new ActivityIndicator();
            // Only IsRunning is bound, so the indicator keeps its place in the grid and just
            // starts or stops animating.
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(CardSelectionPageViewModel.LocalIsBusy));

            var successPopup = new StackLayout();
            successPopup.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.IsSuccessPopupView));

            var errorPopup = new StackLayout();
            errorPopup.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.IsErrorPopupView));

            var paymentSuccessView = new StackLayout();
            paymentSuccessView.SetBinding(IsVisibleProperty, nameof(CardSelectionPageViewModel.PaymentSuccess));
            // Nested inside the success popup, so it shows only when both IsSuccessPopupView and
            // PaymentSuccess are true.
            successPopup.Children.Add(paymentSuccessView);

            // Grid children added without row or column settings all fill cell 0,0, and later
            // children draw on top of earlier ones.
            Content = new Grid
            {
                Children =
                {
                    new StackLayout
                    {
                        Children =
                        {
                            totalAmountLabel,
                            transactionFeeLabel,
                            totalWithFeeLabel,
                            payNowButton,
                            twoButtonLayout
                        }
                    },
                    busyIndicator,
                    successPopup,
                    errorPopup
                }
            };
        }

        private void PayNowClick(object sender, EventArgs e)
		{

		}
    }
}
