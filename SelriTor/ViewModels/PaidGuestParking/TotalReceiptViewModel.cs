/*
 * Builds the confirmation screen shown after a guest parking purchase from one
 * PaidGuestParkingSession. The constructor derives every displayed value once: the vehicle count,
 * the validity sentence, the per-vehicle amount, the fee and the total. The bindable properties
 * raise change notifications so the view picks those values up. Two commands then work from the
 * session's ParkingSessionIds. One replaces the detail page with a history of those sessions and
 * empties the modal stack. The other opens a receipts URL listing those ids in the system browser
 * when a network is available.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.ViewModels.PaidGuestParking
{
    public class TotalReceiptViewModel : BaseViewModel
    {
        #region Var and prop

        private PaidGuestParkingSession paidGuestParkingSession;
        /// <summary>
        /// Setting this later does not recompute ConfirmationText or the amount strings; those are
        /// derived only in the constructor.
        /// </summary>
        public PaidGuestParkingSession PaidGuestParkingSession
        {
            get { return paidGuestParkingSession; }
            set
            {
                paidGuestParkingSession = value;
                OnPropertyChanged("PaidGuestParkingSession");
            }
        }

        private string confirmationText;
        public string ConfirmationText
        {
            get { return confirmationText; }
            set
            {
                confirmationText = value;
                OnPropertyChanged("ConfirmationText");
            }
        }

        /// <summary>
        /// True only when something was paid, so a free session hides the print option.
        /// </summary>
        private bool showPrintReceipt;
        public bool ShowPrintReceipt
        {
            get { return showPrintReceipt; }
            set
            {
                showPrintReceipt = value;
                OnPropertyChanged("ShowPrintReceipt");
            }
        }

        /// <summary>
        /// The fee row is shown only when both the amount and the fee are nonzero.
        /// </summary>
        private bool isTransactionFeeVisible;
        public bool IsTransactionFeeVisible
        {
            get { return isTransactionFeeVisible; }
            set
            {
                isTransactionFeeVisible = value;
                OnPropertyChanged("IsTransactionFeeVisible");
            }
        }

        private string amountSingle;

        public string AmountSingle
        {
            get { return amountSingle; }
            set
            {
                amountSingle = value;
                OnPropertyChanged("AmountSingle");
            }
        }

        private string transactionFee;

        public string TransactionFee
        {
            get { return transactionFee; }
            set
            {
                transactionFee = value;
                OnPropertyChanged("TransactionFee");
            }
        }

        private string totalAmount;

        /// <summary>
        /// Holds the amount plus the fee; bindings must use this exact spelling, since that is the
        /// name it notifies under.
        /// </summary>
        public string TotlaAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                OnPropertyChanged("TotlaAmount");
            }
        }

        private int vehicleAmounts;

        public int VehicleAmounts
        {
            get { return vehicleAmounts; }
            set
            {
                vehicleAmounts = value;
                OnPropertyChanged("VehicleAmounts");
            }
        }

        #endregion

        #region Constructor

        public TotalReceiptViewModel()
        {
        }

        public TotalReceiptViewModel(INavigation navigation, PaidGuestParkingSession payGuestParkingInfo) : base(navigation)
        {
            this.PaidGuestParkingSession = payGuestParkingInfo;
            // One parking session id per vehicle, so the id count is the vehicle count.
            VehicleAmounts = this.PaidGuestParkingSession.ParkingSessionIds.Count;

            // Chooses the singular or plural resource text: 1 vehicle takes ParkingPlace, 2 or
            // more take ParkingPlaces.
            string placeText = VehicleAmounts > 1 ? Resources.SelriTorResource.ParkingPlaces : Resources.SelriTorResource.ParkingPlace;
            // Example: 2 ids and ToTime 14:30 give "2 " + ParkingPlaces + " " + ValidTo + "
            // 14:30"; HH formats the hour on a 24-hour clock.
            ConfirmationText = Convert.ToString(VehicleAmounts) + " " + placeText + " " + Resources.SelriTorResource.ValidTo + " " + this.PaidGuestParkingSession.ToTime.ToString("HH:mm");

            ShowPrintReceipt = this.PaidGuestParkingSession.TotalAmount > 0;
            IsTransactionFeeVisible = this.PaidGuestParkingSession.TotalAmount != 0 && this.PaidGuestParkingSession.TotalTransactionFee != 0;

            // The per-vehicle price is the total split over the ids, e.g. a total of 60 with 3 ids
            // shows "60/3" as "20 NOK".
            AmountSingle = (this.PaidGuestParkingSession.TotalAmount / VehicleAmounts).ToString() + " NOK";
            TransactionFee = this.PaidGuestParkingSession.TotalTransactionFee.ToString() + " NOK";
            // The total shown includes the fee, e.g. amount 60 and fee 5 give "65 NOK".
            TotlaAmount = (this.PaidGuestParkingSession.TotalAmount + this.PaidGuestParkingSession.TotalTransactionFee).ToString() + " NOK";
        }

        #endregion

        #region Command

        private Command goToParkingSession;
        public Command GoToParkingSession
        {
            get
            {
                // The command is built on first access and cached in the field, so every binding
                // shares one instance.
                return goToParkingSession ?? (goToParkingSession = new Command(async () =>
                {
                    // Detail is swapped first, so when the modals below are popped the history
                    // page is already what sits underneath.
                    App.MasterDetailPage.Detail = new NavigationPage(new ParkingSessionHistory(PaidGuestParkingSession.ParkingSessionIds));
                    // Modals are popped one at a time, animated, until none remain on the main
                    // page's stack.
                    while (Application.Current.MainPage.Navigation.ModalStack.Count != 0)
                    {
                        await Application.Current.MainPage.Navigation.PopModalAsync(true);
                    }
                }));
            }
        }

        private Command printAllReceipt;
        public Command PrintAllReceipt
        {
            get
            {
                return printAllReceipt ?? (printAllReceipt = new Command(async () =>
                {
                    // {0} receives the comma-joined session ids, e.g. ids 12 and 15 give
                    // "ParkingIds=12,15".
                    string _paidGuestParkingAllPdfUrl = SelriTorService.BaseAddress + "api/GuestParkingAPI/GetAllReceipts?ParkingIds={0}";

                    // Without a network the base view model's error popup is raised with the
                    // no-internet message instead.
                    if (Helper.IsNetworkAvailablity())
                    {
                        try
                        {
                            await Browser.OpenAsync(string.Format(_paidGuestParkingAllPdfUrl,
                                string.Join(",", PaidGuestParkingSession.ParkingSessionIds.Select(n => n.ToString()).ToArray())));
                        }
                        catch (Exception ex)
                        {
                            // A failure to open the browser is only written to the console;
                            // nothing is shown to the user.
                            Console.WriteLine("ERROR:" + ex.Message);
                        }
                    }
                    else
                    {
                        AlertMessage = Resources.SelriTorResource.NoInternetAvailable;
                        IsErrorPopupView = true;
                    }
                }));
            }
        }

        /// <summary>
        /// Writes the error carried by the completion arguments to the console.
        /// </summary>
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            Console.WriteLine("ERROR: " + e.Error.Message);
        }

        #endregion
    }
}
