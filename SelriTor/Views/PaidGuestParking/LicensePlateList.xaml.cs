/*
 * Code-behind for a license plate page that builds its view model from the navigation parameters
 * and passes search and suggestion-closing events on to it. When an entry gains focus, the page
 * doubles the scroll content's height and scrolls the entry into view. When focus leaves, it
 * restores the height after a delay. A focus flag and the first measured height are shared between
 * these delayed timer callbacks.
 */
using System;
using SelriTor.Controls;
using SelriTor.ViewModels.PaidGuestParking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PaidGuestParking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicensePlateList : ContentPage
    {
        /// <summary>
        /// Measured once, on the first focus, while zero. Later focuses reuse it, so doubling never
        /// compounds: 400 stays a request of 800.
        /// </summary>
        double originalHeight;
        /// <summary>
        /// Set on focus and cleared on unfocus, so a quick move to another entry cancels the
        /// pending height reset.
        /// </summary>
        bool currentlyFocused;
        readonly LicensePlateListViewModel model;

        public LicensePlateList(PaidGuestParkingNavigation parameters)
        {
            InitializeComponent();
            model = new LicensePlateListViewModel(parameters, Navigation);
            BindingContext = model;
        }

        protected void CommentScroll(object sender, EventArgs eventArgs) {
            currentlyFocused = true;
            var field = (BorderlessEntry)sender;
            Frame container = (Frame)field.FindByName("FieldContainer");
            
            // The quarter-second delay lets layout settle before measuring and scrolling, and
            // returning false makes the timer fire once.
            Device.StartTimer(TimeSpan.FromSeconds(.25), () =>
            {
                if (originalHeight == 0) {
                    originalHeight = licenseListScrollChild.Height;
                }
                licenseListScrollChild.HeightRequest = originalHeight * 2;
                // Subtracting the top margin keeps the frame's margin visible above the field.
                licenseListScroll.ScrollToAsync(0, container.Y - container.Margin.Top, false);
                return false;
            });
        }

        protected void SearchLicensePlates(object sender, EventArgs eventArgs) {
            currentlyFocused = true;
            var field = (BorderlessEntry)sender;
            Frame container = (Frame)field.FindByName("FieldContainer");

            if (originalHeight == 0) {
                originalHeight = licenseListScrollChild.Height;
            }
            Device.StartTimer(TimeSpan.FromSeconds(.25), () =>
            {
                licenseListScrollChild.HeightRequest = originalHeight * 2;
                licenseListScroll.ScrollToAsync(0, container.Y - container.Margin.Top, false);
                return false;
            });
            model.SearchLicensePlates(sender, eventArgs);
        }

        protected void UnFocusTextBox(object sender, EventArgs eventArgs)
        {
            currentlyFocused = false;
            // Waits 0.2 s so that a focus event on another entry can set the flag first.
            Device.StartTimer(TimeSpan.FromSeconds(.2), () =>
            {
                if (!currentlyFocused) {
                    licenseListScrollChild.HeightRequest = originalHeight;
                }
                return false;
            });
            // Suggestions close on every unfocus, whether or not the height is later reset.
            model.CloseSuggestions(sender, eventArgs);
        }

        protected void CloseSuggestions(object sender, EventArgs eventArgs) {
            model.CloseSuggestions(sender, eventArgs);
        }

		void SearchLicensePlates(object sender, FocusEventArgs e)
		{

		}

		void CloseSuggestions(object sender, TextChangedEventArgs e)
		{

		}
	}
}
