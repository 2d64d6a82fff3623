/*
 * Loads the rentable zone groups for the logged-in user from the HomeAPI endpoint, turns each
 * group and its zones and products into display models, and exposes them as a sorted, searchable
 * list. The constructor reads the stored login, then queues the load on the main thread;
 * RefreshItemCommand runs the same load again. TempZoneGroupView keeps the full sorted result, and
 * SearchChargerZoneList rebuilds ZoneGroupView from it, so every reload reapplies the last search
 * text. Each group carries its own commands: one opens the product page and one fills ZoneList and
 * sets IsZoneListOpen to show the zone popup, which ZoneListClosePopUp clears again.
 */
using System;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels.RentSpace
{
    public class SelfRentalViewModal : BaseViewModel
    {
        /// <summary>
        /// Busy flag separate from the inherited IsBusy; only the constructor sets it, so it
        /// reflects the startup phase rather than later refreshes.
        /// </summary>
        bool localIsBusy;
        bool _isZoneListOpen;
        /// <summary>
        /// Zones of the group picked through EnlistAllZones, shown in the zone popup; null whenever
        /// the popup is closed.
        /// </summary>
        List<ZoneDetailModel> _zoneList;
        ZoneGroupModel _selectedZoneGroup;
        List<ZoneGroupModel> _zoneGroupView;
        Command refreshItemCommand;
        Command zoneListClosePopUp;
        /// <summary>
        /// Full, unfiltered result of the last successful load; searches always filter this list,
        /// never the currently displayed one.
        /// </summary>
        public List<ZoneGroupModel> TempZoneGroupView { get; set; }
        public bool LocalIsBusy
        {
            get { return localIsBusy; }
            set
            {
                localIsBusy = value;
                OnPropertyChanged(nameof(LocalIsBusy));
            }
        }
        /// <summary>
        /// Static, so every instance shares the last login read by FillLoginID.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        /// <summary>
        /// Plain field without change notification; holds the trimmed, lowercased search text so a
        /// reload can filter again with the same query.
        /// </summary>
        public string SearchQueryText = "";

        public SelfRentalViewModal()
        {
            try
            {
                // The outer try only covers queueing this work; exceptions thrown inside the
                // queued lambda are handled by the inner catch instead.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsZoneListOpen = false;
                        LocalIsBusy = true;
                        IsBusy = true;
                        // Runs before Timeloop so the static login ids on SelriTorService are
                        // already set when the queued load starts.
                        FillLoginID();
                        // Timeloop queues another main-thread item, so the actual load starts
                        // after IsBusy is reset on the next line; the load then sets IsBusy again
                        // itself.
                        Timeloop();
                        IsBusy = false;
                        LocalIsBusy = false;
                    }
                    catch (System.Exception ex)
                    {
                        IsBusy = false;
                        LocalIsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                });
            }
            catch (System.Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }

        public List<ZoneGroupModel> ZoneGroupView
        {
            get { return _zoneGroupView; }
            set { _zoneGroupView = value; OnPropertyChanged(nameof(ZoneGroupView)); }
        }
        public ZoneGroupModel SelectedZoneGroup
        {
            get { return _selectedZoneGroup; }
            set { _selectedZoneGroup = value; OnPropertyChanged(nameof(SelectedZoneGroup)); }
        }
        public List<ZoneDetailModel> ZoneList
        {
            get { return _zoneList; }
            set { _zoneList = value; OnPropertyChanged(nameof(ZoneList)); }
        }

        public bool IsZoneListOpen
        {
            get { return _isZoneListOpen; }
            set { _isZoneListOpen = value; OnPropertyChanged(nameof(IsZoneListOpen)); }
        }


        /// <summary>
        /// Reads the stored "UserData" JSON, keeps it in the static LoginResponse and copies the
        /// user id and role id to SelriTorService; if nothing is stored, all three keep their
        /// previous values.
        /// </summary>
        public void FillLoginID()
        {
            string LoginResponseData = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(LoginResponseData))
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(LoginResponseData);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// Queues one load of the zone group list on the main thread and returns immediately with
        /// true, before that load has run.
        /// </summary>
        public bool Timeloop()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await GetPrdocutZoneGroupList();
                    IsBusy = false;
                }
                catch (System.Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            });

            return true;
        }
        /// <summary>
        /// Fetches the groups, builds one ZoneGroupModel per group that has products, sorts them
        /// and stores the result in both ZoneGroupView and TempZoneGroupView, then reapplies the
        /// current search. Without network access it shows the no-internet error popup and leaves
        /// the lists unchanged.
        /// </summary>
        public async Task GetPrdocutZoneGroupList()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    List<ZoneGroupModel> zoneGroup = new List<ZoneGroupModel>();

                    // Deserializes the stored login again rather than using the static
                    // LoginResponse, so a missing "UserData" entry fails here and lands in the
                    // catch below.
                    LoginResponse loginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    var apiRequest = new UserDashboardGeneralApiRequest
                    {
                        UserRequest = new UserDashboardApiRequest()
                        {
                            LoginUserId = loginResponse.data.id,
                            LoginUserRoleId = loginResponse.loginUserRoleId
                        },
                        Id = -1
                    };
                    IsBusy = true;

                    // A null result skips the rebuild, so the previously loaded lists stay in
                    // place and only the search is reapplied.
                    var pincode = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ZoneGroup>>("api/HomeAPI/GetPrdocutZoneGroupList", apiRequest);

                    if (pincode != null)
                    {
                        foreach (var zonegroup in pincode)
                        {
                            // Groups without any product are dropped entirely and never appear in
                            // the list.
                            if (zonegroup.ProductList.Any())
                                {
                                    List<ZoneDetailModel> zoneDetailList = new List<ZoneDetailModel>();
                                    List<RentingSpaceProdcutModel> productList = new List<RentingSpaceProdcutModel>();
                                    // Null MaxRentSpace counts as 0. Example: zones with 10, null
                                    // and 5 give a total of 15.
                                    int maxRentSpace = zonegroup.ZoneList.Sum(x => x.MaxRentSpace.GetValueOrDefault());
                                    // With the example total of 15 and NoOfRentSpaceTaken 15, this
                                    // is 0, so the group and all its zones get the disabled colors
                                    // and the group cannot be opened.
                                    int remainingRentSpace = zonegroup.ZoneList.Sum(x => x.MaxRentSpace.GetValueOrDefault()) - zonegroup.NoOfRentSpaceTaken;
                                    foreach (var zone in zonegroup.ZoneList)
                                    {
                                        // Awaited once per zone in turn, so a group with many
                                        // zones waits for each distance lookup one after another.
                                        double distance = await GetDistanceFromZone(zone.Latitude, zone.Longitude);
                                        // ZoneId is zero-padded to four digits, so 7 becomes
                                        // "0007". The address gets the zip code appended, as "Main
                                        // St" plus "1234" giving "Main St, 1234", but an empty
                                        // address stays "" even if a zip exists. Each map command
                                        // captures its own zone, because the foreach variable is
                                        // fresh per iteration.
                                        zoneDetailList.Add(new ZoneDetailModel
                                        {
                                            ZoneId = zone.ZoneId.ToString("D4"),
                                            Index = zonegroup.ZoneList.IndexOf(zone),
                                            IsLastIndex = zonegroup.ZoneList.IndexOf(zone) == zonegroup.ZoneList.Count - 1,
                                            ZoneName = zone.ZoneName,
                                            Latitude = zone.Latitude,
                                            Longitude = zone.Longitude,
                                            HasCoordinates = !string.IsNullOrEmpty(zone.Latitude) && !string.IsNullOrEmpty(zone.Longitude),
                                            GoToGoogleMap = new Command(async () => await OpenMapAsync(zone.Latitude, zone.Longitude)),
                                            Distance = distance,
                                            Address = string.IsNullOrEmpty(zone.Address) ? "" : (zone.Address + (string.IsNullOrEmpty(zone.ZipCode) ? "" : ", " + zone.ZipCode)),
                                            MaxRentSpace = zone.MaxRentSpace,
                                            PrimaryColor = remainingRentSpace > 0 ? "#24CEA3" : "#CECECE",
                                            SecondaryColor = remainingRentSpace > 0 ? "#3D175C" : "#CECECE",
                                            TertiaryColor = remainingRentSpace > 0 ? "#130019" : "#CECECE",
                                            BackgroundColor = remainingRentSpace > 0 ? "#8024CEA3" : "#CECECE",
                                        }); ;
                                    }
                                    // Copies each product field by field; for each weekday a
                                    // missing start time becomes "00:00" and a missing end time
                                    // "23:59", otherwise the time is shown as "HH:mm". Missing
                                    // PreventRentBefore or PreventRentAfter dates show as "NA",
                                    // otherwise as "dd.MM.yyyy".
                                    foreach (var item in zonegroup.ProductList)
                                    {
                                        productList.Add(new RentingSpaceProdcutModel
                                        {
                                            Id = item.Id,
                                            Name = item.Name,
                                            Description = item.Description,
                                            ZoneGroupId = item.ZoneGroupId,
                                            ZoneGroupName = item.ZoneGroupName,
                                            ZoneId = item.ZoneId,
                                            ZoneName = item.ZoneName,
                                            Price = item.Price,
                                            VAT = item.VAT,
                                            RentingPeriodValue = item.RentingPeriodValue,
                                            RentingPeriodName = item.RentingPeriodName,
                                            BindingPeriod = item.BindingPeriodValue,
                                            AllowAutomaticRenewal = item.AllowAutomaticRenewal,
                                            HasTimeRestriction = item.HasTimeRestriction,
                                            FromTimeOfDayMonday = item.FromTimeOfDayMonday,
                                            FromTimeOfDayStringMonday = item.FromTimeOfDayMonday == null ? "00:00" : (item.FromTimeOfDayMonday != null ? ((DateTime)item.FromTimeOfDayMonday).ToString("HH:mm") : null),
                                            ToTimeOfDayMonday = item.ToTimeOfDayMonday,
                                            ToTimeOfDayStringMonday = item.ToTimeOfDayMonday == null ? "23:59" : (item.ToTimeOfDayMonday != null ? ((DateTime)item.ToTimeOfDayMonday).ToString("HH:mm") : null),
                                            FromTimeOfDayTuesday = item.FromTimeOfDayTuesday,
                                            FromTimeOfDayStringTuesday = item.FromTimeOfDayTuesday == null ? "00:00" : (item.FromTimeOfDayTuesday != null ? ((DateTime)item.FromTimeOfDayTuesday).ToString("HH:mm") : null),
                                            ToTimeOfDayTuesday = item.ToTimeOfDayTuesday,
                                            ToTimeOfDayStringTuesday = item.ToTimeOfDayTuesday == null ? "23:59" : (item.ToTimeOfDayTuesday != null ? ((DateTime)item.ToTimeOfDayTuesday).ToString("HH:mm") : null),
                                            FromTimeOfDayWednesday = item.FromTimeOfDayWednesday,
                                            FromTimeOfDayStringWednesday = item.FromTimeOfDayWednesday == null ? "00:00" : (item.FromTimeOfDayWednesday != null ? ((DateTime)item.FromTimeOfDayWednesday).ToString("HH:mm") : null),
                                            ToTimeOfDayWednesday = item.ToTimeOfDayWednesday,
                                            ToTimeOfDayStringWednesday = item.ToTimeOfDayWednesday == null ? "23:59" : (item.ToTimeOfDayWednesday != null ? ((DateTime)item.ToTimeOfDayWednesday).ToString("HH:mm") : null),
                                            FromTimeOfDayThursday = item.FromTimeOfDayThursday,
                                            FromTimeOfDayStringThursday = item.FromTimeOfDayThursday == null ? "00:00" : (item.FromTimeOfDayThursday != null ? ((DateTime)item.FromTimeOfDayThursday).ToString("HH:mm") : null),
                                            ToTimeOfDayThursday = item.ToTimeOfDayThursday,
                                            ToTimeOfDayStringThursday = item.ToTimeOfDayThursday == null ? "23:59" : (item.ToTimeOfDayThursday != null ? ((DateTime)item.ToTimeOfDayThursday).ToString("HH:mm") : null),
                                            FromTimeOfDayFriday = item.FromTimeOfDayFriday,
                                            FromTimeOfDayStringFriday = item.FromTimeOfDayFriday == null ? "00:00" : (item.FromTimeOfDayFriday != null ? ((DateTime)item.FromTimeOfDayFriday).ToString("HH:mm") : null),
                                            ToTimeOfDayFriday = item.ToTimeOfDayFriday,
                                            ToTimeOfDayStringFriday = item.ToTimeOfDayFriday == null ? "23:59" : (item.ToTimeOfDayFriday != null ? ((DateTime)item.ToTimeOfDayFriday).ToString("HH:mm") : null),
                                            FromTimeOfDaySaturday = item.FromTimeOfDaySaturday,
                                            FromTimeOfDayStringSaturday = item.FromTimeOfDaySaturday == null ? "00:00" : (item.FromTimeOfDaySaturday != null ? ((DateTime)item.FromTimeOfDaySaturday).ToString("HH:mm") : null),
                                            ToTimeOfDaySaturday = item.ToTimeOfDaySaturday,
                                            ToTimeOfDayStringSaturday = item.ToTimeOfDaySaturday == null ? "23:59" : (item.ToTimeOfDaySaturday != null ? ((DateTime)item.ToTimeOfDaySaturday).ToString("HH:mm") : null),
                                            FromTimeOfDaySunday = item.FromTimeOfDaySunday,
                                            FromTimeOfDayStringSunday = item.FromTimeOfDaySunday == null ? "00:00" : (item.FromTimeOfDaySunday != null ? ((DateTime)item.FromTimeOfDaySunday).ToString("HH:mm") : null),
                                            ToTimeOfDaySunday = item.ToTimeOfDaySunday,
                                            ToTimeOfDayStringSunday = item.ToTimeOfDaySunday == null ? "23:59" : (item.ToTimeOfDaySunday != null ? ((DateTime)item.ToTimeOfDaySunday).ToString("HH:mm") : null),
                                            ValidForSunday = item.ValidForSunday,
                                            ValidForMonday = item.ValidForMonday,
                                            ValidForTuesday = item.ValidForTuesday,
                                            ValidForWednesday = item.ValidForWednesday,
                                            ValidForThursday = item.ValidForThursday,
                                            ValidForFriday = item.ValidForFriday,
                                            ValidForSaturday = item.ValidForSaturday,
                                            PreventRentBefore = item.PreventRentBefore,
                                            PreventRentBeforeString = item.PreventRentBefore == null ? "NA" : (item.PreventRentBefore != null ? ((DateTime)item.PreventRentBefore).ToString("dd.MM.yyyy") : null),
                                            PreventRentAfter = item.PreventRentAfter,
                                            PreventRentAfterString = item.PreventRentAfter == null ? "NA" : (item.PreventRentAfter != null ? ((DateTime)item.PreventRentAfter).ToString("dd.MM.yyyy") : null),
                                            IsActive = item.IsActive,
                                            CreatedBy = item.CreatedBy,
                                            CreatedDate = item.CreatedDate,
                                            IsSharable = item.IsSharable
                                        });;
                                    }

                                    // Distances of -1 or below are left out, so the group's
                                    // nearest distance is taken only from zones above that value;
                                    // if none remain, the group's Distance is "".
                                    IEnumerable<double> distances = zoneDetailList.Where(x => x.Distance > -1).Select(x => x.Distance);
                                
                                    // When IsZoneAsZoneGroup is true, the group takes the address,
                                    // coordinate flag and map command of its first zone, which
                                    // needs at least one zone; if ZoneList is empty, First throws
                                    // and the catch below abandons the whole load.
                                    zoneGroup.Add(new ZoneGroupModel
                                    {
                                        Id = zonegroup.Id,
                                        Name = zonegroup.Name,
                                        IsActive = zonegroup.IsActive,
                                        TotalRentSpace = maxRentSpace,
                                        RentSpaceLeft = remainingRentSpace,
                                        HasActiveRentSpaceLeft = remainingRentSpace > 0,
                                        PrimaryColor = remainingRentSpace > 0 ? "#24CEA3" : "#CECECE",
                                        SecondaryColor = remainingRentSpace > 0 ? "#3D175C" : "#CECECE",
                                        BackgroundColor = remainingRentSpace <= 0 ? "#CECECE" : zonegroup.IsZoneAsZoneGroup == false || zonegroup.SpecialAccess == true ? "#CC3D175C" : "#8024CEA3",
                                        Address = zonegroup.IsZoneAsZoneGroup == true ? zoneDetailList.First().Address : "",
                                        HasCoordinates = zonegroup.IsZoneAsZoneGroup == true ? zoneDetailList.First().HasCoordinates : false,
                                        GoToGoogleMap = zonegroup.IsZoneAsZoneGroup == true ? zoneDetailList.First().GoToGoogleMap : null,
                                        IsZoneAsZoneGroup = zonegroup.IsZoneAsZoneGroup,
                                        ButtonText1 = zonegroup.IsZoneAsZoneGroup == true ? SelriTorResource.SeeMap : SelriTorResource.SeeZones,
                                        ButtonText2 = zonegroup.IsZoneAsZoneGroup == true ? SelriTorResource.SelectZone : SelriTorResource.SelectGroup,
                                        CreatedBy = zonegroup.CreatedBy,
                                        CreatedDate = zonegroup.CreatedDate,
                                        Distance = distances.Any() ? distances.Min().ToString() : "",
                                        ZoneList = zoneDetailList,
                                        ProductList = productList,
                                        GoToProductListPage = new AsyncCommand<ZoneGroupModel>(GoToProductListPage),
                                        EnlistAllZones = new AsyncCommand<ZoneGroupModel>(EnlistAllZones),
                                        SpecialAccess = zonegroup.SpecialAccess.GetValueOrDefault()
                                    });
                                }
                        }
                        
                        // Sort order: special-access groups first (true sorts above false when
                        // descending), then groups that have a distance before those with "", then
                        // by ascending distance. Example: distances "3.5", "" and "1.2" without
                        // special access end up as 1.2, 3.5, then the empty one.
                        List<ZoneGroupModel> ordered = zoneGroup
                                                        .OrderByDescending(group => group.SpecialAccess)
                                                        .ThenBy(charge => string.IsNullOrEmpty(charge.Distance))
                                                        .ThenBy(charge => string.IsNullOrEmpty(charge.Distance) ? double.MaxValue : System.Convert.ToDouble(charge.Distance))
                                                        .ToList();

                        ZoneGroupView = ordered;
                        // The same list instance is stored in both properties;
                        // SearchChargerZoneList then replaces ZoneGroupView with a copy or a
                        // filtered list.
                        TempZoneGroupView = ordered;
                    }

                    // Runs even when the API returned null, so the displayed list is refiltered
                    // from whatever TempZoneGroupView currently holds.
                    SearchChargerZoneList(SearchQueryText);
                    IsBusy = false;
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (System.Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        /// <summary>
        /// Created on first access and cached, so bindings always get the same command instance;
        /// each execution runs a full reload.
        /// </summary>
        public Command RefreshItemCommand
        {
            get
            {
                return refreshItemCommand ?? (refreshItemCommand = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await GetPrdocutZoneGroupList();
                        IsBusy = false;
                    }
                    catch (System.Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }
        /// <summary>
        /// The IsBusy check ignores taps while a load or another navigation is running. Navigation
        /// only happens for active groups with space left, and it replaces the master-detail Detail
        /// page with a new NavigationPage rooted at the product page for this group.
        /// </summary>
        private async Task GoToProductListPage(ZoneGroupModel arg)
        {
            if (IsBusy)
                return;
            try
            {
                if (arg.IsActive && arg.HasActiveRentSpaceLeft)
                {
                    IsBusy = true;
                    if (arg.HasActiveRentSpaceLeft)
                    {
                        App.MasterDetailPage.Detail = new NavigationPage(new RentSpaceProduct(arg));
                    }
                    IsBusy = false;
                }
            }
            catch (System.Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        /// <summary>
        /// Ignored while busy and for inactive groups; otherwise it fills ZoneList and opens the
        /// zone popup. Zones are sorted ascending by Distance, so smaller values, including any
        /// below zero, come first.
        /// </summary>
        private async Task EnlistAllZones(ZoneGroupModel arg)
        {
            if (IsBusy)
                return;
            try
            {
                if (arg.IsActive)
                {
                    SelectedZoneGroup = arg;
                    // Builds a new sorted list, leaving the group's own ZoneList in its original
                    // API order.
                    ZoneList = arg.ZoneList.OrderBy(x => x.Distance).ToList();
                    IsZoneListOpen = true;
                }
            }
            catch (System.Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        /// <summary>
        /// Cached like RefreshItemCommand; the command parameter is ignored. It clears the selected
        /// group and ZoneList and sets IsZoneListOpen to false.
        /// </summary>
        public Command ZoneListClosePopUp
        {
            get
            {
                return zoneListClosePopUp ?? (zoneListClosePopUp = new Command((object req) =>
                {
                    SelectedZoneGroup = null;
                    ZoneList = null;
                    IsZoneListOpen = false;
                }));
            }
        }

        /// <summary>
        /// Filters TempZoneGroupView by case-insensitive substring match against the group name or
        /// any zone's name or address. An empty or null query resets SearchQueryText and shows a
        /// copy of the full list. Example: "  North " becomes "north" and keeps a group whose zone
        /// address contains "North".
        /// </summary>
        public void SearchChargerZoneList(string SearchText)
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                SearchQueryText = "";
                ZoneGroupView = new List<ZoneGroupModel>(TempZoneGroupView);
                return;
            }

            SearchText = SearchText.Trim().ToLower();

            List<ZoneGroupModel> filteredList = new List<ZoneGroupModel>();


            // Assumes every group name, zone name and zone address is non-null; a zone built above
            // always has a non-null address, since an empty one becomes "".
            filteredList.AddRange(TempZoneGroupView.Where(zg => zg.Name.ToLower().Contains(SearchText) || zg.ZoneList.Any(x => x.ZoneName.ToLower().Contains(SearchText) || x.Address.ToLower().Contains(SearchText))));

            // Removes repeated references to the same group object; groups with equal content but
            // different instances are all kept.
            filteredList = filteredList.Distinct().ToList();

            SearchQueryText = SearchText;

            // Assigning a new list instance makes the view rebind, because ZoneGroupView raises
            // change notification only when the property is set.
            ZoneGroupView = new List<ZoneGroupModel>(filteredList);
        }
    }
}
