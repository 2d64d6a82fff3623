/*
 * Debounces the search box on a page for one company agreement: each text change restarts a
 * one-shot 500 ms timer, and only a pause in typing makes the view model filter by the box's text.
 */
using System;
using System.Timers;
using SelriTor.ViewModels;
using SelriTor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Controls;
using System.Threading;

namespace SelriTor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementActiveParking : ContentPage
    {
		private AgreementActiveParkingViewModel model;
		private System.Timers.Timer searchTimer;
		private const int DebounceDelay = 500; // 500ms debounce delay

		public AgreementActiveParking(CompanyAgreementModel companyAgreement)
        {
			InitializeComponent();
			model = new AgreementActiveParkingViewModel(companyAgreement);
			this.BindingContext = model;

			// Initialize the timer
			searchTimer = new System.Timers.Timer(DebounceDelay);
			// Firing once per restart means one search per pause, not one every 500 ms.
			searchTimer.AutoReset = false;
			searchTimer.Elapsed += OnSearchTimerElapsed;
		}


		public void SearchAgreementList(object sender, TextChangedEventArgs e)
		{
			// Reset the timer on each keystroke
			searchTimer.Stop();
			// Stop then Start resets the countdown, so typing "abc" quickly gives one search for
			// "abc".
			searchTimer.Start();
		}

		private void OnSearchTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Invoke the search on the main thread
			Device.BeginInvokeOnMainThread(() =>
			{
				try
				{
					// The text is read when the timer fires, after marshalling off the timer's
					// pool thread.
					model.SearchAgreementList(SearchList.Text);
				}
				catch (Exception ex)
				{
					// Log the exception
					Console.WriteLine("Exception caught: {0}", ex);
				}
			});
		}
	}
}
