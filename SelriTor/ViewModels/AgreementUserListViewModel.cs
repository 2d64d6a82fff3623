/*
 * Backs a page that lists the users attached to one company agreement and lets the user search
 * them, change a user's priority and open related pages. The constructor builds a shortened title
 * and then, on the main thread, runs FillLoginID before FillAgreementsUserAsync, because the fetch
 * reads the static LoginResponse that FillLoginID sets. Each server record becomes an
 * AgreementUserModel. The results are held twice: AgreementUserList is what the page shows, and
 * TempAgreementUserList is the full set that searches filter from. The commands and the per-row
 * edit action share the IsBusy flag with the load and the priority update.
 */
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels
{
    public class AgreementUserListViewModel : BaseViewModel
    {
        /// <summary>
        /// List Agreement User
        /// </summary>
        CompanyAgreementModel _companyUserAgreement;
        string _pageTitle;
        string _agreementCountUsers;
        bool _isLoading;
        List<AgreementUserModel> _agreementUserList;
        #region Constructor
        public AgreementUserListViewModel()
        {

        }
        public AgreementUserListViewModel(CompanyAgreementModel companyAgreement)
        {
            IsLoading = true;
            CompanyAgreement = companyAgreement;            
            // The agreement name is cut to 8 characters, trimmed, and given "..." only when it is
            // longer than 8. For example, "Corporate Parking" (17 characters) becomes
            // "Corporat...", while "Staff" stays "Staff".
            var AgreementName = companyAgreement.AgreementName.Length > 8 ? (companyAgreement.AgreementName.Substring(0, 8).Trim() + "...") : companyAgreement.AgreementName;
            // ZoneName is a collection of strings joined with commas and then cut at 9 characters.
            // Zones "North" and "South" give "North,South" (11 characters), which becomes
            // "North,Sou...".
            var listZone = string.Join<string>(',', companyAgreement.ZoneName);
            var Zone = listZone.Length > 9 ? (listZone.Substring(0, 9).Trim() + "...") : listZone;
            PageTitle = AgreementName + " " + Zone;
          
            // The load is queued on the main thread, so the constructor returns before any data
            // arrives. Exceptions thrown inside the lambda are caught here and passed to
            // Helper.GlobalErrorTrashing instead of escaping the queued work.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;                    
                    FillLoginID();
                    await FillAgreementsUserAsync();
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            });
        }
        #endregion Constructor
        /// <summary>
        /// This is static, so every instance of this view model reads the same login data. It stays
        /// at its previous value when FillLoginID finds no stored user data.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        public CompanyAgreementModel CompanyAgreement
        {
            get { return _companyUserAgreement; }
            set
            {
                _companyUserAgreement = value;
                OnPropertyChanged(nameof(CompanyAgreement));
            }
        }
        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }
        public string AgreementCountUsers
        {
            get { return _agreementCountUsers; }
            set
            {
                _agreementCountUsers = value;
                OnPropertyChanged(nameof(AgreementCountUsers));
            }
        }
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }
        public List<AgreementUserModel> AgreementUserList
        {
            get { return _agreementUserList; }
            set
            {
                _agreementUserList = value;
                OnPropertyChanged(nameof(AgreementUserList));
            }
        }
        /// <summary>
        /// This is the unfiltered source that SearchAgreementList reads from. After a load it
        /// refers to the same list instance as AgreementUserList.
        /// </summary>
        public List<AgreementUserModel> TempAgreementUserList { get; set; }
        public void FillLoginID()
        {
            // The stored "UserData" string is JSON. Only when it is non-empty is it deserialized,
            // and its id and role are copied into the service's login fields.
            var userz = Helper.GetUserData("UserData");
            if (!(string.IsNullOrEmpty(userz)))
            {
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userz);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }
        public async System.Threading.Tasks.Task FillAgreementsUserAsync()
        {
            try
            {
                // Without a network the method only raises the error popup, and the existing list
                // is left unchanged.
                if (Helper.IsNetworkAvailablity())
                {
                    if (!string.IsNullOrEmpty(Helper.LoginUserId))
                    {
                        // LoginResponse must already be set, because its loginUserRoleId is read
                        // here. In the constructor path, FillLoginID guarantees this when stored
                        // data exists.
                        AgreementRequest AgreementRequest = new AgreementRequest
                        {
                            LoginUserRoleId = LoginResponse.loginUserRoleId,
                            AgreementDetailId = CompanyAgreement.AgreementDetailId,                            
                        };
                        IsBusy = true;
                        List<AgreementUserModel> userDetailList = new List<AgreementUserModel>();
                        List<UserAgreementResponse> UserAgreementResponse = await SelriTorService.DoPostAsync<AgreementRequest, List<UserAgreementResponse>>("api/HomeAPI/GetUsersByAgreementDetailId", AgreementRequest);
                        IsBusy = false;
                        // A null response skips the mapping. In that case IsLoading stays true and
                        // the count text is not set.
                        if (UserAgreementResponse != null)
                        {
                            foreach (var item in UserAgreementResponse)
                            {
                                AgreementUserModel obj = new AgreementUserModel();
                                obj.UserRoleId = item.UserRoleId;
                                obj.UserId = item.UserId;
                                obj.PhoneNumber = item.PhoneNumber;                                
                                obj.ParentId = item.ParentId;
                                obj.CreatedDate = item.CreatedDate;
                                obj.IsActive = item.IsActive;
                                obj.AgreementDetailId = item.AgreementDetailId;
                                obj.Email = item.Email;
                                // The display name joins the first and last names with a space.
                                // HasName below is true when either part is non-empty, which lets
                                // the view hide an empty name.
                                obj.Name = item.FirstName + " " + item.LastName;
                                obj.FirstName = item.FirstName;
                                obj.LastName = item.LastName;
                                obj.Comment = item.Comment;
                                obj.ShowComment = string.IsNullOrEmpty(item.Comment) ? false : true;
                                obj.AgreementId = item.AgreementId;
                                obj.AgreementName = Helper.GetAgreementName(item.AgreementId);
                                obj.ActiveFrom = item.FromDate;
                                // Dates are formatted as two-digit month, two-digit day and
                                // four-digit year, separated by dots. A null date gives a null
                                // string, and the matching Has flag is false.
                                obj.ActiveFromString = item.FromDate?.ToString("MM.dd.yyyy");
                                obj.ActiveTo = item.ToDate;
                                obj.ActiveToString = item.ToDate?.ToString("MM.dd.yyyy");
                                obj.HasFromDate = item.FromDate != null;
                                obj.HasToDate = item.ToDate != null;
                                obj.HasName = (!string.IsNullOrEmpty(item.FirstName) || !string.IsNullOrEmpty(item.LastName));
                                obj.CarLimit = item.CarsLimit;
                                // The car limit is shown only when it is neither null nor zero.
                                obj.CarLimitShow = (item.CarsLimit == null || item.CarsLimit == 0) ? false : true;
                                obj.AciveParking = 0;                                
                                // Priority defaults to 5 when missing and is then raised to at
                                // least 1, with no upper bound. So null becomes 5, 0 and -3 become
                                // 1, and 7 stays 7.
                                obj.Priority = item.Priority ?? 5;                                
                                obj.Priority = obj.Priority < 1 ? 1 : obj.Priority;
                                obj.PriorityUpdateSuccess = false;
                                obj.ShowAgreementStats = false;                                
                                // The priority bar appears only for these six agreement types, and
                                // only when the company agreement's CarLimit is above zero. Any
                                // other agreement type hides it whatever the car limit is.
                                obj.ShowPriorityBar = (item.AgreementId == (int)Message.Agreement.PREPAID ||
                                                 item.AgreementId == (int)Message.Agreement.PAYPERUSE ||
                                                 item.AgreementId == (int)Message.Agreement.FORWARDPAYMENT ||
                                                 item.AgreementId == (int)Message.Agreement.REALTIMEPAYMENT ||
                                                 item.AgreementId == (int)Message.Agreement.EVENTEXEMPTION ||
                                                 item.AgreementId == (int)Message.Agreement.EVENTTICKETLINK) && (CompanyAgreement.CarLimit > 0) ? true : false;
                                // Each row gets its own command bound to EditUserAgreement, so
                                // invoking it on a row passes that row's model as the argument.
                                obj.EditUser = new AsyncCommand<AgreementUserModel>(EditUserAgreement);
                                userDetailList.Add(obj);
                            }
                            IsLoading = false;
                            AgreementUserList = userDetailList;
                            TempAgreementUserList = userDetailList;
                            // The user count is inserted into a localized format string. The
                            // search method below formats it again after each filter.
                            AgreementCountUsers = string.Format(SelriTorResource.AgreementCountUsers, AgreementUserList.Count);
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
        Command _gotoVehiclesListPage;
        /// <summary>
        /// The command is created on first access and reused afterwards. It replaces the
        /// master-detail Detail page with a new navigation stack for the vehicle list, rather than
        /// pushing onto the current stack.
        /// </summary>
        public Command GotoVehiclesListPage => _gotoVehiclesListPage ?? (_gotoVehiclesListPage = new Command(async () =>
        {
            try
            {
                IsBusy = true;
                App.MasterDetailPage.Detail = new NavigationPage(new Views.AgreementVehiclesList(CompanyAgreement));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }));               
        async System.Threading.Tasks.Task EditUserAgreement(AgreementUserModel arg)
        {
            // The IsBusy check ignores repeated taps while another busy action is running, so two
            // edit modals are not opened at once.
            if (IsBusy)
            {
                return;
            }
            try
            {
                IsBusy = true;
                await App.MasterDetailPage.Detail.Navigation.PushModalAsync(new Views.EditAgreementByCompanyUser(CompanyAgreement,arg));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }        
        /// <summary>
        /// Flips PriorityUpdateSuccess on the first row whose AgreementDetailId matches and stops
        /// there. If no row matches, nothing changes.
        /// </summary>
        void ToggleCheck(int AgreementDetailId)
        {
            foreach (var item in AgreementUserList)
            {
                if (item.AgreementDetailId == AgreementDetailId)
                {
                    item.PriorityUpdateSuccess = !item.PriorityUpdateSuccess;
                    break;
                }
            }
        }
        /// <summary>
        /// Sends the priority currently held by the matching row in AgreementUserList to the
        /// server. First() throws if no row matches, and that exception is reported through the
        /// catch block below.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateUserPriority(int AgreementDetailId)
        {
            if (IsBusy)
            {
                return;
            }
            try
            {
                IsBusy = true;
                if (Helper.IsNetworkAvailablity())
                {
                    // When the role id is empty, no request is sent, and IsBusy is cleared at the
                    // end of the try block.
                    if (!string.IsNullOrEmpty(LoginResponse.loginUserRoleId))
                    {

                        var response = await SelriTorService.ChangeUserPriority(new AgreementRequest
                        {
                            LoginUserRoleId = LoginResponse.loginUserRoleId,
                            AgreementDetailId = AgreementDetailId,
                            Priority = AgreementUserList.Where(x => x.AgreementDetailId == AgreementDetailId).Select(x => x.Priority).First()
                        });
                        // A response above zero counts as success. ToggleCheck turns the row's
                        // success flag on, and after two seconds a second toggle turns it off
                        // again. The continuation runs on the captured synchronization context, so
                        // the property change happens on the UI context. Because the delay is
                        // awaited, IsBusy stays true for those two seconds and blocks other
                        // busy-guarded actions.
                        if (response > 0)
                        {
                            ToggleCheck(AgreementDetailId);
                            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(2))
                                     .ContinueWith(_ => {
                                         ToggleCheck(AgreementDetailId);
                                     }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                        }
                        else
                        {
                            AlertMessage = SelriTorResource.UnknownError;
                            IsErrorPopupView = true;
                        }
                        IsBusy = false;
                    }
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        /// <summary>
        /// Filters by a case-insensitive substring match on Email, since both sides are
        /// lower-cased. For example, "ANN" matches an email containing "ann". An empty or null
        /// search restores a copy of the full list.
        /// </summary>
        public void SearchAgreementList(string SearchText)
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                AgreementUserList = new List<AgreementUserModel>(TempAgreementUserList);
                AgreementCountUsers = string.Format(SelriTorResource.AgreementCountUsers, AgreementUserList.Count);
                return;
            }

            var listByName = TempAgreementUserList.Where(x => x.Email.ToLower().Contains(SearchText.ToLower())).ToList();
            // A new list is assigned each time so the property setter raises its change
            // notification. This also keeps TempAgreementUserList from being altered by later
            // filtering.
            AgreementUserList = new List<AgreementUserModel>(listByName);
            AgreementCountUsers = string.Format(SelriTorResource.AgreementCountUsers, AgreementUserList.Count);
        }
     
        Command closeErrorPopupCmd;
        /// <summary>
        /// Only hides the error popup that is shown through AlertMessage and IsErrorPopupView.
        /// </summary>
        public Command CloseErrorPopupCmd => closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
        {
            try
            {
                IsErrorPopupView = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }));
        /// <summary>
        /// Add To Existing Agreement      
        /// </summary>
        Command addToAgreement;
        /// <summary>
        /// Opens the add-to-agreement page modally on the application's main page, passing the
        /// current company agreement and false. IsBusy is cleared only after the push completes.
        /// </summary>
        public Command AddToAgreement => addToAgreement ?? (addToAgreement = new Command(async () =>
        {
            try
            {   
                IsBusy = true;
                await Application.Current.MainPage.Navigation.PushModalAsync(new Views.AddToAgreementCompanyUser(CompanyAgreement,false));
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
