/*
 * Debounces typing in the search box: each text change restarts a one-shot 500 ms timer, and the
 * search runs only after input pauses that long. The timer's handler then returns to the UI thread
 * and passes the box's text to the view model, which is also the page's binding context.
 */
using System;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;

namespace SelriTor.Views.Charging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargerGroupList : ContentPage
    {
        ChargerGroupListViewModel model;
        Timer searchTimer;
        private const int DebounceDelay = 500;

        public ChargerGroupList()
        {
            InitializeComponent();
            model = new ChargerGroupListViewModel();
            BindingContext = model;            

            #region Search Tyme assign
            searchTimer = new Timer(DebounceDelay);
            // One-shot, so each restart produces at most one search.
            searchTimer.AutoReset = false;
            searchTimer.Elapsed += OnSearchTimerElapsed;
            #endregion
        }     

        public void SearchChargerZoneList(object sender, TextChangedEventArgs e)
        {
            // Restart the timer on each text change
            searchTimer.Stop();
            // Typing "abc" quickly triggers one search, for "abc".
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires off the UI thread, so the search box is read here instead.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    model.SearchChargerZoneList(SearchList.Text);
                }
                catch (Exception ex)
                {
                    // A failed search is logged and skipped, so the page stays usable.
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }
    }
}
