/*
 * Debounces license plate typing: each text change clears the view model's DMV info and restarts a
 * one-shot 1.3-second timer. Once typing pauses, the timer callback moves to the main thread and
 * asks the view model for DMV info.
 */
using System;
using SelriTor.ViewModels.Handicap;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;

namespace SelriTor.Views.Handicap
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddCard : ContentPage
    {

        private AddCardViewModel model;
        private Timer licensePlateTypingTimer = new Timer(1300);
        public AddCard()
        {
            InitializeComponent();
            licensePlateTypingTimer = new Timer(1300);
            // One-shot, so each pause in typing fires at most one lookup.
            licensePlateTypingTimer.AutoReset = false;
            licensePlateTypingTimer.Elapsed += OnTypingTimerElapsed;
            model = new AddCardViewModel(Image1, Image2, TDate, CardIdentity);
            BindingContext = model;
        }

        private void TDate_Clicked(object sender, EventArgs e)
        {
            this.TDate.Focus();
        }

        public void TypeLicensePlate(object sender, TextChangedEventArgs e)
        {
            if (model != null)
            {
                model.DMVInfo = string.Empty;
            }
            // Stopping before starting restarts the countdown, so keystrokes 500 ms apart never
            // let 1300 ms pass.
            licensePlateTypingTimer.Stop();
            licensePlateTypingTimer.Start();
        }

        private void OnTypingTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            // Execute on main thread
            var entry = LicensePlate;
            // Elapsed runs off the UI thread, so the entry read and view model call are posted to
            // the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Only five or more characters trigger the lookup, so "AB12" is ignored.
                    if(entry.Text.Length > 4)
                    {
                        model.GetDMVInfo(entry.Text);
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
