/*
 * Debounces search typing: each text change restarts a one-shot timer, and once typing pauses for
 * 500 ms the handler moves to the main thread and passes the entry's current text to the view
 * model's zone search. The view model also serves as the page's binding context.
 */
namespace SelriTor.Views
{
    using System;
    using System.Timers;
    using SelriTor.ViewModels.RentSpace;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelfRental : ContentPage
    {
        private readonly SelfRentalViewModal model;

        private readonly System.Timers.Timer searchTimer;

        private const int DebounceDelay = 500; // Time in milliseconds (e.g., 500ms = 0.5 seconds)

        public SelfRental()
        {
            this.InitializeComponent();
            this.model = new SelfRentalViewModal();
            this.BindingContext = this.model;

            // AutoReset false makes the timer fire once per restart, not repeatedly.
            this.searchTimer = new System.Timers.Timer(DebounceDelay) { AutoReset = false };
            this.searchTimer.Elapsed += this.OnSearchTimerElapsed;
        }

        public void SearchZoneList(object sender, TextChangedEventArgs e)
        {
            // Stop then Start resets the countdown, so keystrokes 100 ms apart trigger one search,
            // 500 ms after the last.
            this.searchTimer.Stop();
            this.searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            var entry = SearchList; // Capture the entry object to avoid accessing UI elements outside the main thread.
            // Elapsed runs off the UI thread, so the text is read and the model updated here.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    this.model.SearchChargerZoneList(entry.Text);
                }
                catch (Exception ex)
                {
                    // Log any exceptions that occur within the callback.
                    Console.WriteLine($"Exception caught: {ex}");
                }
            });
        }
    }
}
