/*
 * Loads the charging zones open to the logged-in user, turns them into display items with
 * availability icons, colours and distances, sorts them by distance and filters them by a search
 * text. The constructor queues a check on the main thread for an active charging session. If one
 * exists, it opens the charging status page; otherwise Timeloop queues
 * GetAvailableChargingForUser, which the refresh command also runs. Each load rebuilds the full
 * list (TempChargerZoneList) and a flat charger list (chargers), then calls SearchChargerZoneList
 * with the saved SearchQueryText, so a refresh keeps the current filter. ChargerView holds
 * whichever list is currently shown.
 */
namespace SelriTor.ViewModels.Charging
{
    #region Namespace
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Command = Xamarin.Forms.Command;
    using SelriTor.APIServices;
    using SelriTor.APIServices.APIModels;
    using SelriTor.Models.Charging;
    using SelriTor.Resources;
    using SelriTor.Utility;
    using SelriTor.Views;
    using SelriTor.Views.Charging;
    using MvvmHelpers.Commands;
    using Newtonsoft.Json;
    #endregion

    public class ChargerGroupListViewModel : BaseViewModel
    {
        #region Private Properties
        /// <summary>
        /// _chargerView backs ChargerView, the list currently shown; tempChargerZoneList keeps the
        /// full sorted list from the last load and is the source every search filters.
        /// </summary>
        private List<ChargerViewModel> _chargerView, tempChargerZoneList;
        public List<ChargerViewModel> TempChargerZoneList { get { return tempChargerZoneList; } set { tempChargerZoneList = value; } }
        /// <summary>
        /// Static, so the last deserialized login data is shared by all instances of this view
        /// model.
        /// </summary>
        private static LoginResponse loginResponse;
        private bool localIsBusy;
        /// <summary>
        /// Only the constructor's session check sets LocalIsBusy, unlike IsBusy, which loading and
        /// navigation also toggle.
        /// </summary>
        public bool LocalIsBusy { get { return localIsBusy; } set { localIsBusy = value; OnPropertyChanged("LocalIsBusy"); } }
        #endregion
        #region public Property


        public static LoginResponse LoginResponse { get => loginResponse; set => loginResponse = value; }
        /// <summary>
        /// A plain field, so changing it raises no notification; it stores the trimmed, lower-cased
        /// last query, which is reapplied after each load.
        /// </summary>
        public string SearchQueryText = "";
        #endregion
        #region Constructor
        /// <summary>
        /// The constructor only queues work on the main thread and returns before it runs, so the
        /// outer catch covers scheduling alone; failures inside the queued work go to the inner
        /// catch.
        /// </summary>
        public ChargerGroupListViewModel()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        LocalIsBusy = true;
                        IsBusy = true;
                        // Runs first so the request below carries the user and role ids read from
                        // stored user data.
                        FillLoginID();
                        var request = new UserDashboardApiRequest() { LoginUserId = SelriTorService.loginUserId, LoginUserRoleId = SelriTorService.loginUserRoleId };
                        // ConfigureAwait(true) resumes on the UI context, which the page change
                        // below needs.
                        var res = await SelriTorService.DoPostAsync<UserDashboardApiRequest, bool>("api/Charging/CheckActiveSessionExistForUser", request).ConfigureAwait(true);
                        if (res)
                        {
                            // An active session sends the user straight to the charging status
                            // page, and no zone list is loaded.
                            App.MasterDetailPage.Detail = new NavigationPage(new ChargingStatus());
                        }
                        else
                        {

                            // Timeloop only queues the load, so the lines below run before it
                            // finishes; the load sets and clears IsBusy itself.
                            Timeloop();
                        }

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
        #endregion Constructor

        #region Commands

        public List<ChargerViewModel> ChargerView
        {
            get { return _chargerView; }
            set
            {
                _chargerView = value;
                OnPropertyChanged("ChargerView");
            }
        }

