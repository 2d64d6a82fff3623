/*
 * Loads the logged-in user's agreements and keeps them refreshed. The constructor runs on the main
 * thread: it restores the stored login ids, fetches once and starts a repeating Device timer that
 * calls Timeloop. Each fetch posts the user and role ids to the agreement endpoint, maps every
 * response item into a CompanyAgreementModel with display strings, parsed zone ids and per-item
 * commands, and then replaces CompanyUsersAgreement as a whole. The item commands open modals to
 * add users or vehicles or to show active parking, or they replace the master-detail page's
 * Detail. IsBusy is shared: the add and details handlers return early while it is set, so they do
 * nothing while a fetch has it raised.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using System.Collections.Generic;
using System.Linq;
using MvvmHelpers.Commands;
using SelriTor.Views;
using SelriTor.Utility;
using SelriTor.Resources;
using SelriTor.Models;
using Newtonsoft.Json.Linq;
using SelriTor.Utility.Constants;

namespace SelriTor.ViewModels
{
    public class AgreementListViewModel : BaseViewModel
    {
        List<CompanyAgreementModel> _companyUsersAgreement;
        /// <summary>
        /// Static, so the deserialized login data is shared by every instance of this view model.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        bool _isRefreshing;
        public AgreementListViewModel()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        FillLoginID();
                        // The first load is started at once, because Device.StartTimer waits a
                        // full interval before its first tick.
                        Timeloop();
                        // The timer keeps firing while its callback returns true, and Timeloop
                        // always returns true, so the refresh never stops on its own.
                        Device.StartTimer(TimeSpan.FromMilliseconds(Constants.RefreshTimeInMilisecond), Timeloop);
                        // Timeloop only queues the fetch, so IsBusy is cleared here before that
                        // fetch has finished.
                        IsBusy = false;
                    }
                    catch (Exception innerEx)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(innerEx);
                    }
                });
            }
            catch (Exception ex)
            {
                // This catch only sees errors thrown while queuing the work; errors inside the
                // queued lambda go to the inner catch.
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }            
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set { _isRefreshing = value; OnPropertyChanged(nameof(IsRefreshing)); }
        }

       
        public List<CompanyAgreementModel> CompanyUsersAgreement
        {
            get => _companyUsersAgreement;
            set { _companyUsersAgreement = value; OnPropertyChanged(nameof(CompanyUsersAgreement));
            }
        }

        /// <summary>
        /// Copies the stored user and role ids into SelriTorService. If nothing is stored, the
        /// service values are left unchanged.
        /// </summary>
        public void FillLoginID()
        {
            string stored_response = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(stored_response))
            {
                LoginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<APIServices.APIModels.LoginResponse>(stored_response);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        Command loadItemCommand;
        Command showActiveList;
        public Command LoadItemCommand
        {
            get
            {
                return loadItemCommand ?? (loadItemCommand = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await FillAgreementsAsync();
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

        public Command ShowActiveList
        {
            get
            {
                return showActiveList ?? (showActiveList = new Command(async (agreement) =>
                     {
                         try
                         {
                             IsBusy = true;
                             CompanyAgreementModel temp = agreement as CompanyAgreementModel;
                             // When there is no active parking nothing opens. A parameter that
                             // isn't a CompanyAgreementModel leaves temp null, and the resulting
                             // exception goes to the catch below.
                             if (temp.ActiveParkingCount > 0)
                             {
                                 await Application.Current.MainPage.Navigation.PushModalAsync(new AgreementActiveParking(temp));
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
        /// <summary>
        /// Queues one fetch on the main thread and returns right away without waiting for it.
        /// </summary>
        public bool Timeloop()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await FillAgreementsAsync();
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            });
            return true; // runs again, or false to stop
        }

        public async Task FillAgreementsAsync()
        {
            try
            {
                // Without a network connection no request is made; an error popup is shown
                // instead.
                if (Helper.IsNetworkAvailablity())
                {
                    // When no user id is set, the fetch is skipped and the current list stays as
                    // it is.
                    if (!String.IsNullOrEmpty(Helper.LoginUserId))
                    {
                        APIServices.APIModels.LoginRequestModal loginRequestModal = new APIServices.APIModels.LoginRequestModal
                        {
                            LoginUserId = Helper.LoginUserId,
                            LoginUserRoleId = Helper.LoginUserRoleId
                        };

                        List<CompanyAgreementModel> agreementList = new List<CompanyAgreementModel>();
                        IsBusy = true;
                        var resultRequest = await SelriTorService.DoPostAsync<APIServices.APIModels.LoginRequestModal, List<MyAgreementResponseModal>>("api/HomeAPI/GetAgreementdetails", loginRequestModal);
                        IsBusy = false;
                        // A null result leaves the previously loaded list in place.
                        if (resultRequest != null)
                        {

                            foreach (var scr in resultRequest)
                            {
                                CompanyAgreementModel compnayAgreementModal = new CompanyAgreementModel();
                                compnayAgreementModal.AgreementDetailId = scr.AgreementDetailId;
                                compnayAgreementModal.AgreementId = scr.AgreementId;
                                compnayAgreementModal.AgreementName = Helper.GetAgreementName(scr.AgreementId);
                                // The trailing comma is trimmed first, so "North,South," gives
                                // ["North","South"].
                                compnayAgreementModal.ZoneName = scr.ZoneName.TrimEnd(',').Split(',').ToList();
                                // A list such as "3,7," gives [3,7]. int.Parse throws on any piece
                                // that isn't a number; the outer catch then handles it, and
                                // CompanyUsersAgreement keeps its previous value.
                                var zones = scr.ZoneIdList.TrimEnd(',').Split(',').Select(x => int.Parse(x)).ToList();
                                compnayAgreementModal.ZoneId = zones;
                                // Dates are shown as month.day.year. The Has flags record which
                                // dates exist, since a missing date leaves the text null.
                                compnayAgreementModal.ActiveFrom = scr.FromDate != null ? ((DateTime)scr.FromDate).ToString("MM.dd.yyyy") : null;
                                compnayAgreementModal.ActiveTo = scr.ToDate != null ? ((DateTime)scr.ToDate).ToString("MM.dd.yyyy") : null;
                                compnayAgreementModal.HasFromDate = scr.FromDate != null;
                                compnayAgreementModal.HasToDate = scr.ToDate != null;
                                compnayAgreementModal.HasDate = scr.FromDate != null || scr.ToDate != null;
                                compnayAgreementModal.CarLimit = scr.CarsLimit;
                                // A null or zero car limit is displayed as "∞", while the numeric
                                // CarLimit keeps the raw value.
                                compnayAgreementModal.CarLimitText = scr.CarsLimit != null && scr.CarsLimit != 0 ? scr.CarsLimit.ToString() : "∞";
                                compnayAgreementModal.AciveParking = scr.ActiveParking;
                                compnayAgreementModal.ActiveParkingCount = scr.ActiveParking != null ? scr.ActiveParking.Count : 0;
                                // Stats are shown when any zone type is 1 or 4, with empty pieces
                                // skipped, so "2,4," gives true and "2,3" gives false.
                                compnayAgreementModal.ShowAgreementStats = scr.ZoneTypeList.TrimEnd(',').Split(',').Any(x => !string.IsNullOrEmpty(x) && (int.Parse(x) == 1 || int.Parse(x) == 4));
                                // Each model gets new AsyncCommands bound to this view model's
                                // handlers, while ShowActiveList is the single cached command
                                // shared by all items.
                                compnayAgreementModal.SeeMore = new AsyncCommand<CompanyAgreementModel>(GetAgreementDetails);
                                compnayAgreementModal.AddUser = new AsyncCommand<CompanyAgreementModel>(AddUserToAgreement);
                                compnayAgreementModal.AddVehicle = new AsyncCommand<CompanyAgreementModel>(AddVehicleToAgreement);
                                compnayAgreementModal.ShowActiveList = ShowActiveList;
                                agreementList.Add(compnayAgreementModal);
                            }
                            // The list is assigned once, after the loop, so bindings receive one
                            // change notification with the complete set.
                            CompanyUsersAgreement = agreementList;
                        }
                    }
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);

            }
        }
        private async Task AddUserToAgreement(CompanyAgreementModel arg)
        {
            // Returns at once while any other operation, including a timer fetch, has IsBusy set.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

              // Passes false here and true in AddVehicleToAgreement; that flag is the only
              // difference between the two handlers.
              await Application.Current.MainPage.Navigation.PushModalAsync(new AddToAgreementCompanyUser(arg,false));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);

            }
        }

        private async Task AddVehicleToAgreement(CompanyAgreementModel arg)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                await Application.Current.MainPage.Navigation.PushModalAsync(new AddToAgreementCompanyUser(arg,true));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);

            }
        }
        private async Task GetAgreementDetails(CompanyAgreementModel arg)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                // Rather than pushing a modal, this replaces the master-detail page's Detail with
                // a new NavigationPage rooted at AgreementUserList.
                App.MasterDetailPage.Detail = new NavigationPage(new AgreementUserList(arg));
                     IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
    }
}
