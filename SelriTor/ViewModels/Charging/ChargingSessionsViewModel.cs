/*
 * Loads the signed-in user's charging history and charging tags from the API and turns each item
 * into a row view model. The view can then filter sessions by toggling tags and narrow the tag
 * list by text search. The constructor starts UpdateDashboardAsync on a background task. That
 * method fills ChargeSession and UserBrickCode for display, and fills TempChargeSessions and
 * TempBrickCode as full copies that the filters draw from. CheckBrickTag adds or removes the
 * sessions whose IdTag matches the toggled tag. SearchBrickList rebuilds UserBrickCode from
 * TempBrickCode. Each row holds a command from this class, so receipt opening and tag toggling run
 * here.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models.Charging;
using SelriTor.Utility;
using SelriTor.Views.Charging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.ViewModels.Charging
{
    public class ChargingSessionsViewModel : BaseViewModel
    {
        List<ChargerSessionViewModel> _chargerSession; List<BrickCodeViewModel> _userBrickCode;
        List<BrickCodeViewModel> _userBrickCodeCopy;
        /// <summary>
        /// Full tag list sorted by Comment; search reads from it but never replaces it.
        /// </summary>
        public List<BrickCodeViewModel> TempBrickCode { get; set; }
        /// <summary>
        /// Full session history in API order; it is a separate list, so removing sessions from
        /// ChargeSession never shrinks it.
        /// </summary>
        public List<ChargerSessionViewModel> TempChargeSessions { get; set; }
        bool _isFilterExpanded; public bool IsFilterExpanded { get => _isFilterExpanded; set { _isFilterExpanded = value; OnPropertyChanged(); } }
        bool localIsBusy; public bool LocalIsBusy { get => localIsBusy; set { localIsBusy = value; OnPropertyChanged(); } }
        /* Constructor area */
        public ChargingSessionsViewModel()
        {   // Start a background Task to load the sessions and tags
            // The task is not awaited, so the constructor returns before any data arrives; errors
            // are handled inside UpdateDashboardAsync.
            _ = Task.Run(async () =>
            {
                await UpdateDashboardAsync();
            });
        }
        /* Properties */
        public List<ChargerSessionViewModel> ChargeSession { get => _chargerSession; set { _chargerSession = value; OnPropertyChanged(); } }
        public List<BrickCodeViewModel> UserBrickCode { get => _userBrickCode; set { _userBrickCode = value; OnPropertyChanged(); } }
        /// <summary>
        /// Static, so the last loaded login response is shared by every instance.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
     

        public async Task UpdateDashboardAsync()
        {
            try
            {
                LocalIsBusy = true;
                // The stored user JSON sets the service-wide user and role ids, which both request
                // models below copy.
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
                LoginRequestModal loginRequestModal = new LoginRequestModal
                {
                    LoginUserRoleId = SelriTorService.loginUserRoleId,
                    LoginUserId = SelriTorService.loginUserId
                };
                var CS = new List<ChargerSessionViewModel>();
                // EntryTime and ExitTime are read with .Value, so a history item with no time
                // throws; the catch block below then leaves the lists unchanged.
                foreach (var item in await SelriTorService.DoPostAsync<LoginRequestModal,
                   List<ParkingSessionHistoryResponse>>("api/Charging/ChargerHistory", loginRequestModal))
                {
                    CS.Add(new ChargerSessionViewModel
                    {
                        Id = item.Id,
                        ZoneId = item.ZoneId,
                        ZoneName = item.ZoneName,
                        ChargerCode = item.LicensePlate,
                        ChargedDate = item.EntryTime.Value.ToString(@"dd. MMM \'yy"),
                        StartDateString = item.EntryTime.Value.ToString(@"dd.MM.yy HH:mm"),
                        FinishedDateString = item.ExitTime.Value.ToString(@"dd.MM.yy HH:mm"),
                        PaymentMethod = item.PaymentTypeName,
                        PaymentStatus = item.PaymentStatusName,
                        BrickSerialNumber = item.IdTag,
                        ChargedkWH = item.ChargedkWH,
                        Price = item.Amount.ToString() + " NOK",
                        Hash = item.Hash,
                        IsExpanded = false,
                        PrintReceipt = PrintReceipt,
                        IdTag = item.IdTag,
                        IdTagDescription = item.IdTagDescription
                    });
                }
                // Displayed sessions are ordered by highest Id first.
                ChargeSession = new List<ChargerSessionViewModel>(CS);
                ChargeSession = ChargeSession.OrderByDescending(x => x.Id).ToList();
                TempChargeSessions = new List<ChargerSessionViewModel>(CS);

                // API call to get user bricks
                List<BrickCodeViewModel> UT = new List<BrickCodeViewModel>();

                var apipath = "api/Charging/GetChargingTagsForUser";
                var _apirequest = new UserDashboardGeneralApiRequest();

                _apirequest.UserRequest = new UserDashboardApiRequest
                {
                    LoginUserRoleId = SelriTorService.loginUserRoleId,
                    LoginUserId = SelriTorService.loginUserId
                };
                _apirequest.Id = -1;
                var res = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, List<ChargingTagModel>>(apipath, _apirequest);
                foreach (var item in res)
                {
                    // Every tag starts checked, matching ChargeSession, which shows all sessions
                    // at first.
                    UT.Add(new BrickCodeViewModel
                    {
                        Id = item.Id,
                        Comment = item.Comment,
                        SerialNumber = item.IdTag,
                        IsChecked = true,
                        CheckBrickTag = CheckBrickTag
                    });
                }
                
                // Two lists hold the same BrickCodeViewModel objects, so a tag's IsChecked state
                // survives when a search replaces UserBrickCode.
                UserBrickCode = new List<BrickCodeViewModel>(UT.OrderBy(x => x.Comment));
                TempBrickCode = new List<BrickCodeViewModel>(UT.OrderBy(x => x.Comment));
                LocalIsBusy = false;
            }
            catch (Exception exc)
            {
                // On failure, busy is cleared and the exception goes to the shared helper; the
                // properties keep their previous values.
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(exc);
            }
        }

        /* Commands */
        Command printReceipt;
        public Command PrintReceipt => printReceipt ??= new Command(async args =>
        {
            try
            {
                // A null or wrong-typed argument makes vm null, and the resulting exception is
                // caught below.
                ChargerSessionViewModel vm = args as ChargerSessionViewModel;
                string HashValue = vm.Hash; int OrderIdInDb = vm.Id;
                // The receipt URL joins the service base address with the session Id and Hash as
                // query values, and opens in the browser.
                await Browser.OpenAsync($"{SelriTorService.BaseAddress}api/Charging/GetReceipt?Id={OrderIdInDb}&Hash={HashValue}");
            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
        });

        Command goToChargingTags;
        public Command GoToChargingTags => goToChargingTags ??= new Command(async () =>
        {
            try
            {
                IsBusy = true;
                // Replaces the master-detail page's detail with a new navigation stack rooted at
                // the charging tags page; IsBusy is set and cleared with no await between.
                App.MasterDetailPage.Detail = new NavigationPage(new ChargerTags());
                IsBusy = false;
            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
        });

        Command toggleFilterBoard;
        public Command ToggleFilterBoard => toggleFilterBoard ??= new Command(() =>
        {
            IsFilterExpanded = !IsFilterExpanded;
        });

        Command checkBrickTag;
        public Command CheckBrickTag => checkBrickTag ??= new Command(async args =>
        {
            var brick = (BrickCodeViewModel)args;
            // The flag is flipped first, so the branch below acts on the new state.
            brick.IsChecked = !brick.IsChecked;

            if (brick.IsChecked)
            {
                // The current list is changed in place and then wrapped in a new list, so the
                // setter raises change notification with a new reference. Example: sessions 7 (tag
                // A), 5 (tag B) and 3 (tag A); unchecking A leaves [5], and checking A again adds
                // 7 and 3 and sorts to [7, 5, 3].
                var brickOrders = ChargeSession;
                brickOrders.AddRange(TempChargeSessions.Where(x => x.IdTag == brick.SerialNumber));
                brickOrders = brickOrders.OrderByDescending(x => x.Id).ToList();
                ChargeSession = new List<ChargerSessionViewModel>(brickOrders);
            }
            else
            {
                var brickOrders = ChargeSession;
                brickOrders.RemoveAll(x => x.IdTag == brick.SerialNumber);
                brickOrders = brickOrders.OrderByDescending(x => x.Id).ToList();
                ChargeSession = new List<ChargerSessionViewModel>(brickOrders);
            }
        });

        public void SearchBrickList(string SearchText)
        {
            // Null or empty text restores the full tag list.
            if (string.IsNullOrEmpty(SearchText))
            {
                UserBrickCode = new List<BrickCodeViewModel>(TempBrickCode);
                return;
            }

            // Matching ignores case and outer spaces and checks both comment and serial number.
            // Example: "ab" matches comment "Garage AB" and serial "XAB12".
            SearchText = SearchText.Trim().ToLower();
          
            var searchResult = TempBrickCode.Where(brick => brick.Comment.ToLower().Contains(SearchText) ||
            brick.SerialNumber.ToLower().Contains(SearchText)).OrderBy(x => x.Comment).ToList().Distinct().ToList().AsReadOnly();

            UserBrickCode = new List<BrickCodeViewModel>(searchResult);
        }
    }
}
