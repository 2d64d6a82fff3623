/*
 * Loads the rental-space products for one zone or zone group, turns each server record into a
 * display model, and filters the shown list by name. The constructor stores the group's id, name
 * and zone flag, then queues work on the main thread that reads the stored login and calls
 * Timeloop, which runs GetPrdocutList. Each load fills both the master list
 * (TempRentSpaceProdcuts) and the bound list (RentSpaceProdcuts), then re-applies the saved search
 * text. Tapping an active product opens a detail popup (SelectedRentSpaceProduct, IsProductOpen)
 * whose renewal switch feeds AllowAutomaticRenewal. ProceedToPayment copies that flag into the
 * product before opening the quantity selection page.
 */
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;
using SelriTor.Views.RentSpace;
using Device = Xamarin.Forms.Device;
using SelriTor.Resources;

namespace SelriTor.ViewModels.RentSpace
{
    public class RentSpaceProductViewModel : BaseViewModel
    {
        /// <summary>
        /// Busy flag kept apart from the base IsBusy; it is only set and cleared inside the
        /// constructor's queued block.
        /// </summary>
        bool localIsBusy;
        public bool LocalIsBusy
        {
            get { return localIsBusy; }
            set
            {
                localIsBusy = value;
                OnPropertyChanged(nameof(LocalIsBusy));
            }
        }
        bool _isVisiblePlus;
        public bool IsVisiblePlus
        {
            get { return _isVisiblePlus; }
            set { _isVisiblePlus = value; OnPropertyChanged(nameof(IsVisiblePlus)); }
        }
        /// <summary>
        /// Static, so every instance shares it; FillLoginID overwrites it whenever stored user data
        /// exists.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        bool _isProductOpen = false;
        bool _allowAutomaticRenewal = false;
        RentingSpaceProdcutModel _selectedRentSpaceProduct;
        string _name;
        int _id;
        bool _isZone;
        List<RentingSpaceProdcutModel> _rentSpaceProdcutModel;
        /// <summary>
        /// Last applied query, trimmed and lower-cased, or empty. It is a public field with no
        /// change notification, and GetPrdocutList re-applies it after each reload so a filter
        /// survives a refresh.
        /// </summary>
        public string SearchQueryText = "";

        /// <summary>
        /// Leaves Id at 0 and both lists null until GetPrdocutList has run.
        /// </summary>
        public RentSpaceProductViewModel()
        {
        }

