/*
 * Shows a company agreement's vehicles through a view model set as the binding context and sends
 * slider changes to it as priority updates. Search is debounced: each text change restarts a
 * one-shot 500 ms timer, and the search runs on the main thread only after typing pauses.
 */
using System;
using System.Threading.Tasks;
using SelriTor.Controls;
using SelriTor.Models;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementVehiclesList : ContentPage
    {
        AgreementVehiclesListViewModel model;
        private System.Timers.Timer searchTimer;
        private const int DebounceDelay = 500; // milliseconds

        public AgreementVehiclesList(CompanyAgreementModel companyAgreement)
        {
            InitializeComponent();
            this.model = new AgreementVehiclesListViewModel(companyAgreement);

            BindingContext = this.model;

            searchTimer = new System.Timers.Timer(DebounceDelay);
            // Without this, the timer would fire every 500 ms instead of once per restart.
            searchTimer.AutoReset = false;
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        public void UpdatePriorityValue(object sender, System.EventArgs args)
        {
            int index = (sender as CustomSlider).Index;
            model.UpdateVehiclePriority(index).ConfigureAwait(true);
        }

        public void SearchAgreementList(object sender, TextChangedEventArgs e)
        {
            // Stopping before starting resets the countdown, so a keystroke within 500 ms
            // postpones the search.
            searchTimer.Stop();
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so reading SearchList.Text and updating bound
            // data are moved to the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    model.SearchAgreementList(SearchList.Text);
                }
                catch (Exception ex)
                {
                    // A thrown search error is written to the console and not rethrown from the
                    // dispatched callback.
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }
    }
}
