/*
 * Loads the chargers of one zone for the logged-in user, turns them into display groups and
 * chargers with availability, colors and prices, and lets the user filter them by code and start a
 * charging session. The constructor stores the zone id, copies stored login data into static state
 * and schedules the fetch on the main thread. The fetch posts the user and zone to the server,
 * keeps the matching zone, builds the group and charger lists, publishes them and reapplies the
 * last search text. Tapping an available charger creates a session on the server and, on success,
 * opens card selection.
 */
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using OxyPlot.Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Charging;
using SelriTor.Models;
using SelriTor.Models.Charging;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using SelriTor.Views.Charging;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels.Charging
{
    public class ChargerListViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        public int ZoneId { get; set; }

        /// <summary>
        /// Static, so every instance shares the login data last read by FillLoginID.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        private string zoneName;
        private ChargerViewModel chargerViewModel;
        private List<Charger> allChargerList;
        /// <summary>
        /// Search index built by each fetch: one entry per charger, holding its Id and its
        /// lowercased group code plus charger code.
        /// </summary>
        private List<ChargerSearch> chargers;
        /// <summary>
        /// Last normalized query, so a refresh shows the same filter again.
        /// </summary>
        public string SearchQueryText = "";
        /// <summary>
        /// Set only by this class; it stays true from the constructor until a fetch finishes or
        /// fails, apart from the base IsBusy flag.
        /// </summary>
        private bool localIsBusy;

        public ChargerListViewModel()
        {

        }
        public ChargerListViewModel(int zoneId)
        {
            this.ZoneId = zoneId;
            this.LocalIsBusy = true;
            try
            {
                // Timeloop only schedules the fetch and returns, so the IsBusy = false below runs
                // before the data arrives. The outer catch sees only errors raised while
                // scheduling, not errors inside this lambda.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        FillLoginID();
                        Timeloop();

                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                });

            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }

        public void FillLoginID()
        {
            // If nothing is stored, the static login fields keep whatever values they had before.
            string userData = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(userData))
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userData);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// Posts the fetch to the main thread and returns true at once, without waiting for it.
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

        public async Task GetAvailableChargingForUser()
        {
            try
            {
                // When offline, the alert popup is shown and IsBusy and LocalIsBusy are left
                // unchanged.
                if (Helper.IsNetworkAvailablity())
                {
                    LocalIsBusy = true;
                    ChargerViewModel charger = new ChargerViewModel();
                    // Reads the login data from storage again instead of using the static
                    // LoginResponse.
                    var loginUserInformation = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    UserDashboardGeneralApiRequest userDashboardRequest = new UserDashboardGeneralApiRequest
                    {
                        UserRequest = new UserDashboardApiRequest { LoginUserId = loginUserInformation.data.id, LoginUserRoleId = loginUserInformation.loginUserRoleId },
                        Id = ZoneId
                    };
                    IsBusy = true;

                    var response = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ChargingModel>>("api/Charging/GetAvailableChargingForUser", userDashboardRequest);
                    if (response != null)
                    {
                        // The server may return several zones; only the one whose ZoneId equals
                        // this view's zone is used, and if there is none the empty
                        // ChargerViewModel created above is kept.
                        var selectedZoneResponse = response.Where(x => x.ZoneId == ZoneId).FirstOrDefault();

                        if (selectedZoneResponse != null)
                        {
                            var allChargers = selectedZoneResponse.ChargerGroups.SelectMany(x => x.Chargers).ToList();
                            // The zone is active only if it has at least one non-busy charger, at
                            // least one enabled charger and at least one enabled group. These are
                            // separate counts, so one free but disabled charger and one enabled
                            // but busy charger still pass the first two tests.
                            var status = allChargers.Count(x => !x.IsBusy) != 0 && allChargers.Count(x => x.Enabled) != 0 ? selectedZoneResponse.ChargerGroups.Count(x => x.Enabled) != 0 : false;

                            var chargerGroups = new List<ChargerGroup>();

                            foreach (var item in selectedZoneResponse.ChargerGroups)
                            {
                                // Same test for one group: it needs a non-busy charger and an
                                // enabled charger among its own chargers, and then takes the
                                // group's own Enabled flag.
                                var groupStatus = item.Chargers.Count(x => !x.IsBusy) != 0 && item.Chargers.Count(x => x.Enabled) != 0 ? item.Enabled : false;


                                var chargers = new List<Charger>();
                                var powerMarketPricesList = new List<PowerMarketPrice>();
                                foreach (var all in item.Chargers)
                                {

                                    // A charger counts as available only if it is both enabled and
                                    // not busy; unavailable chargers get the icon name with the
                                    // "gray.png" suffix and one shared color for all three color
                                    // slots.
                                    chargers.Add(new Charger
                                    {
                                        Id = all.Id,
                                        Code = all.Code,
                                        GroupCode = item.Code,
                                        GroupId = item.Id,
                                        IsAvailable = all.Enabled && !all.IsBusy,
                                        PlugTypeName = item?.PlugTypeName,
                                        PlugTypeIcon = all.Enabled && !all.IsBusy ? item.PlugTypeIcon + ".png" : item.PlugTypeIcon + "gray.png",
                                        KWCapacity = string.Join(" ", SelriTorResource.UpTo, Math.Round(item.KWCapacity, 1).ToString(), "kW"),
                                        PrimaryColor = all.Enabled && !all.IsBusy ? "#24CEA3" : "#CECECE",
                                        SecondaryColor = all.Enabled && !all.IsBusy ? "#3D175C" : "#CECECE",
                                        TertiaryColor = all.Enabled && !all.IsBusy ? "#130019" : "#CECECE",
                                        GoToChargerStartPage = new AsyncCommand<Charger>(GoToChargerStartPage),
                                    });
                                }

                                // Groups without a price list get an empty PowerPrices list
                                // instead of null, which GoToChargerStartPage later projects.
                                if (item.PowerPrices != null)
                                {
                                    foreach (var price in item.PowerPrices)
                                    {

                                        powerMarketPricesList.Add(new PowerMarketPrice
                                        {
                                            Id = price.Id,
                                            PriceNok = price.PriceNOK,
                                            PowerRegion = price.PowerRegion,
                                            FromTime = price.FromTime,
                                            ToTime = price.ToTime
                                        });
                                    }
                                }

                                chargerGroups.Add(new ChargerGroup
                                {
                                    Id = item.Id,
                                    ZoneId = item.ZoneId,
                                    IsChargingPriceAgreementMonthly = item.IsChargingPriceAgreementMonthly,
                                    IsPriceAsMarket = item.IsPriceAsMarket,
                                    Surcharge = item.Surcharge,
                                    PowerRegion = item.PowerRegion,
                                    ReservePrice = item.ReservePrice,
                                    Index = selectedZoneResponse.ChargerGroups.IndexOf(item),
                                    Code = item.Code,
                                    Price = item.Price,
                                    StartPrice = item.StartPrice.GetValueOrDefault(),
                                    Enabled = item.Enabled,
                                    ChargerTypeName = item.ChargerTypeName,
                                    KWCapacity = string.Join(" ", SelriTorResource.UpTo, Math.Round(item.KWCapacity, 1).ToString(), "kW"),
                                    PlugTypeName = item.PlugTypeName,
                                    PlugTypeIcon = groupStatus ? item.PlugTypeIcon + ".png" : item.PlugTypeIcon + "gray.png",
                                    PrimaryColor = groupStatus ? "#24CEA3" : "#CECECE",
                                    SecondaryColor = groupStatus ? "#3D175C" : "#CECECE",
                                    ShowLeftBar = selectedZoneResponse.ChargerGroups.IndexOf(item) == 0 ? false : true,
                                    ShowRightBar = selectedZoneResponse.ChargerGroups.IndexOf(item) == selectedZoneResponse.ChargerGroups.Count() - 1 ? false : true,
                                    ChargerAvailability = item.Chargers.Count(x => !x.IsBusy).ToString() + "/" + item.Chargers.Count().ToString(),
                                    IsAvailable = groupStatus,
                                    Chargers = chargers,
                                    PowerPrices = powerMarketPricesList
                                });
                            }
                            charger = new ChargerViewModel
                            {
                                ZoneId = selectedZoneResponse.ZoneId,
                                ZoneName = selectedZoneResponse.ZoneName,
                                IsZoneActive = status,
                                Distance = "5 km",
                                HeadingColor = status ? "#24CEA3" : "#CECECE",
                                ButtonColor = status ? "#3D175C" : "#CECECE",
                                ChargerGroups = chargerGroups
                            };
                        }

                        // These assignments raise change notifications, so the bound view
                        // refreshes from the new data.
                        ZoneName = charger.ZoneName;
                        ChargerViewModel = charger;
                        AllChargerList = charger.ChargerGroups.SelectMany(x => x.Chargers).ToList();
                        // Keeps an unfiltered copy that SearchChargerList filters from;
                        // AllChargerList is then replaced by the filtered result.
                        AllTempChargerList = charger.ChargerGroups.SelectMany(x => x.Chargers).ToList();
                        chargers = AllTempChargerList.Select(x =>
                        new ChargerSearch
                        {
                            Id = x.Id,
                            Code = (x.GroupCode + x.Code).ToLower()
                        }).ToList();
                        // Reapplies the stored query so a refresh keeps the current filter.
                        SearchChargerList(SearchQueryText);

                    }


                    IsBusy = false;
                    LocalIsBusy = false;
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }


        public ChargerViewModel ChargerViewModel
        {
            get { return chargerViewModel; }
            set
            {
                chargerViewModel = value;
                // Raised through the base class's OnPropertyChanged, while the other properties
                // here use this class's own NotifyPropertyChanged event.
                OnPropertyChanged(nameof(ChargerViewModel));
            }
        }

        public bool LocalIsBusy
        {
            get => localIsBusy;
            set
            {
                localIsBusy = value;
                NotifyPropertyChanged(nameof(LocalIsBusy));
            }
        }

        public string ZoneName
        {
            get { return zoneName; }
            set
            {
                zoneName = value;
                NotifyPropertyChanged(nameof(ZoneName));
            }
        }

        public List<Charger> AllChargerList
        {
            get { return allChargerList; }
            set
            {
                allChargerList = value;
                NotifyPropertyChanged(nameof(AllChargerList));
            }
        }

        /// <summary>
        /// Full charger list from the last fetch; unlike AllChargerList it raises no change
        /// notification.
        /// </summary>
        public List<Charger> AllTempChargerList { get; set; }

        public void SearchChargerList(string SearchText)
        {
            // For empty text the list is reset to the full copy, and the method goes on; the empty
            // query then matches every code through Contains.
            if (string.IsNullOrEmpty(SearchText))
            {
                AllChargerList = new List<Charger>(AllTempChargerList);
            }

            // The query is trimmed and lowercased to match the lowercased index, so " A1 " becomes
            // "a1" and matches "a12".
            SearchText = SearchText.Trim().ToLower();

            var searchList = new List<Charger>();
            // Matches on the index, then joins by Id back to the full Charger objects so the bound
            // list holds the display models.
            searchList.AddRange(chargers
                .Join(AllTempChargerList,
                        charger => charger.Id,
                        chargerModel => chargerModel.Id,
                        (charger, chargerModel) => new { charger, chargerModel })
                .Where(a => a.charger.Code.Contains(SearchText))
                .Select(a => a.chargerModel));

            SearchQueryText = SearchText;

            // Removes repeated entries, which the join yields when several chargers share an Id.
            searchList = searchList.Distinct().ToList();
            AllChargerList = new List<Charger>(searchList);
        }

        private async Task GoToChargerStartPage(Charger arg)
        {
            // A tap while a load or another session request is running does nothing, which guards
            // against double taps.
            if (!IsBusy)
            {
                try
                {
                    // Taps on unavailable chargers are ignored.
                    if (arg.IsAvailable)
                    {
                        var loginUserInformation = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                        IsBusy = true;
                        // Finds the charger's group again by GroupId to get its pricing fields.
                        var chargerGroup = ChargerViewModel.ChargerGroups.Where(x => x.Id == arg.GroupId).FirstOrDefault();

                        var chargingSessionModel = new ChargingSessionModel
                        {
                            Id = 0,
                            UserRoleId = new Guid(loginUserInformation.loginUserRoleId),
                            PaymentType = chargerGroup.IsChargingPriceAgreementMonthly || (chargerGroup.Price == 0 && !chargerGroup.IsPriceAsMarket) ? (int)ChargeMethodType.Fellesskapsavtale : (int)ChargeMethodType.NewCard,
                            PaymentStatus = chargerGroup.IsChargingPriceAgreementMonthly || (chargerGroup.Price == 0 && !chargerGroup.IsPriceAsMarket) ? (int)PaymentStatus.None : (int)PaymentStatus.NotPaid,
                            IsReserved = false,
                            ChargerId = arg.Id,
                            ChargedKWH = 0,
                            StartedTime = DateTime.Now,
                            Price = 0,
                            PricePerKWH = chargerGroup.Price,
                            StartFee = chargerGroup.StartPrice,
                            ReservePrice = chargerGroup.ReservePrice,
                            PowerRegion = chargerGroup.PowerRegion,
                            Surcharge = chargerGroup.Surcharge,
                            ZoneId = chargerGroup.ZoneId,
                            ChargerCode = arg.Code,
                            ChargerGroupCode = chargerGroup.Code,
                            PlugTypeIcon = arg.PlugTypeIcon,
                            UseMarketPrice = !chargerGroup.IsChargingPriceAgreementMonthly  && chargerGroup.IsPriceAsMarket == true,
                            PowerPrices = chargerGroup.PowerPrices.Select(x => new PowerMarketPricesModel { Id = x.Id, PowerRegion = x.PowerRegion, PriceNOK = x.PriceNok, FromTime = x.FromTime, ToTime = x.ToTime }).ToList()

                        };
                        // The session is created with Id 0; the server's Id is copied in on
                        // success, before the model is handed to the card selection page.
                        var response = await SelriTorService.Charging.CreateChargingSession(chargingSessionModel);
                        if (response.Success)
                        {
                            chargingSessionModel.Id = response.Id;
                            // Replaces the master-detail page's detail page with a new navigation
                            // root rather than pushing onto the current stack.
                            App.MasterDetailPage.Detail = new NavigationPage(new CardSelectionPage(chargingSessionModel));
                        }
                        // On a failed response the user stays on this page and IsBusy is cleared.
                        IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }
        }
        /// <summary>
        /// Created on first read and cached, so bindings always receive the same command instance.
        /// </summary>
        Command refreshItemCommand;
        /// <summary>
        /// Pull-to-refresh style command that runs the same fetch as the constructor, but awaited
        /// within the command.
        /// </summary>
        public Command RefreshItemCommand
        {
            get
            {
                return refreshItemCommand ??
                       (refreshItemCommand = new Command((async () =>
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
                       })));
            }
        }

        #region INPC
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed; the setters
        /// here pass nameof explicitly.
        /// </summary>
        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// Lazily created and cached like refreshItemCommand.
        /// </summary>
        Command closeErrorPopupCmd;
        public Command CloseErrorPopupCmd
        {
            get
            {
                return closeErrorPopupCmd ??
                       (closeErrorPopupCmd = new Command((() =>
                       {
                           try
                           {
                               // Hides the popup that GetAvailableChargingForUser shows when no
                               // network is available.
                               IsErrorPopupView = false;
                           }
                           catch (Exception ex)
                           {
                               IsBusy = false;
                               Helper.GlobalErrorTrashing(ex);
                           }
                       })));
            }
        }
    }
}