        /// <summary>
        /// If zoneGroup is null the first assignment throws, and the outer catch shows an alert
        /// instead of loading.
        /// </summary>
        public RentSpaceProductViewModel(INavigation navigation, ZoneGroupModel zoneGroup) : base(navigation)
        {
            try
            {
                Id = zoneGroup.Id;
                Name = zoneGroup.Name;
                IsZone = zoneGroup.IsZoneAsZoneGroup;
                IsVisiblePlus = true;

                // Queued so the constructor returns before any login read or network call happens.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        LocalIsBusy = true;
                        IsBusy = true;

                        // Must run before the load, because it sets the static user and role ids
                        // on SelriTorService.
                        FillLoginID();
                        // Timeloop only queues the load and returns at once, so the busy flags
                        // below are cleared before the load finishes; GetPrdocutList manages
                        // IsBusy on its own.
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
                // The alert task is not awaited, because a constructor cannot await.
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }

        #region Public Properties
        public int Id
        { get { return _id; } set { _id = value; OnPropertyChanged(nameof(Id)); } }

        public string Name
        { get { return _name; } set { _name = value; OnPropertyChanged(nameof(Name)); } }

        public bool IsZone
        { get { return _isZone; } set { _isZone = value; OnPropertyChanged(nameof(IsZone)); } }

         public bool IsProductOpen
        { get { return _isProductOpen; } set { _isProductOpen = value; OnPropertyChanged(nameof(IsProductOpen)); } }

        public bool AllowAutomaticRenewal
        { get { return _allowAutomaticRenewal; } set { _allowAutomaticRenewal = value; OnPropertyChanged(nameof(AllowAutomaticRenewal)); } }

        public RentingSpaceProdcutModel SelectedRentSpaceProduct
        { get { return _selectedRentSpaceProduct; } set { _selectedRentSpaceProduct = value; OnPropertyChanged(nameof(SelectedRentSpaceProduct)); } }

        /// <summary>
        /// Unfiltered master list with no change notification; SearchProductList always filters
        /// from it.
        /// </summary>
        public List<RentingSpaceProdcutModel> TempRentSpaceProdcuts { get; set; }
        /// <summary>
        /// The list the view binds to; it is replaced as a whole and never edited in place, so each
        /// change raises one notification.
        /// </summary>
        public List<RentingSpaceProdcutModel> RentSpaceProdcuts
        { get { return _rentSpaceProdcutModel; } set { _rentSpaceProdcutModel = value; OnPropertyChanged(nameof(RentSpaceProdcuts)); } }

        #endregion Public Properties

        /// <summary>
        /// Does nothing when no user data is stored, so the static login and the service's user and
        /// role ids keep their earlier values.
        /// </summary>
        public void FillLoginID()
        {
            var userData = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(userData))
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userData);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// Returns true at once, without waiting for the load. Errors from the load are caught
        /// inside the queued block and never reach the caller.
        /// </summary>
        public bool Timeloop()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await GetPrdocutList();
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
        /// Posts the zone or group id and the user's ids, maps each returned record, then replaces
        /// both lists and re-applies the search. It reads the user data again itself instead of
        /// using the static LoginResponse.
        /// </summary>
        public async Task GetPrdocutList()
        {
            try
            {
                // When offline, an error popup is shown and the current lists stay as they were.
                if (Helper.IsNetworkAvailablity())
                {
                    var productList = new List<RentingSpaceProdcutModel>();
                    // If no user data is stored, this line throws and the catch at the end handles
                    // it, so no request is sent.
                    LoginResponse _loginDetails = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    UserDashboardGeneralApiRequest generalApiRequest = new UserDashboardGeneralApiRequest
                    {
                        UserRequest = new UserDashboardApiRequest
                        {
                            LoginUserId = _loginDetails.data.id,
                            LoginUserRoleId = _loginDetails.loginUserRoleId,
                        },
                        Id = Id,
                        IsZone = IsZone,
                    };

                    IsBusy = true;

                    var dataProduct = await SelriTorService
                        .DoPostAsync<UserDashboardGeneralApiRequest, List<RentingSpaceProduct>>("api/HomeAPI/GetPrdocutList", generalApiRequest);

                    // A null or empty response leaves productList empty, so the screen is cleared
                    // rather than left showing the previous results.
                    if (dataProduct != null && dataProduct.Any())
                    {
                        foreach (var product in dataProduct)
                        {
                            // Every record is mapped in one pass. If any step throws, for example
                            // Split on a null ZoneAreas, the whole load ends in the catch and
                            // neither list is updated.
                            productList.Add(new RentingSpaceProdcutModel
                            {
                                Id = product.Id,
                                Name = product.Name,
                                Description = product.Description,
                                ZoneGroupId = product.ZoneGroupId,
                                ZoneGroupName = product.ZoneGroupName,
                                ZoneId = product.ZoneId,
                                ZoneName = product.ZoneName,
                                ZoneAreas = product.ZoneAreas.Split(':').ToList(),
                                Price = product.Price,
                                VAT = product.VAT,
                                PriceWithVat = Math.Round(product.Price + ((product.VAT / 100) * product.Price), 2),
                                RentingPeriodValue = product.RentingPeriodValue,
                                RentingPeriodName = SelriTorService.GetPeriodName(product.RentingPeriodName, product.RentingPeriodValue > 1),
                                BindingPeriod = (product.BindingPeriodValue * product.RentingPeriodValue),
                                BindingPeriodName = SelriTorService.GetPeriodName(product.RentingPeriodName, product.BindingPeriodValue * product.RentingPeriodValue > 1),
                                AllowAutomaticRenewal = product.AllowAutomaticRenewal,
                                HasTimeRestriction = product.HasTimeRestriction,
                                AvailableSpaces = product.AvailableSpaces,
                                ShowAvailableSpaces = product.AvailableSpaces >= 0 ? true : false,
                                IsEnabled = product.AvailableSpaces > 0 || product.AvailableSpaces == null ? true : false,
                                PrimaryColor = product.AvailableSpaces > 0 || product.AvailableSpaces == null ? "#24CEA3" : "#CECECE",

                                FromTimeOfDayMonday = product.FromTimeOfDayMonday,
                                FromTimeOfDayStringMonday = (product.FromTimeOfDayMonday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDayMonday = product.ToTimeOfDayMonday,
                                ToTimeOfDayStringMonday = (product.ToTimeOfDayMonday)?.ToString("HH:mm") ?? "23:59",

                                FromTimeOfDayTuesday = product.FromTimeOfDayTuesday,
                                FromTimeOfDayStringTuesday = (product.FromTimeOfDayTuesday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDayTuesday = product.ToTimeOfDayTuesday,
                                ToTimeOfDayStringTuesday = (product.ToTimeOfDayTuesday)?.ToString("HH:mm") ?? "23:59",

                                FromTimeOfDayWednesday = product.FromTimeOfDayWednesday,
                                FromTimeOfDayStringWednesday = (product.FromTimeOfDayWednesday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDayWednesday = product.ToTimeOfDayWednesday,
                                ToTimeOfDayStringWednesday = (product.ToTimeOfDayWednesday)?.ToString("HH:mm") ?? "23:59",

                                FromTimeOfDayThursday = product.FromTimeOfDayThursday,
                                FromTimeOfDayStringThursday = (product.FromTimeOfDayThursday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDayThursday = product.ToTimeOfDayThursday,
                                ToTimeOfDayStringThursday = (product.ToTimeOfDayThursday)?.ToString("HH:mm") ?? "23:59",

                                FromTimeOfDayFriday = product.FromTimeOfDayFriday,
                                FromTimeOfDayStringFriday = (product.FromTimeOfDayFriday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDayFriday = product.ToTimeOfDayFriday,
                                ToTimeOfDayStringFriday = (product.ToTimeOfDayFriday)?.ToString("HH:mm") ?? "23:59",

                                FromTimeOfDaySaturday = product.FromTimeOfDaySaturday,
                                FromTimeOfDayStringSaturday = (product.FromTimeOfDaySaturday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDaySaturday = product.ToTimeOfDaySaturday,
                                ToTimeOfDayStringSaturday = (product.ToTimeOfDaySaturday)?.ToString("HH:mm") ?? "23:59",

                                FromTimeOfDaySunday = product.FromTimeOfDaySunday,
                                FromTimeOfDayStringSunday = (product.FromTimeOfDaySunday)?.ToString("HH:mm") ?? "00:00",
                                ToTimeOfDaySunday = product.ToTimeOfDaySunday,
                                ToTimeOfDayStringSunday = (product.ToTimeOfDaySunday)?.ToString("HH:mm") ?? "23:59",

                                ValidForSunday = product.ValidForSunday,
                                ValidForMonday = product.ValidForMonday,
                                ValidForTuesday = product.ValidForTuesday,
                                ValidForWednesday = product.ValidForWednesday,
                                ValidForThursday = product.ValidForThursday,
                                ValidForFriday = product.ValidForFriday,
                                ValidForSaturday = product.ValidForSaturday,
                                ValidDays = GetValidDays(product),
                                PreventRentBefore = product.PreventRentBefore,
                                PreventRentBeforeString = (product.PreventRentBefore)?.ToString("dd.MM.yyyy") ?? "NA",
                                PreventRentAfter = product.PreventRentAfter,
                                PreventRentAfterString = (product.PreventRentAfter)?.ToString("dd.MM.yyyy") ?? "NA",

                                IsActive = product.IsActive,
                                IsSharable = product.IsSharable,

                                CreatedBy = product.CreatedBy,
                                CreatedDate = product.CreatedDate,

                                ProceedToPayment = new Command(async () => { await ProceedToPayment(product); }),
                                ViewMoreCommand = new AsyncCommand<RentingSpaceProdcutModel>(ViewMoreCommand),
                            });
                        }
                    }

                    // Both properties briefly hold the same list instance. The search call below
                    // gives RentSpaceProdcuts a new list, so later filtering never changes the
                    // master.
                    RentSpaceProdcuts = productList;
                    TempRentSpaceProdcuts = productList;
                    IsBusy = false;
                    // Re-applies the saved query so a reload keeps the user's filter.
                    SearchProductList(SearchQueryText);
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
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Created once on first access and reused. It runs the same load as Timeloop but awaits it
        /// directly.
        /// </summary>
        private Command refreshItemCommand;
        public Command RefreshItemCommand
        {
            get
            {
                if (refreshItemCommand == null)
                {
                    refreshItemCommand = new Command(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            await GetPrdocutList();
                            IsBusy = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return refreshItemCommand;
            }
        }

        /// <summary>
        /// Closing the popup clears the selection as well as hiding it, so the next open starts
        /// from a fresh selection.
        /// </summary>
        private Command rentSpacePopUpClose;
        public Command RentSpacePopUpClose
        {
            get
            {
                if (rentSpacePopUpClose == null)
                {
                    rentSpacePopUpClose = new Command((req) =>
                    {
                        SelectedRentSpaceProduct = null;
                        IsProductOpen = false;
                    });
                }
                return rentSpacePopUpClose;
            }
        }

        /// <summary>
        /// Flips the renewal choice shown in the open popup; ProceedToPayment later copies that
        /// value into the product.
        /// </summary>
        private Command toggleAllowAutomatic;
        public Command ToggleAllowAutomatic
        {
            get
            {
                if (toggleAllowAutomatic == null)
                {
                    toggleAllowAutomatic = new Command((req) =>
                    {
                        AllowAutomaticRenewal = !AllowAutomaticRenewal;
                    });
                }
                return toggleAllowAutomatic;
            }
        }
        

        /// <summary>
        /// The IsBusy guard ignores a second tap while a navigation is running. Navigation goes
        /// through App.MasterDetailPage.Detail, not the INavigation passed to the constructor.
        /// </summary>
        public async Task ProceedToPayment(RentingSpaceProduct product)
        {
            try
            {
                if (IsBusy)
                    return;

                // Overwrites the server record's flag with the view model's current value. That
                // value is the one from the last popup opened and toggled, not necessarily this
                // product's own default.
                product.AllowAutomaticRenewal = AllowAutomaticRenewal;
                IsBusy = true;
                await App.MasterDetailPage.Detail.Navigation.PushAsync(new SpaceQuantitySelection(product));
                IsBusy= false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Taps on inactive products are ignored. For active ones, the toggle starts from the
        /// product's own renewal default before the popup opens.
        /// </summary>
        async Task ViewMoreCommand(RentingSpaceProdcutModel model)
        {
            try
            {
                if (model.IsActive)
                {
                    SelectedRentSpaceProduct = model;
                    AllowAutomaticRenewal = model.AllowAutomaticRenewal;
                    IsProductOpen = true;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        async Task ViewQuantityOption(RentingSpaceProdcutModel model)
        {
            try
            {
                if (model.IsActive)
                {
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Days are collected from Sunday to Saturday. Example: with a time restriction and only
        /// Monday and Friday valid, the result is those two resource names joined by ", ". With no
        /// restriction or no valid day, the result is empty.
        /// </summary>
        public string GetValidDays(RentingSpaceProduct product)
        {
            var temp = new List<string>();

            if (product.ValidForSunday == true)
                temp.Add(SelriTorResource.Sunday);
            if (product.ValidForMonday == true)
                temp.Add(SelriTorResource.Monday);
            if (product.ValidForTuesday == true)
                temp.Add(SelriTorResource.Tuesday);
            if (product.ValidForWednesday == true)
                temp.Add(SelriTorResource.Wednesday);
            if (product.ValidForThursday == true)
                temp.Add(SelriTorResource.Thursday);
            if (product.ValidForFriday == true)
                temp.Add(SelriTorResource.Friday);
            if (product.ValidForSaturday == true)
                temp.Add(SelriTorResource.Saturday);

            if (product.HasTimeRestriction && temp.Count > 0)
            {
                return String.Join(", ", temp);
            }

            return "";
        }

        #region [Searching function]

        /// <summary>
        /// The match is case-insensitive on Name only. An empty query shows a copy of the full
        /// master list and clears the stored query. A non-empty query is stored trimmed
        /// and lower-cased, which is the form re-applied after each reload.
        /// </summary>
        public void SearchProductList(string SearchText)
        {
            // A new list is made so the bound property never holds the master instance itself.
            if (string.IsNullOrEmpty(SearchText))
            {
                SearchQueryText = "";
                RentSpaceProdcuts = new List<RentingSpaceProdcutModel>(TempRentSpaceProdcuts);
                return;
            }

            // Example: "  Desk " becomes "desk" and matches a product named "Standing Desk". A
            // query of only spaces is not empty, so it trims to "", matches every name, and is
            // stored as "".
            SearchText = SearchText.Trim().ToLower();
            var productsList = new List<RentingSpaceProdcutModel>();

            // Only Name is matched; other fields such as zone or description are not searched.
            productsList.AddRange(TempRentSpaceProdcuts.Where(tr => tr.Name.ToLower().Contains(SearchText)));
            productsList = productsList.Distinct().ToList();

            SearchQueryText = SearchText;
            RentSpaceProdcuts = new List<RentingSpaceProdcutModel>(productsList);
        }
        #endregion
    }
}
