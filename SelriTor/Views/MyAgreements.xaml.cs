/*
 * Debounces search typing on the agreements page: each text change restarts a one-shot 500 ms
 * timer, and when it fires, the current search text is passed to SearchData on the view model
 * taken from MyVehicle, which is also the page's binding context.
 */
using System;
using System.Timers;
using SelriTor.Controls;
using SelriTor.Utility;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAgreements : ContentPage
    {
        Timer searchTimer;
        const int DebounceDelay = 500;
        MyAgreementsViewModal model;
        public MyAgreements()
        {
            try
            {
                InitializeComponent();
                model = MyVehicle;
                BindingContext = model;

                // Initialize the timer for search input debounce
                searchTimer = new Timer(DebounceDelay);
                // Fires once per pause instead of repeating every 500 ms.
                searchTimer.AutoReset = false;
                searchTimer.Elapsed += OnSearchTimerElapsed;

            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
        public void SearchAgreementList(object sender, TextChangedEventArgs e)
        {
            // Stop then Start restarts the countdown, so typing "abc" quickly runs one search, 500
            // ms after the "c".
            searchTimer.Stop();
            searchTimer.Start();
        }

        private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs off the UI thread, so reading SearchList.Text and updating the model
            // are moved to the main thread.
            Device.BeginInvokeOnMainThread(() => 
            {
                try
                {
                    model.SearchData(SearchList.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception caught: {0}",ex);
                }
            });
        }
    }
}
