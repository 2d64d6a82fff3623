/*
 * Debounces typing in a search box: every text change restarts a one-shot 500 ms timer, and only
 * after typing pauses does the callback move to the UI thread and pass the box's current text to
 * the view model's search.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.ViewModels.RentSpace;
using System.Timers;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManualParkingAreaList : ContentPage
    {
        private ManualParkingAreaListViewModel model;
        private System.Timers.Timer searchTimer;
        const int DebounceDelay = 500;

        public ManualParkingAreaList()
        {
            InitializeComponent();
            model = new ManualParkingAreaListViewModel();
            BindingContext = model;

            // Initialize the debounce timer
            searchTimer = new System.Timers.Timer(DebounceDelay) { AutoReset = false };
            // System.Timers.Timer raises Elapsed off the UI thread, which is why the handler
            // marshals back before touching controls.
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        /// <summary>
        /// Stop followed by Start resets the countdown, so keystrokes at 0, 300 and 600 ms trigger
        /// one search at about 1100 ms.
        /// </summary>
        public void SearchZoneList(object sender, TextChangedEventArgs e)
        {
            // Stop the timer if it's already running
            searchTimer.Stop();
            // Start the timer
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // This code runs when the debounce delay has passed
            Device.BeginInvokeOnMainThread(() =>
            {
                // Perform the search
                try
                {
                    // The text is read when the timer fires, not from the event args, so the
                    // search uses the latest text.
                    model.SearchChargerZoneList(SearchList.Text);
                }
                catch (Exception exc)
                {
                    // Errors are only logged, so a failed search leaves the page running.
                    Console.WriteLine("Exception caught: {0}", exc);
                }
            });
        }


    }
}
