/*
 * Drives the step where the user enters one license plate per guest vehicle. The constructor
 * builds one row per vehicle on the shared navigation object, seeding every row with suggestions
 * from the guest zone's parkings, then loads the user's vehicles as extra suggestions for the
 * first row. An entry event sets CurrentIndex and opens that row's suggestions, and a tap then
 * fills that row's plate and comment. The proceed command either validates and saves the sessions
 * before pushing card selection, or pushes the parking period page, passing the same navigation
 * object forward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Controls;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Forms;

namespace SelriTor.ViewModels.PaidGuestParking
{
public class LicensePlateListViewModel : BaseViewModel
{
    #region private field
    /// <summary>
    /// Shared state for the purchase flow: the rows built here are stored on it and it is handed to
    /// the next page, so entered plates travel with it.
    /// </summary>
    PaidGuestParkingNavigation paidGuestParking;
    ObservableCollection<string> licensePlates;
    private string totalAmountString;
    /// <summary>
    /// Row whose suggestion list is open; SearchLicensePlates sets it and OnItemTapped reads it to
    /// know which row receives the tapped plate.
    /// </summary>
    private int currentIndex;
    private bool isTransactionFeeVisible;
    private string totalTransactionFeeString;

    #endregion
    #region Constructor
    public LicensePlateListViewModel()
    {
    }
    public LicensePlateListViewModel(PaidGuestParkingNavigation parameters, INavigation navigation) : base(navigation)
    {
        PaidGuestParking = parameters;

        if (!PaidGuestParking.IsManualPurchase)
        {
            // The shown price includes the fee, e.g. TotalAmount 40 and TotalTransactionFee 3 give
            // "... 43 kr".
            TotalAmountString = $"{SelriTorResource.Price} {PaidGuestParking.TotalAmount + PaidGuestParking.TotalTransactionFee} kr";
            TotalTransactionFeeString = $"{SelriTorResource.TransactionFee}: {PaidGuestParking.TotalTransactionFee} kr";
            // The fee line is shown only when both the amount and the fee are non-zero.
            IsTransactionFeeVisible = PaidGuestParking.TotalAmount != 0 && PaidGuestParking.TotalTransactionFee != 0;
        }
        else
        {
            // A manual purchase has no price at this point, so both labels stay blank.
            TotalAmountString = "";
            TotalTransactionFeeString = "";
        }
        CurrentIndex = -1;
        // Rows are built only when none exist, so reopening the page with an existing list keeps
        // what was entered.
        if (PaidGuestParking.LicenseLists is null || PaidGuestParking.LicenseLists.Count == 0)
        {
            // Each suggestion reads "PLATE (comment)", or just the plate when the comment is
            // empty; OnItemTapped splits on " (" to take this apart again.
            var sampleList = PaidGuestParking.GuestZoneParking is not null ? PaidGuestParking.GuestZoneParking.Parkings.Select(p => p.PlateNumber + (!string.IsNullOrEmpty(p.Comment) ? $" ({p.Comment})" : "")).ToList() : new List<string>();
            PaidGuestParking.LicenseLists = new ObservableCollection<LicenseList>();
            // One row per vehicle; a VehicleAmounts of zero or less creates no rows.
            for (int i = 0; i < PaidGuestParking.VehicleAmounts; i++)
            {
                var licenseList = new LicenseList(i, sampleList);
                // In single-plate mode every row is prefilled with the extra plate, which is null
                // when GuestParkingExtra is null.
                if (PaidGuestParking.OneSingleLicensePlate)
                {
                    licenseList.LicensePlate = PaidGuestParking.GuestParkingExtra?.PlateNumber;
                }
                PaidGuestParking.LicenseLists.Add(licenseList);
            }
        }

        // A constructor cannot await, so the load is posted to the main thread with IsBusy raised
        // around it, and failures go to the global error handler.
        Device.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                IsBusy = true;
                await FillLicensePlates();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        });

    }

    /// <summary>
    /// Runs only when ZoneId is positive: posts the logged-in user's id and role, maps the returned
    /// vehicles to plate numbers and gives them to the first row only, while the other rows keep
    /// the suggestions set in the constructor.
    /// </summary>
    public async Task FillLicensePlates()
    {
        if (PaidGuestParking.ZoneId > 0)
        {
            LoginRequestModal loginRequestModal = new LoginRequestModal()
            {

                LoginUserId = Helper.LoginUserId,
                LoginUserRoleId = Helper.LoginUserRoleId
            };

            var apiResponse = await SelriTorService.DoPostAsync<LoginRequestModal, List<GetVehicleResponseModal>>("api/HomeAPI/Vehicle", loginRequestModal);

            if (apiResponse != null)
                PaidGuestParking.LicenseLists.FirstOrDefault().SuggestedLicensePlate = apiResponse.Select(x => x.PlateNumber).ToList();
        }
    }
    #endregion
    #region Properties
    public PaidGuestParkingNavigation PaidGuestParking { get => paidGuestParking; set { paidGuestParking = value; OnPropertyChanged("PaidGuestParking"); } }
    public ObservableCollection<string> LicensePlates { get => licensePlates; set { licensePlates = value; OnPropertyChanged("LicensePlates"); } }
    public string TotalAmountString { get => totalAmountString; set { totalAmountString = value; OnPropertyChanged("TotalAmountString"); } }
    public int CurrentIndex { get => currentIndex; set { currentIndex = value; OnPropertyChanged("CurrentIndex"); } }
    public bool IsTransactionFeeVisible { get => isTransactionFeeVisible; set { isTransactionFeeVisible = value; OnPropertyChanged("IsTransactionFeeVisible"); } }
    public string TotalTransactionFeeString { get => totalTransactionFeeString; set { totalTransactionFeeString = value; OnPropertyChanged("TotalTransactionFeeString"); } }
    #endregion
    #region Commands
    Command goBackPreviousPage;
    public Command GoBackPreviousPage
    {
        get
        {
            // Created on first access and cached, so every binding shares one command instance.
            return goBackPreviousPage ?? (goBackPreviousPage = new Command(async () =>
            {
                try
                {
                    // The IsBusy check stops repeated taps from popping more than one page.
                    if (IsBusy == false)
                    {
                        IsBusy = true;
                        await App.MasterDetailPage.Detail.Navigation.PopAsync();
                        IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
    }
    Command goToPaymentMethodSelectionPage;
    public Command GoToPaymentMethodSelectionPage
    {
        get
        {
            return goToPaymentMethodSelectionPage ?? (goToPaymentMethodSelectionPage = new Command(async () =>
            {
                try
                {
                    // Returns early while a previous run is still busy, so a double tap cannot
                    // save the sessions twice.
                    if (IsBusy) return;
                    IsBusy = true;
                    // A real end date on a non-manual purchase means the period is already chosen,
                    // so plates are checked and saved here; otherwise the period page comes next.
                    if (PaidGuestParking.ToDate != null && PaidGuestParking.ToDate != default && PaidGuestParking.ToDate != DateTime.MinValue && !PaidGuestParking.IsManualPurchase)
                    {
                        // Empty plates are checked before duplicates. The duplicate check compares
                        // exact strings, so "abc1" and "ABC1" count as different plates.
                        if (PaidGuestParking.LicenseLists.Any(x => string.IsNullOrEmpty(x.LicensePlate)))
                        {
                            AlertMessage = SelriTorResource.LicensePlateEmpty;
                            IsErrorPopupView = true;
                        }
                        else if (PaidGuestParking.LicenseLists.GroupBy(x => x.LicensePlate).Any(c => c.Count() > 1))
                        {
                            AlertMessage = SelriTorResource.LicensePlateMultiple;
                            IsErrorPopupView = true;
                        }
                        else
                        {
                            // Staying on the captured context is needed because the code after
                            // this sets bound properties and pushes a page.
                            var response = await SelriTorService.SaveGuestParkingSessions(PaidGuestParking).ConfigureAwait(true);
                            if (response.Success)
                            {
                                // Carries the ids returned by the save, together with the totals
                                // and the navigation object, to the card selection page.
                                PaidGuestParkingSession paidGuestParkingSession = new PaidGuestParkingSession
                                {
                                    ParkingSessionIds = response.ParkingIds,
                                    TotalAmount = PaidGuestParking.TotalAmount,
                                    ToTime = PaidGuestParking.ToDate,
                                    TotalTransactionFee = PaidGuestParking.TotalTransactionFee,
                                    PaidGuestParking = PaidGuestParking
                                };
                                await App.MasterDetailPage.Detail.Navigation.PushAsync(new CardSelectionPage(paidGuestParkingSession));
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.PaidGuestParkingRequestFailed;

                                IsErrorPopupView = true;
                            }
                        }
                    }
                    else
                    {
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new ParkingPeriod(PaidGuestParking));
                    }

                    // Reached after a push or after an error popup is raised, so the busy flag is
                    // cleared on every path that does not throw.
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
    Command closeErrorPopupCmd;
    public Command CloseErrorPopupCmd
    {
        get
        {
            return closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
            {
                try
                {
                    IsErrorPopupView = false;
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
    }
    /// <summary>
    /// Handler for a plate entry event: the sender's Index picks the row, and only that row's
    /// suggestions become visible.
    /// </summary>
    public void SearchLicensePlates(object sender, EventArgs eventArgs)
    {
        var licenseEntry = sender as BorderlessEntry;
        CurrentIndex = licenseEntry.Index;
        foreach (var index in Enumerable.Range(0, PaidGuestParking.VehicleAmounts))
        {
            if (index == CurrentIndex)
            {
                PaidGuestParking.LicenseLists[index].IsVisible = true;
            }
            else
            {
                PaidGuestParking.LicenseLists[index].IsVisible = false;
            }
        }
        // Assigns a new collection holding the same items, so bindings on LicenseLists get a new
        // instance after the visibility flags change.
        PaidGuestParking.LicenseLists = new ObservableCollection<LicenseList>(PaidGuestParking.LicenseLists);
    }

    /// <summary>
    /// Hides the suggestions of every row, using the same reassignment as SearchLicensePlates.
    /// </summary>
    public void CloseSuggestions(object sender, EventArgs eventArgs)
    {
        foreach (var index in Enumerable.Range(0, PaidGuestParking.VehicleAmounts))
        {
            PaidGuestParking.LicenseLists[index].IsVisible = false;
        }
        PaidGuestParking.LicenseLists = new ObservableCollection<LicenseList>(PaidGuestParking.LicenseLists);
    }

    Command onItemTapped;
    public Command OnItemTapped
    {
        get
        {
            return onItemTapped ?? (onItemTapped = new Command(args =>
            {
                try
                {
                    // Splits the suggestion text back into plate and comment, e.g. "ABC123
                    // (guest)" gives "ABC123" and "guest)".
                    var fullLicensePlate = (args as string).Split(new string[] { " (" }, StringSplitOptions.None);
                    if(fullLicensePlate is not null)
                    {
                        PaidGuestParking.LicenseLists[CurrentIndex].LicensePlate = fullLicensePlate[0];
                        // Without a comment part the row's comment is cleared, so an earlier
                        // selection's comment does not remain. Replace removes every ")" in the
                        // comment, not just the closing one.
                        if (fullLicensePlate.Length > 1)
                            PaidGuestParking.LicenseLists[CurrentIndex].Comment = fullLicensePlate[1].Replace(")", "");
                        else PaidGuestParking.LicenseLists[CurrentIndex].Comment = "";
                    }

                    // After a selection, all suggestion lists close.
                    foreach (var index in Enumerable.Range(0, PaidGuestParking.VehicleAmounts))
                    {
                        PaidGuestParking.LicenseLists[index].IsVisible = false;
                    }
                    PaidGuestParking.LicenseLists = new ObservableCollection<LicenseList>(PaidGuestParking.LicenseLists);
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
    }
    #endregion
}
}