        Command refreshItemCommand;
        public Command RefreshItemCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return refreshItemCommand ??= new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await GetAvailableChargingForUser();
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                });
            }
        }

        /// <summary>
        /// If "UserData" is missing or empty, LoginResponse and the service's user and role ids
        /// keep their previous values.
        /// </summary>
        public void FillLoginID()
        {
            string userData = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(userData))
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userData);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// Queues one load on the main thread and returns true at once, whatever the load's
        /// outcome.
        /// </summary>
        public bool Timeloop()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await GetAvailableChargingForUser();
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
        #endregion Commands

        #region Private Method
        /// <summary>
        /// Flat list of every charger in every loaded zone, rebuilt after each load; search uses it
        /// to match charger codes back to their zones.
        /// </summary>
        List<Charger> chargers;
        public async Task GetAvailableChargingForUser()
        {
            try
            {
                // Without a network the method shows the error popup and returns, and the lists
                // from the previous load stay as they are.
                if (!Helper.IsNetworkAvailablity())
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                    return;
                }
                List<ChargerViewModel> chargerViewList = new List<ChargerViewModel>();
                var loginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                var request = new UserDashboardGeneralApiRequest()
                {
                    UserRequest = new UserDashboardApiRequest() { LoginUserId = loginResponse.data.id, LoginUserRoleId = loginResponse.loginUserRoleId },
                    Id = -1
                };
                IsBusy = true;
                List<ChargingModel> chargingList = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ChargingModel>>("api/Charging/GetAvailableChargingForUser", request);
                // On a null response the old lists are kept, but the flattening and search below
                // still run on TempChargerZoneList.
                if (chargingList != null)
                {
                    foreach (var item in chargingList)
                    {
                        // Zones with no charger groups are skipped and never appear in the list.
                        if (item.ChargerGroups.Any())
                        {
                            // Distances are awaited one zone at a time; a result of -1 is later
                            // shown as no distance.
                            double distance = await GetDistanceFromZone(item.Latitude, item.Longitude);
                            List<ChargerModel> test = item.ChargerGroups.SelectMany(x => x.Chargers).ToList();
                            // Three separate checks across the zone: some charger not busy, some
                            // charger enabled, and some group enabled. They need not refer to the
                            // same charger or group.
                            bool IsZoneActive = test.Count(x => x.IsBusy != true) != 0 && test.Count(x => x.Enabled == true) != 0 ? item.ChargerGroups.Count(x => x.Enabled == true) != 0 : false;
                            List<ChargerGroup> chargerGroup = new List<ChargerGroup>();
                            foreach (var chargerGroupItem in item.ChargerGroups)
                            {
                                // Counts chargers whose IsBusy is not true; the same count is
                                // reused below in the "free/total" text.
                                int availablechargercounts = chargerGroupItem.Chargers.Count(x => x.IsBusy != true);
                                // The group is available when it has a charger that is not busy
                                // and one that is enabled, and the group itself is enabled.
                                bool IsAvailables = availablechargercounts != 0 && chargerGroupItem.Chargers.Count(x => x.Enabled == true) != 0 ? chargerGroupItem.Enabled : false;
                                var Charger = new List<Charger>();
                                var powerMarket = new List<PowerMarketPrice>();
                                foreach (var chargerItem in chargerGroupItem.Chargers)
                                {
                                    // A charger is available only when Enabled is true and IsBusy
                                    // is false. Available chargers get icon name plus ".png" and
                                    // the group colours; others get icon name plus "gray.png" and
                                    // grey #CECECE, e.g. "type2" becomes "type2.png" or
                                    // "type2gray.png".
                                    Charger.Add(new Charger
                                    {
                                        Id = chargerItem.Id,
                                        Code = chargerItem.Code,
                                        GroupId = chargerGroupItem.Id,
                                        GroupCode = chargerGroupItem.Code,
                                        ZoneId = chargerGroupItem.ZoneId,
                                        IsAvailable = chargerItem.Enabled == true && chargerItem.IsBusy == false ? true : false,
                                        PlugTypeName = chargerGroupItem?.PlugTypeName,
                                        PlugTypeIcon = chargerItem.Enabled == true && chargerItem.IsBusy == false ? chargerGroupItem.PlugTypeIcon + ".png" : chargerGroupItem.PlugTypeIcon + "gray.png",
                                        KWCapacity = Math.Round(chargerGroupItem.KWCapacity, 1) + " kW",
                                        PrimaryColor = chargerItem.Enabled == true && chargerItem.IsBusy == false ? "#24CEA3" : "#CECECE",
                                        SecondaryColor = chargerItem.Enabled == true && chargerItem.IsBusy == false ? "#3D175C" : "#CECECE",
                                        TertiaryColor = chargerItem.Enabled == true && chargerItem.IsBusy == false ? "#130019" : "#CECECE",
                                    });
                                }

                                // A null PowerPrices leaves the group with an empty price list.
                                if (chargerGroupItem.PowerPrices != null)
                                {
                                    foreach (var powerMarketItem in chargerGroupItem.PowerPrices)
                                    {
                                        powerMarket.Add(new PowerMarketPrice
                                        {
                                            Id = powerMarketItem.Id,
                                            PriceNok = powerMarketItem.PriceNOK,
                                            PowerRegion = powerMarketItem.PowerRegion,
                                            FromTime = powerMarketItem.FromTime,
                                            ToTime = powerMarketItem.ToTime
                                        });
                                    }
                                }
                                // With three groups, index 0 hides its left bar, index 2 hides its
                                // right bar, and index 1 shows both. ChargerAvailability counts
                                // chargers that are not busy over the total, e.g. one busy of
                                // three gives "2/3". A null StartPrice becomes its type's default.
                                chargerGroup.Add(new ChargerGroup
                                {
                                    Id = chargerGroupItem.Id,
                                    ZoneId = chargerGroupItem.ZoneId,
                                    IsChargingPriceAgreementMonthly = chargerGroupItem.IsChargingPriceAgreementMonthly,
                                    IsPriceAsMarket = chargerGroupItem.IsPriceAsMarket,
                                    Surcharge = chargerGroupItem.Surcharge,
                                    PowerRegion = chargerGroupItem.PowerRegion,
                                    Index = item.ChargerGroups.IndexOf(chargerGroupItem),
                                    Code = chargerGroupItem.Code,
                                    Price = chargerGroupItem.Price,
                                    StartPrice = chargerGroupItem.StartPrice.GetValueOrDefault(),
                                    ReservePrice = chargerGroupItem.ReservePrice,
                                    Enabled = chargerGroupItem.Enabled,
                                    ChargerTypeName = chargerGroupItem.ChargerTypeName,
                                    KWCapacity = Math.Round(chargerGroupItem.KWCapacity, 1) + " kW",
                                    PlugTypeName = chargerGroupItem.PlugTypeName,
                                    PlugTypeIcon = IsAvailables == true ? chargerGroupItem.PlugTypeIcon + ".png" : chargerGroupItem.PlugTypeIcon + "gray.png",
                                    PrimaryColor = IsAvailables == true ? "#24CEA3" : "#CECECE",
                                    SecondaryColor = IsAvailables == true ? "#3D175C" : "#CECECE",
                                    ShowLeftBar = item.ChargerGroups.IndexOf(chargerGroupItem) == 0 ? false : true,
                                    ShowRightBar = item.ChargerGroups.IndexOf(chargerGroupItem) == item.ChargerGroups.Count() - 1 ? false : true,
                                    ChargerAvailability = chargerGroupItem.Chargers.Count(x => x.IsBusy != true).ToString() + "/" + chargerGroupItem.Chargers.Count().ToString(),
                                    IsAvailable = IsAvailables,
                                    Chargers = Charger,
                                    PowerPrices = powerMarket
                                });
                            }
                            // A lone group gets Index 1 instead of 0; its bar flags were already
                            // set to false on both sides above.
                            if (chargerGroup.Count() == 1)
                            {
                                chargerGroup.First().Index = 1;
                            }
                            chargerViewList.Add(new ChargerViewModel
                            {
                                ZoneId = item.ZoneId,
                                ZoneName = item.ZoneName,
                                IsZoneActive = IsZoneActive,
                                Distance = string.IsNullOrEmpty(item.Latitude) || string.IsNullOrEmpty(item.Longitude) ? "" : distance == -1d ? "" : Math.Round(distance, 1) + " km",
                                HeadingColor = IsZoneActive == true ? "#24CEA3" : "#CECECE",
                                ButtonColor = IsZoneActive == true ? "#3D175C" : "#CECECE",
                                ChargerGroups = chargerGroup,
                                GoToChargerListPage = new AsyncCommand<ChargerViewModel>(GoToChargerListPage)
                            });
                        }
                    }
                    // Zones with a distance come first, because false sorts before true, in
                    // ascending order of the number parsed back from the text. For example, "3.5
                    // km", "" and "1.2 km" become "1.2 km", "3.5 km", "".
                    var Result = chargerViewList.OrderBy(charge => string.IsNullOrEmpty(charge.Distance)).ThenBy(charge => string.IsNullOrEmpty(charge.Distance) ? double.MaxValue : Convert.ToDouble(charge.Distance.Split(' ')[0])).ToList();
                    // ChargerView and TempChargerZoneList get the same list instance here; the
                    // search below then replaces ChargerView with a copy.
                    ChargerView = Result;
                    TempChargerZoneList = Result;

                }
                chargers = TempChargerZoneList.SelectMany(x => x.ChargerGroups).SelectMany(x => x.Chargers).ToList();
                // Reapplies the last query, so a refresh does not drop an active filter.
                SearchChargerZoneList(SearchQueryText);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        public void SearchChargerZoneList(string SearchText)
        {
            // An empty query shows a copy of the full list and clears SearchQueryText, so the
            // next refresh shows every zone.
            if (string.IsNullOrEmpty(SearchText))
            {
                SearchQueryText = "";
                ChargerView = new List<ChargerViewModel>(TempChargerZoneList);
                return;
            }

            // The text is normalized once; the comparisons below lower-case each candidate to
            // match.
            SearchText = SearchText.Trim().ToLower();

            List<ChargerViewModel> FilteredZoneList = new List<ChargerViewModel>();
            // Links each charger to its zone by ZoneId and matches the query against group code
            // followed by charger code. For example, group "A" with charger "12" matches "a1".
            // Each matching charger adds its zone, so one zone can be added several times.
            FilteredZoneList.AddRange(chargers.Join(TempChargerZoneList,
                                      charger => charger.ZoneId,
                                      zone => zone.ZoneId,
                                      (charger, zone) => new { charger, zone })
                                        .Where(a => (a.charger.GroupCode + a.charger.Code).ToLower().Contains(SearchText)).Select(a => a.zone));

            // Zones whose name contains the query are added after the code matches.
            FilteredZoneList.AddRange(TempChargerZoneList.Where(zoneList => zoneList.ZoneName.ToLower().Contains(SearchText)));

            // Duplicates from both passes are removed using the type's equality, keeping the first
            // occurrence of each.
            FilteredZoneList = FilteredZoneList.Distinct().ToList();

            // The normalized query is saved so the next load filters by it again.
            SearchQueryText = SearchText;
            ChargerView = new List<ChargerViewModel>(FilteredZoneList);
        }

        /// <summary>
        /// Taps are ignored while IsBusy is set, and zones that are not active open nothing.
        /// </summary>
        private async Task GoToChargerListPage(ChargerViewModel arg)
        {
            if (IsBusy)
                return;
            try
            {
                if (arg.IsZoneActive)
                {
                    IsBusy = true;
                    App.MasterDetailPage.Detail = new NavigationPage(new ChargerList(arg.ZoneId));
                    IsBusy = false;

                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        #endregion Private Method
        #region public Command
        Command goToChargingTags;

        /// <summary>
        /// Opens the charging tags page as the new detail page; the command is created once and
        /// reused.
        /// </summary>
        public Command GoToChargingTags => goToChargingTags ??= new Command(async () =>
        {
            try
            {
                IsBusy = true;
                App.MasterDetailPage.Detail = new NavigationPage(new ChargerTags());
                IsBusy = false;
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        });
        #endregion public Command
    }
}
