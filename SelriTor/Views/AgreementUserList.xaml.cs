using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.ViewModels;
using SelriTor.Models;
using System.Timers;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementUserList : ContentPage
    {
        private AgreementUserListViewModel model;

        // **DEBOUNCE MECHANISM: Timer and Delay Definition**
        private System.Timers.Timer searchTimer;
        private const int DebounceDelay = 500; // 500 milliseconds or half a second

        public AgreementUserList(CompanyAgreementModel companyAgreement)
        {
            InitializeComponent();

            model = new AgreementUserListViewModel(companyAgreement);
            this.BindingContext = model;

            // **DEBOUNCE MECHANISM: Initialization and Event Hook-up**
            searchTimer = new Timer(DebounceDelay);
            // Without this the timer would repeat the search every 500 ms after typing stops.
            searchTimer.AutoReset = false; // Stops the timer after it elapses once.
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        public void UpdatePriorityValue(object sender, EventArgs args)
        {
            var position = (sender as Controls.CustomSlider).Index;
            // The returned task is not awaited, so this handler returns before the priority update
            // finishes.
            model.UpdateUserPriority(position).ConfigureAwait(true);
        }

        public void SearchAgreementList(object sender, TextChangedEventArgs e)
        {
            // Reset the timer on every keystroke.
            searchTimer.Stop();
            // Stop then Start restarts the full 500 ms interval, so the search runs once, 500 ms
            // after the last keystroke.
            searchTimer.Start();
        }

        // **DEBOUNCE MECHANISM: Timer Elapsed Handler**
        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer elapsed, meaning 0.5 seconds have passed since the last keystroke.
            var entry = this.SearchList;
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Runs on the main thread because the timer fires on a pool thread and the
                    // view model may update bound collections; an exception here is written to the
                    // console rather than lost on that thread.
                    model.SearchAgreementList(entry.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Exception caught: {ex}");
                }
            });
        }
    }
}
