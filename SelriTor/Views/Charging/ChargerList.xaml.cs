/*
 * A page listing chargers for one zone that debounces typing in its search box. Each text change
 * restarts a one-shot timer. Only after 500 ms pass with no further change does the page hand the
 * search box text to the view model, on the main thread.
 */
using System;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
namespace SelriTor.Views.Charging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargerList: ContentPage
    {
        ChargerListViewModel model;
        private Timer searchTimer;
        private const int DebounceDelay = 500;
        public ChargerList()
        {
            InitializeComponent();
        }
        public ChargerList(int ZoneId)
        {
            InitializeComponent();
            model = new ChargerListViewModel(ZoneId);
            this.BindingContext = model;
            searchTimer = new Timer(DebounceDelay);
            // With AutoReset off, the timer fires once per restart, so each pause in typing runs
            // one search.
            searchTimer.AutoReset = false;
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }
        public void SearchChargerList(object sender,TextChangedEventArgs e)
        {
            // Stopping and then starting resets the countdown, so typing "abc" quickly gives one
            // search for "abc".
            searchTimer.Stop();
            searchTimer.Start();
        }
        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            var entry = SearchList;
            // Elapsed is raised off the UI thread, so the text is read and the model updated
            // inside the main-thread callback.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    model.SearchChargerList(entry.Text);
                }
                catch (Exception ex)
                {
                    // Errors from the search are only written to the console, so the page stays
                    // open.
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });


        }
    }
}
