using System;
using SelriTor.Models;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuestVehivleListPage : ContentPage
    {
        // The timer
        private System.Timers.Timer searchTimer;

        // The debounce delay (in milliseconds)
        const int DebounceDelay = 500;

        private GuestVehicleViewModal model;

        public GuestVehivleListPage()
        {
            // Creates Gvm, so it must run before model reads it.
            InitializeComponent();
            model = Gvm;
            this.BindingContext = model;

            // Instantiate the timer
            searchTimer = new System.Timers.Timer(DebounceDelay);

            // Do not reset the timer when the interval has elapsed
            searchTimer.AutoReset = false;

            // The event handler
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        /// <summary>
        /// Each keystroke stops and restarts the one-shot timer, so SearchData runs once, 500 ms
        /// after the last change; a burst of typing causes one search.
        /// </summary>
        public void SearchVehicleList(object sender, TextChangedEventArgs e)
        {
            // Restart the timer
            searchTimer.Stop();
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            var entry = SearchList;
            // Elapsed fires on a thread-pool thread, so the search is marshalled to the UI thread
            // before touching bound data.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Entry.Text is read here on the main thread rather than on the timer thread,
                    // so the filter uses whatever the box holds when the pause ends.
                    model.SearchData(entry.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
