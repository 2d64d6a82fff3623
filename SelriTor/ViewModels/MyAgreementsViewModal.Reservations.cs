/*
 * Filters and refreshes a list of reservation agreements for a view, and starts payment updates
 * for a chosen agreement. SearchAgreementList rebuilds MyAggrement from fullAggrement, matching
 * the search text against plates first and agreement text second; setting the search text to null
 * restores the full list. SendForPayment is reached through the static UpdatePayment action. It
 * shows a loading message, calls AgreementService, and then either reloads the reservation list or
 * shows an error.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.CommonServices;
using SelriTor.DataServices;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    public class MyAgreementsViewModal : MainDataView
    {
        #region Global Variables
        private ObservableRangeCollection<ReservationMyAgreementModel> myAggrement;
        /// <summary>
        /// The setter swaps in a whole new collection and raises change notification, so each
        /// search assigns a fresh collection before filling it through the backing field.
        /// </summary>
        public ObservableRangeCollection<ReservationMyAgreementModel> MyAggrement { get => myAggrement; set { myAggrement = value; OnPropertyChanged(); } }

        string seacrhFleet = "";
        public string SeacrhFleet
        {
            get => seacrhFleet;
            set
            {
                seacrhFleet = value;
                // Only null restores the full list; an empty string leaves MyAggrement unchanged,
                // and SearchAgreementList also skips empty text.
                if (value == null)
                {
                    this.MyAggrement = new ObservableRangeCollection<ReservationMyAgreementModel>();
                    this.MyAggrement.AddRange(this.fullAggrement);
                }
                OnPropertyChanged();
            }
        }

        public static bool isReload;
        public static ReservationMyAgreementModel oldVehicle;
        public static event Action VehicleListUpdate;
        public event EventHandler CheckNearly30DayProcesseder;
        private event EventHandler onDestinueFinishEvent;
        /// <summary>
        /// The add accessor skips a delegate already in the invocation list, so subscribing the
        /// same handler twice leaves one subscription.
        /// </summary>
        public event EventHandler OnDestinueFinishEvent
        {
            add
            {
                if (onDestinueFinishEvent == null || !onDestinueFinishEvent.GetInvocationList().Contains(value))
                    onDestinueFinishEvent += value;
            }
            remove { onDestinueFinishEvent -= value; }
        }
        public static Action<ReservationMyAgreementModel> UpdatePayment;
        private static Action<ReservationMyAgreementModel> currentPaymentHandler;

        #endregion
        public MyAgreementsViewModal()
        {
            this.IsLoading = false;
            // UpdatePayment is static, so the handler of the previous instance is removed before
            // this instance adds its own.
            UpdatePayment -= currentPaymentHandler;
            currentPaymentHandler = this.SendForPayment;
            UpdatePayment += currentPaymentHandler;
          
        }

        #region Methods
        public void SearchAgreementList(object sender, TextChangedEventArgs args)
        {
            if (!string.IsNullOrEmpty(this.SeacrhFleet))
            {
                this.MyAggrement = new ObservableRangeCollection<ReservationMyAgreementModel>();
                // Both the plate and the search text are lowercased and passed through
                // Globals.ReturnSubStringPlate before the substring test.
                this.myAggrement.AddRange(this.fullAggrement.Where(s => Globals.ReturnSubStringPlate(s.Plate.ToLower()).Contains(Globals.ReturnSubStringPlate(this.SeacrhFleet.ToLower()))).Distinct().ToList());
                // When no plate matches, the list is rebuilt from a case-insensitive substring
                // match on Aggrement instead.
                if (MyAggrement.Count <= 0)
                {
                    this.MyAggrement = new ObservableRangeCollection<ReservationMyAgreementModel>();
                    this.myAggrement.AddRange(this.fullAggrement.Where(s => s.Aggrement.ToLower().Contains(this.SeacrhFleet.ToLower())).Distinct().ToList());
                }

            }
        }
        private async void SendForPayment(ReservationMyAgreementModel item)
        {
            LoadingService loading = new LoadingService();

            await Task.Delay(1000);

            // A false SendForPayment flag shows the charging message; true shows the
            // credit-debiting message.
            if (item.SendForPayment == false)
                loading = new LoadingService(AppResources.SendForPaymentCharging);
            else
                loading = new LoadingService(AppResources.CreditDebitingLoad);

            await Task.Delay(2000);

            // On success the reservation list is reloaded.
            new AgreementService().UpdateReservationMyAggrement(item, () =>
            {
                this.GetReservationList();
            }, x =>
            {
                // On failure, after 500 ms on a background task, the first error's message is
                // shown, or UnexpectedError when the list is null or empty.
                Task.Run(async () =>
                {
                    await Task.Delay(500);
                    AppMessagesSenders.ShowErrorPopup((x?.Count ?? 0) > 0 ? x.FirstOrDefault().ErrorMessage : AppResources.UnexpectedError);
                });
            });
        }

        #endregion

    }
}
