/*
 * Lays out a searchable list of brick codes in a three-column grid on a page whose model serves as
 * the binding context. Each text change restarts a one-shot timer, and the search runs only once
 * typing pauses. Each item's layout pass rounds the corners that sit on the grid's outer edge.
 */
using System;
using System.Linq;
using System.Timers;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.Charging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargingSessions : ContentPage
    {
        private ChargingSessionsViewModel model;
        private System.Timers.Timer searchTimer;
        const int DebounceDelay = 500;

        public ChargingSessions()
        {
            InitializeComponent();
            model = ChargingSessionsViewModel;
            BindingContext = model;
            searchTimer = new Timer(DebounceDelay);
            // With AutoReset off, each Start fires Elapsed just once.
            searchTimer.AutoReset = false;
            searchTimer.Elapsed += OnSearchTimerElapsed;
        }

        public void SearchBrickList(object sender, TextChangedEventArgs e)
        {
            // Stopping then starting resets the countdown, so only 500 ms of quiet after the last
            // keystroke runs a search.
            searchTimer.Stop();
            searchTimer.Start();
        }

        void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            var textSearch = SearchList;

            // Elapsed runs off the UI thread, so the search is posted to the main thread, and its
            // exceptions are logged rather than rethrown.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    model.SearchBrickList(textSearch.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }

        private void StackLayout_LayoutChanged(object sender, EventArgs e)
        {
            var stackLayout = (StackLayout)sender;

            if(stackLayout == null)
            {
                return;
            }
            // This gives the last row's index: 7 items give floor(7/3)=2 and 7%3=1, so row 2; 6
            // items give 2, then minus 1, so row 1.
            var maxCount = (int)Math.Floor(model.UserBrickCode.Count / 3.0);
            maxCount = model.UserBrickCode.Count % 3 == 0 ? maxCount - 1 : maxCount;

            var binding = (Models.Charging.BrickCodeViewModel)stackLayout.BindingContext;
            if(binding == null)
            {
                return;
            }

            foreach (var child in stackLayout.Children)
            {
                // The item's position comes from matching SerialNumber, with x as the column and y
                // as the row; index 5 gives x=2, y=1.
                var currentIndex = model.UserBrickCode.IndexOf(model.UserBrickCode.Where(x => x.SerialNumber == binding.SerialNumber).FirstOrDefault());
                var x = currentIndex % 3;
                var y = (int)Math.Floor(currentIndex / 3.0);

                if (child.GetType() == typeof(PancakeView))
                {
                    // Only cells at the grid's corners get radius 18, and all other corners stay
                    // square.
                    var topLeft = y == 0 && x == 0 ? 18 : 0;
                    var topRight = y == 0 && x == 2 ? 18 : 0;
                    var bottomLeft = y == maxCount && x == 0 ? 18 : 0;
                    var bottomRight = y == maxCount && x == 2 ? 18 : 0;

                    (child as PancakeView).CornerRadius = new CornerRadius(topLeft, topRight, bottomLeft, bottomRight);
                }
            }
        }
    }
}
