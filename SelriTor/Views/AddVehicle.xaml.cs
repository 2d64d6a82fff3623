/*
 * Page for entering a vehicle, bound to a view model built either empty or from a given vehicle.
 * License-plate edits are debounced by a one-shot timer, and after a quiet period the view model
 * is asked for DMV details on the UI thread.
 */
using System;
using SelriTor.Models;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddVehicle : ContentPage
    {
        AddVehicleViewModal model;
        public AddVehicle()
        {
            InitializeComponent();
            licensePlateTypingTimer = new System.Timers.Timer(1300);
            // Without auto-reset the timer fires once per start, so each typing pause triggers at
            // most one lookup.
            licensePlateTypingTimer.AutoReset = false;
            licensePlateTypingTimer.Elapsed += OnTypingTimerElapsed;
            model = new AddVehicleViewModal();
            BindingContext = model;
        }
        public AddVehicle(MyVehicleModal MyVehicleVM)
        {
            InitializeComponent();
            licensePlateTypingTimer = new System.Timers.Timer(1300);
            licensePlateTypingTimer.AutoReset = false;
            licensePlateTypingTimer.Elapsed += OnTypingTimerElapsed;
            model = new AddVehicleViewModal(MyVehicleVM);
            BindingContext = model;
        }
        System.Timers.Timer licensePlateTypingTimer = new System.Timers.Timer(1300);

        public void TypeLicensePlate(object sender, TextChangedEventArgs e)
        {
            if (model != null)
            {
                // Any edit clears DMV details that belonged to the previous plate text.
                model.DMVInfo = string.Empty;
            }
            // Stopping before starting restarts the 1300 ms countdown, so only the last keystroke
            // of a burst leads to a lookup.
            licensePlateTypingTimer.Stop();
            licensePlateTypingTimer.Start();
        }

        void OnTypingTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            var licenseplateentry = LicensePlate;
            // Elapsed is raised on a thread-pool thread, so the entry and view model are touched
            // on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Plates of four characters or fewer are skipped; null text throws here and is
                    // only logged.
                    if (licenseplateentry.Text.Length > 4)
                    {
                        model.GetDMVInfo(licenseplateentry.Text);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception caught: {0}", ex);
                }
            });
        }
    }
}
