/*
 * Debounces the vehicle search so that filtering runs only after typing pauses for 500 ms. Each
 * text change restarts a one-shot timer. When the timer fires, the work moves to the UI thread and
 * passes the entry's current text to the view model's search.
 */
using System;
using System.Timers;
using SelriTor.Controls;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class MyVehicles : ContentPage
    {
        ViewCell lastCell;
        private MyVehicleViewModal model;
        private Timer searchTimer;
        private const int DebounceDelay = 500;

        public MyVehicles()
        {
            InitializeComponent();
            model = new MyVehicleViewModal();
            BindingContext = model;
            searchTimer = new Timer(DebounceDelay);
            // With AutoReset off, each restart fires the timer once.
            searchTimer.AutoReset = false;
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        public void SearchVehicleList(object sender, TextChangedEventArgs e)
        {
           // Stopping before starting resets the countdown, so a burst of keystrokes leads to one
           // search.
           searchTimer.Stop();
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            var searchEntry = SearchList;
            // Elapsed runs off the UI thread, so the search is queued on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    model.SearchData(searchEntry.Text);
                }
                catch (Exception exc)
                {
                    // Search exceptions are logged and swallowed.
                    Console.WriteLine("Exception caught: {0}", exc);

                }
            });
        }
    }

}
