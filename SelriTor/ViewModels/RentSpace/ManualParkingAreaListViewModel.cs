/*
 * Loads the manual parking areas available to the logged-in user, orders them by distance, and
 * supports text filtering and per-zone actions. On construction it reads stored user data into the
 * static LoginResponse and the service's user fields, then queues GetPrdocutZoneGroupList on the
 * main thread. That method posts the user's id and role to the GetManualParkingAreas endpoint and
 * maps each returned ZoneDetail into a ZoneDetailModel with a distance, a map command and a
 * purchase command. It stores the sorted result both in ZoneGroupView, which the view binds, and
 * in TempZoneGroupView, the unfiltered copy. SearchChargerZoneList always filters from
 * TempZoneGroupView, and the last query, kept in SearchQueryText, is reapplied after each reload.
 * GoToPurchaseParking starts a one-vehicle manual purchase for the chosen zone.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.ViewModels.PaidGuestParking;
using SelriTor.Views;
using SelriTor.Views.PaidGuestParking;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace SelriTor.ViewModels.RentSpace
{
    public class ManualParkingAreaListViewModel : BaseViewModel
    {
        /// <summary>
        /// Busy flag set only around the constructor's startup block, separate from the base
        /// IsBusy.
        /// </summary>
        bool localIsBusy;
        public bool LocalIsBusy { get { return localIsBusy; } set { localIsBusy = value; OnPropertyChanged("LocalIsBusy"); } }

        private bool _isZoneListOpen;
        private List<ZoneDetailModel> _zoneList;
        private ZoneDetailModel _selectedZoneGroup;
        private List<ZoneDetailModel> _zoneGroupView;
        /// <summary>
        /// Unfiltered, sorted zone list; every search starts from it.
        /// </summary>
        public List<ZoneDetailModel> TempZoneGroupView { get; set; }

        public ManualParkingAreaListViewModel()
        {
            try
            {
                // Startup is queued on the main thread, so the constructor returns before it runs
                // and the outer catch covers only the scheduling.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsZoneListOpen = false;
                        LocalIsBusy = true;
                        IsBusy = true;
                        FillLoginID();
                        // Timeloop only queues the load and returns, so the flags below are
                        // cleared before the list arrives; the queued load sets IsBusy itself.
                        Timeloop();
                        IsBusy = false;
                        LocalIsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        LocalIsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }
        #region Some Extra Data
        /// <summary>
        /// This string type variable(s) used in this class
        /// </summary>
        public string SearchQueryText = "";
        /// <summary>
        /// This holds the Login Response model class object. It is use to get the login user id and login user role
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        #endregion

        #region List type method(s)
        /// <summary>
        /// What the list displays; each search assigns a new list, which raises the change
        /// notification.
        /// </summary>
        public List<ZoneDetailModel> ZoneGroupView
        {
            get { return _zoneGroupView; }
            set
            {
                _zoneGroupView = value;
                OnPropertyChanged("ZoneGroupView");
            }
        }

        /// <summary>
        /// SelectedZoneGroup, ZoneList and IsZoneListOpen together drive the zone popup:
        /// EnlistAllZones fills them and ZoneListClosePopUp clears them.
        /// </summary>
        public ZoneDetailModel SelectedZoneGroup
        {
            get
            {
                return _selectedZoneGroup;
            }
            set
            {
                _selectedZoneGroup = value;
                OnPropertyChanged("SelectedZoneGroup");
            }
        }

        public List<ZoneDetailModel> ZoneList
        {
            get
            {
                return _zoneList;
            }
            set
            {
                _zoneList = value;
                OnPropertyChanged("ZoneList");
            }
        }

        public bool IsZoneListOpen
        {
            get { return _isZoneListOpen; }
            set { _isZoneListOpen = value; OnPropertyChanged("IsZoneListOpen"); }
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// This method used to fill the login user id
        /// </summary>
        public void FillLoginID()
        {
            // When no "UserData" entry is stored, nothing is assigned and LoginResponse keeps
            // whatever value it had.
            string loggedInUserData = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(loggedInUserData))
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(loggedInUserData);
                // Copies the user id and role into static fields on SelriTorService for later
                // requests.
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// This method used to load the product zone group list on the main thread
        /// </summary>
        /// <returns>bool</returns>
        public bool Timeloop()
        {
            // Returns true straight away, whatever the load's outcome; load errors go to
            // Helper.GlobalErrorTrashing instead.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await GetPrdocutZoneGroupList();
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            });
            return true;
        }

        /// <summary>
        /// This method used to get the list of the product zone
        /// </summary>
        /// <returns>List of product zone</returns>
        public async Task GetPrdocutZoneGroupList()
        {
            try
            {
                // Offline, the error popup is raised and the current list is left as it is.
                if (Helper.IsNetworkAvailablity())
                {
                    List<ZoneDetailModel> viewZoneList = new List<ZoneDetailModel>();
                    // The id and role are read from stored user data at call time, not from the
                    // static LoginResponse.
                    var LoginApiResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    UserDashboardGeneralApiRequest UserDashboardApiRequest = new UserDashboardGeneralApiRequest()
                    {
                        UserRequest = new UserDashboardApiRequest()
                        {
                            LoginUserId = LoginApiResponse.data.id,
                            LoginUserRoleId = LoginApiResponse.loginUserRoleId
                        },
                        Id = -1
                    };

                    IsBusy = true;
                    // Posts the request and expects a list of ZoneDetail back; when the result is
                    // null, the lists are not replaced.
                    var result = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ZoneDetail>>("api/HomeAPI/GetManualParkingAreas", UserDashboardApiRequest);

                    if (result != null)
                    {
                        foreach (var zone in result)
                        {
                            // Distances are awaited one zone at a time, in result order.
                            double distance = await GetDistanceFromZone(zone.Latitude, zone.Longitude);
                            // ZoneId is padded to four digits (7 becomes "0007"), and a negative
                            // distance marks the zone as having no coordinates. The zip is
                            // appended after ", " only when an address exists. Every item shares
                            // the single GoToPurchaseParking command.
                            viewZoneList.Add(new ZoneDetailModel
                            {
                                ZoneId = string.Format("{0:d4}", zone.ZoneId),
                                Index = result.IndexOf(zone),
                                IsLastIndex = result.IndexOf(zone) == (result.Count - 1) ? true : false,
                                ZoneName = zone.ZoneName,
                                Latitude = zone.Latitude,
                                Longitude = zone.Longitude,
                                HasCoordinates = !string.IsNullOrEmpty(zone.Latitude) &&
                                                 !string.IsNullOrEmpty(zone.Longitude) &&
                                                 distance >= 0,
                                GoToGoogleMap = new Command(async () => { await OpenMapAsync(zone.Latitude, zone.Longitude); }),
                                Distance = distance,
                                Address = string.IsNullOrEmpty(zone.Address) == true ? "" : zone.Address +
                                        (string.IsNullOrEmpty(zone.ZipCode) == true ? "" : ", " + zone.ZipCode),
                                PrimaryColor = "#24CEA3",
                                SecondaryColor = "#3D175C",
                                TertiaryColor = "#130019",
                                BackgroundColor = "#8024CEA3",
                                ButtonText1 = Resources.SelriTorResource.SeeMap,
                                ButtonText2 = Resources.SelriTorResource.SelectZone,
                                GoToPurchaseParking = GoToPurchaseParking
                            });
                        }

                        // false sorts before true, so zones with a distance of zero or less come
                        // first, in their original order, followed by positive distances in
                        // ascending order; e.g. 3.2, -1, 0.8 become -1, 0.8, 3.2.
                        var viewZoneLists = viewZoneList
                      .OrderBy(charge => charge.Distance > 0)
                      .ThenBy(charge => charge.Distance > 0 ? Convert.ToDouble(charge.Distance) : double.MaxValue).ToList();

                        ZoneGroupView = viewZoneLists;
                        // Both properties point at the same sorted list; searches copy from it
                        // rather than change it.
                        TempZoneGroupView = viewZoneLists;
                    }

                    // Reapplies the stored query to the fresh data; an empty query just copies the
                    // full list into ZoneGroupView.
                    SearchChargerZoneList(SearchQueryText);
                    IsBusy = false;
                }
                else
                {
                    AlertMessage = Resources.SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        #endregion

        #region Command
        Command goToPurchaseParking;
        public Command GoToPurchaseParking
        {
            get
            {
                return goToPurchaseParking ?? (goToPurchaseParking = new Command(async (args) =>
                {
                    try
                    {

                        // A manual purchase always starts as one vehicle with a single licence
                        // plate, beginning now, with zero amounts.
                        var _paidGuestParking = new PaidGuestParkingNavigation()
                        {
                            VehicleAmounts = 1,
                            TotalAmount = 0,
                            TotalTransactionFee = 0,
                            FromDate = DateTime.Now,
                            OneSingleLicensePlate = true,
                            IsManualPurchase = true
                        };

                        // The command parameter is expected to be the tapped ZoneDetailModel.
                        var model = args as ZoneDetailModel;

                        // Turns the padded id back into a number, e.g. "0007" becomes 7.
                        _paidGuestParking.ZoneId = int.Parse(model.ZoneId);

                        if (Helper.IsNetworkAvailablity())
                        {
                            IsBusy = true;
                            // Pushes the licence plate step onto the detail stack with the
                            // prepared navigation data.
                            await App.MasterDetailPage.Detail.Navigation.PushAsync(new LicensePlateList(_paidGuestParking));
                            IsBusy = false;
                        }
                        else
                        {
                            AlertMessage = Resources.SelriTorResource.NoInternetAvailable;
                            IsErrorPopupView = true;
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

        /// <summary>
        /// This method used to refresh the current record and reload it with updated result
        /// </summary>
        Command refreshItemCommand;
        public Command RefreshItemCommand
        {
            get
            {
                // Reruns the full load, including distances, sorting and the stored search.
                return refreshItemCommand ?? (refreshItemCommand = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await GetPrdocutZoneGroupList();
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

        Command zoneListClosePopUp;
        public Command ZoneListClosePopUp
        {
            get
            {
                // Clears the popup's selection and contents and hides it.
                return zoneListClosePopUp ?? (zoneListClosePopUp = new Command(req =>
                {
                    SelectedZoneGroup = null;
                    ZoneList = null;
                    IsZoneListOpen = false;
                }));
            }
        }

        #endregion

        /// <summary>
        /// This method used to to go to the product list page
        /// </summary>
        /// <param name="arg">Zone Group Model</param>
        /// <returns>It will navigate to the Rent Space Product List page</returns>
        private async Task GoToProductListPage(ZoneGroupModel arg)
        {
            // A call made while busy returns at once, so a repeated tap during navigation is
            // ignored.
            if (IsBusy)
                return;

            try
            {
                // Navigates only when the group is active and still has rent space left. Replacing
                // Detail with a new NavigationPage starts a fresh stack.
                if (arg.IsActive == true && arg.HasActiveRentSpaceLeft == true)
                {
                    IsBusy = true;
                    if (arg.HasActiveRentSpaceLeft == true)
                    {
                        App.MasterDetailPage.Detail = new NavigationPage(new RentSpaceProduct(arg));
                    }
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// This method used to display the zone list pop-up
        /// </summary>
        /// <param name="arg">Zone Detail Model</param>
        /// <returns>It will return with opened pop-up</returns>
        private async Task EnlistAllZones(ZoneDetailModel arg)
        {
            if (IsBusy)
                return;

            try
            {
                // The popup lists only the zone that was tapped.
                SelectedZoneGroup = arg;
                ZoneList = new List<ZoneDetailModel>() { arg };
                IsZoneListOpen = true;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// It is use to search an item from the list
        /// </summary>
        /// <param name="SearchText">search query</param>
        public void SearchChargerZoneList(string SearchText)
        {
            // A null or empty query restores a copy of the full list and clears the stored query.
            if (string.IsNullOrEmpty(SearchText))
            {
                ZoneGroupView = new List<ZoneDetailModel>(TempZoneGroupView);
                SearchQueryText = "";
                return;
            }

            // The query is lowercased to match the lowercased name and address; ZoneId is compared
            // as is, e.g. "07" matches "0007".
            SearchText = SearchText.Trim().ToLower();

            List<ZoneDetailModel> SearchedZoneList = new List<ZoneDetailModel>();

            SearchedZoneList.AddRange(TempZoneGroupView.Where(zg => zg.ZoneName.ToLower().Contains(SearchText) ||
                                                                    zg.Address.ToLower().Contains(SearchText) ||
                                                                    zg.ZoneId.Contains(SearchText)));

            // Distinct compares items with Equals, so each zone object appears at most once.
            SearchedZoneList = SearchedZoneList.Distinct().ToList();

            // Kept so the next reload filters by the same text.
            SearchQueryText = SearchText;
            ZoneGroupView = new List<ZoneDetailModel>(SearchedZoneList);
        }
    }

}
