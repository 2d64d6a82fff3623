/*
 * Lets the user choose how many vehicles a guest parking purchase covers, from 1 to 20, before
 * moving on to the parking period page. The constructor seeds VehicleCount from the
 * PaidGuestParkingNavigation passed in and keeps that object. The increment and decrement commands
 * change only VehicleCount. The forward command writes the count back, resets the start time and
 * amounts, and pushes ParkingPeriod with the object. The back command pops the detail navigation
 * stack. Each command sets IsBusy around its work and hands exceptions to
 * Helper.GlobalErrorTrashing.
 */
using System;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Forms;

namespace SelriTor.ViewModels.PaidGuestParking
{
    public class VehicleAmountsViewModel : BaseViewModel
    {
        public VehicleAmountsViewModel()
        {
        }

        /// <summary>
        /// Navigation data received by the constructor; only GoToParkingPeriodPage writes to it.
        /// </summary>
        private PaidGuestParkingNavigation paidGuestParking;
        public PaidGuestParkingNavigation PaidGuestParking { get { return paidGuestParking; } set { paidGuestParking = value; OnPropertyChanged("PaidGuestParking"); } }
        private int vehicleCount;
        /// <summary>
        /// Working count shown on the page; it is kept apart from PaidGuestParking until the user
        /// moves forward.
        /// </summary>
        public int VehicleCount
        {
            get { return vehicleCount; }
            set
            {
                vehicleCount = value;
                OnPropertyChanged("VehicleCount");
            }
        }
        public static LoginResponse LoginResponse { get; set; }

        #region Constructor
        public VehicleAmountsViewModel(PaidGuestParkingNavigation parameters, INavigation navigation) : base(navigation)
        {
            // The starting count is taken as given; the 1 to 20 range is enforced only by the two
            // step commands.
            VehicleCount = parameters.VehicleAmounts;
            this.PaidGuestParking = parameters;
        }
        #endregion

        #region Command
        private Command incrementVehicleNumbers;
        public Command IncrementVehicleNumbersCommand
        {
            get
            {
                return incrementVehicleNumbers ?? (incrementVehicleNumbers = new Command(() =>
                {
                    try
                    {
                        IsBusy = true;
                        // Upper bound: at 20, a tap leaves the count unchanged.
                        if (VehicleCount < 20)
                        {
                            VehicleCount = VehicleCount + 1;
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        private Command decrementVehicleNumbers;

        public Command DecrementVehicleNumbersCommand
        {
            get
            {
                return decrementVehicleNumbers ?? (decrementVehicleNumbers = new Command(() =>
                {
                    try
                    {
                        IsBusy = true;
                        // Lower bound: at 1, a tap leaves the count unchanged, so the count never
                        // reaches zero through this command.
                        if (VehicleCount > 1)
                        {
                            VehicleCount--;
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        private Command goBackPreviousPage;

        public Command GoBackPreviousPage
        {
            get
            {
                return goBackPreviousPage ?? (goBackPreviousPage = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        // Pops the detail page's own stack, not a modal stack; the chosen count is
                        // not written back, so going back discards it.
                        await App.MasterDetailPage.Detail.Navigation.PopAsync();
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }
        private Command goToParkingPeriodPage;

        public Command GoToParkingPeriodPage
        {
            get
            {
                return goToParkingPeriodPage ?? (goToParkingPeriodPage = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        // This is the only place the chosen count reaches the navigation object.
                        this.PaidGuestParking.VehicleAmounts = VehicleCount;
                        // Start time and amounts are reset so values left from an earlier pass
                        // through the flow are cleared before the period page opens.
                        this.PaidGuestParking.FromDate = DateTime.Now;
                        this.PaidGuestParking.TotalAmount = 0;
                        this.PaidGuestParking.TotalTransactionFee = 0;
                        // ParkingPeriod receives the same navigation object carrying the updated
                        // values.
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new ParkingPeriod(this.PaidGuestParking));
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        #endregion
    }
}
