/*
 * Debounces product searches for a rental zone group, so that a burst of keystrokes runs a single
 * search. Each text change restarts a one-shot 500 ms timer. When the timer elapses, the page
 * reads the search box on the main thread and passes its text to the view model's search.
 */
using SelriTor.ViewModels.RentSpace;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Resources;
using SelriTor.ViewModels;
using System;
using System.Timers;
using System.Threading;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RentSpaceProduct : ContentPage
    {
        private System.Timers.Timer searchTimer;
        private const int DebounceDelay = 500;
        public RentSpaceProductViewModel model { get; set; }

        public RentSpaceProduct(Models.ZoneGroupModel zoneGroup)
        {
            InitializeComponent();
            BindingContext = new RentSpaceProductViewModel(Navigation, zoneGroup);
            model = (RentSpaceProductViewModel)BindingContext;

            // Initialize the timer with the debounce delay
            searchTimer = new System.Timers.Timer(DebounceDelay);
            // Typing "a" then "b" within 500 ms restarts the countdown, so only one search runs,
            // for "ab".
            searchTimer.AutoReset = false; // Only fire once per debounce session
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        public void SearchProductList(object sender, TextChangedEventArgs e)
        {
            // Stop the timer and restart it
            searchTimer.Stop();
            // Stopping before starting resets the countdown that is already running.
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a pool thread, so the search box and view model are reached through
            // the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Execute the search logic on the main thread
                    model.SearchProductList(SearchList.Text);
                }
                catch (Exception ex)
                {
                    // A failed search is only logged, and the page stays open.
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }


    }
}
