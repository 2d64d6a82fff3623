/*
 * Loads and shows the vehicles attached to one company agreement, and lets the user filter them by
 * plate, change a vehicle's priority, and open the edit, add and user-list pages. The constructor
 * builds a shortened title. On the main thread it then restores the stored login into the static
 * LoginResponse, after which FillAgreementsVehicleAsync posts the agreement detail id and maps
 * each response row into an AgreementVehicleModel. The loaded rows are held twice:
 * AgreementVehicleList is what the view binds to, and TempAgreementVehicleList is the unfiltered
 * source that SearchAgreementList filters from. IsBusy, inherited from BaseViewModel, stops the
 * edit and priority actions from overlapping.
 */
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelriTor.ViewModels
{
    public class AgreementVehiclesListViewModel : BaseViewModel
    {
        CompanyAgreementModel _companyUserAgreement;
        string _pageTitle;
        string _agreementCountVehicles;

        /// <summary>
        /// Starts false. The loading constructor sets it true, and it is cleared only after a
        /// non-null vehicle response, so it stays true when the device is offline, the login id is
        /// empty, or the call throws or returns null.
        /// </summary>
        bool _isLoading;
        List<AgreementVehicleModel> _agreementVehicleList;

        /// <summary>
        /// Does no loading and leaves CompanyAgreement and both lists null, so they must be set
        /// before SearchAgreementList, ToggleCheck or UpdateVehiclePriority run.
        /// </summary>
        public AgreementVehiclesListViewModel()
        {
           
        }
        public AgreementVehiclesListViewModel(CompanyAgreementModel companyAgreement)
        {
            IsLoading = true;
            CompanyAgreement = companyAgreement;
            // abcd keeps at most 8 characters of the agreement name, trimmed, and adds "..." only
            // when the name is longer; for example the 17-character "Residents Parking" becomes
            // "Resident...", while "Visitors" (8 characters) stays whole.
            var abcd = companyAgreement.AgreementName.Length > 8 ? companyAgreement.AgreementName.Substring(0, 8).Trim() + "..." : companyAgreement.AgreementName;
            // xyz joins ZoneName with commas and applies the same rule with a limit of 9
            // characters.
            var xyz = string.Join(',', companyAgreement.ZoneName).Length > 9 ? string.Join(',', companyAgreement.ZoneName).Substring(0, 9).Trim() + "..." : string.Join(',', companyAgreement.ZoneName);
            PageTitle = abcd + " " + xyz ;
            // Loading is queued on the main thread, so the constructor returns before any data
            // arrives, and the bound properties update later through their change notifications.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    // FillLoginID must run first because the request built in
                    // FillAgreementsVehicleAsync reads LoginResponse.loginUserRoleId.
                    FillLoginID();
                    await FillAgreementsVehicleAsync();

                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    // Any exception that escapes the load, including one from FillLoginID, goes to
                    // Helper.GlobalErrorTrashing after the busy flag is cleared.
                    Helper.GlobalErrorTrashing(ex);
                }
            });
        }

        /// <summary>
        /// The load and the search replace this list with a new one instead of changing it in
        /// place, so the setter's change notification is what refreshes the view.
        /// </summary>
        public List<AgreementVehicleModel> AgreementVehicleList
        {
            get { return _agreementVehicleList; }
            set { _agreementVehicleList = value; OnPropertyChanged("AgreementVehicleList"); }
        }

        /// <summary>
        /// Unfiltered rows from the last load; SearchAgreementList always filters from this list,
        /// never from AgreementVehicleList.
        /// </summary>
        public List<AgreementVehicleModel> TempAgreementVehicleList { get; set; }

        /// <summary>
        /// Static, so one deserialized login is shared by every instance; it stays null while no
        /// stored user data exists.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        public CompanyAgreementModel CompanyAgreement
        {
            get { return _companyUserAgreement; }
            set { _companyUserAgreement = value; OnPropertyChanged("CompanyAgreement"); }
        }
        public string PageTitle
        {
            get { return _pageTitle; }
            set { _pageTitle = value; OnPropertyChanged("PageTitle"); }
        }
        public string AgreementCountVehicles
        {
            get { return _agreementCountVehicles; }
            set { _agreementCountVehicles = value; OnPropertyChanged("AgreementCountVehicles"); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged("IsLoading"); }
        }
        /// <summary>
        /// Reads the JSON stored under "UserData", deserializes it into LoginResponse and copies
        /// the user id and role id into static fields on SelriTorService; with no stored data
        /// nothing changes.
        /// </summary>
        public  void FillLoginID()
        {
            
            var UserDataobj = Helper.GetUserData("UserData");
            if (!string.IsNullOrEmpty(UserDataobj))
            {
                LoginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(UserDataobj);
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;
            }
        }

        /// <summary>
        /// Proceeds only when the network is available and Helper.LoginUserId is non-empty. An
        /// empty login id returns silently with no popup, while being offline shows the no-internet
        /// error popup.
        /// </summary>
        public async Task FillAgreementsVehicleAsync()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    if (!string.IsNullOrEmpty(Helper.LoginUserId))
                    {
                        var request = new AgreementRequest
                        {
                            LoginUserRoleId = LoginResponse.loginUserRoleId,
                            AgreementDetailId = CompanyAgreement.AgreementDetailId
                        };
                        IsBusy = true;
                        List<AgreementVehicleModel> userDetailList = new List<AgreementVehicleModel>();
                        var vehicleAgreements = await SelriTorService.DoPostAsync<AgreementRequest, List<VehicleAgreementResponse>>("api/HomeAPI/GetVehiclesByAgreementDetailId", request);
                        IsBusy = false;
                        // A null response leaves the previous lists, count text and IsLoading
                        // untouched.
                        if (vehicleAgreements != null)
                        {
                            foreach (var item in vehicleAgreements)
                            {
                                AgreementVehicleModel agreementVehicleModel = new AgreementVehicleModel();
                                agreementVehicleModel.Email = item.Email;
                                agreementVehicleModel.Id = item.Id;
                                agreementVehicleModel.VehicleId = item.VehicleId;
                                agreementVehicleModel.MakeofVehicle = item.MakeofVehicle;
                                agreementVehicleModel.UserId = item.UserId;
                                agreementVehicleModel.CreatedDate = item.CreatedDate;
                                agreementVehicleModel.IsActive = item.IsActive;
                                agreementVehicleModel.Zone = item.Zone;
                                agreementVehicleModel.ZoneId = item.ZoneId;
                                agreementVehicleModel.CreatedBy = item.CreatedBy;
                                agreementVehicleModel.CreatedDate = item.CreatedDate;
                                agreementVehicleModel.UserId = item.UserId;
                                agreementVehicleModel.AgreementDetailId = item.AgreementDetailId;
                                agreementVehicleModel.ParentAgreementDetailId = item.ParentAgreementDetailId;
                                agreementVehicleModel.PlateNumber = item.PlateNumber;
                                // Name joins first and last name with one space, so a missing part
                                // leaves a stray space; HasName therefore tests the two parts
                                // instead of Name.
                                agreementVehicleModel.Name = item.FirstName + " " + item.LastName;
                                agreementVehicleModel.FirstName = item.FirstName;
                                agreementVehicleModel.LastName = item.LastName;
                                agreementVehicleModel.Comment = item.Comment;
                                agreementVehicleModel.ShowComment = !string.IsNullOrEmpty(item.Comment);
                                agreementVehicleModel.AgreementId = item.AgreementId;
                                agreementVehicleModel.AgreementMappingId = item.AgreementMappingId;
                                agreementVehicleModel.AgreementName = Helper.GetAgreementName(item.AgreementId);
                                agreementVehicleModel.ActiveFrom = item.FromDate;
                                // Dates are formatted as month.day.four-digit-year; a null date
                                // gives a null string and sets HasFromDate or HasToDate to false.
                                agreementVehicleModel.ActiveFromString = item.FromDate?.ToString("MM.dd.yyyy");
                                agreementVehicleModel.ActiveTo = item.ToDate;
                                agreementVehicleModel.ActiveToString = item.ToDate?.ToString("MM.dd.yyyy");
                                agreementVehicleModel.HasFromDate = item.FromDate != null;
                                agreementVehicleModel.HasToDate = item.ToDate != null;
                                agreementVehicleModel.HasName = !string.IsNullOrEmpty(agreementVehicleModel.FirstName) || !string.IsNullOrEmpty(agreementVehicleModel.LastName);
                                agreementVehicleModel.CarLimit = item.CarsLimit;
                                // A null or zero limit is shown as "∞", so null gives "∞" and 5
                                // gives "5".
                                agreementVehicleModel.CarLimitText = item.CarsLimit == null || item.CarsLimit == 0 ? "∞" : item.CarsLimit.ToString();
                                agreementVehicleModel.ParentCarsLimit = item.ParentCarsLimit ?? 0;
                                agreementVehicleModel.IsPaid = item.IsPaid;
                                agreementVehicleModel.AciveParking = 0;
                                agreementVehicleModel.ShowAgreementStats = false;
                                agreementVehicleModel.Priority = item.Priority ?? 0;
                                // A missing priority becomes 0, and any value below 1 is raised to
                                // 1, so null, 0 and -2 all become 1 while 3 stays 3.
                                agreementVehicleModel.Priority = agreementVehicleModel.Priority < 1 ? 1 : agreementVehicleModel.Priority;
                                agreementVehicleModel.PriorityUpdateSuccess = false;
                                // The priority bar shows only for the six listed agreement types,
                                // and only when the enclosing company agreement has a CarLimit
                                // above 0.
                                agreementVehicleModel.ShowPriorityBar = (item.AgreementId == (int)Message.Agreement.PREPAID || item.AgreementId == (int)Message.Agreement.PAYPERUSE || item.AgreementId == (int)Message.Agreement.FORWARDPAYMENT || item.AgreementId == (int)Message.Agreement.REALTIMEPAYMENT || item.AgreementId == (int)Message.Agreement.EVENTEXEMPTION || item.AgreementId == (int)Message.Agreement.EVENTTICKETLINK) && CompanyAgreement.CarLimit > 0;
                                // Each row gets its own command bound to EditVehicleAgreement,
                                // which receives that row as its argument.
                                agreementVehicleModel.EditVehicle = new MvvmHelpers.Commands.AsyncCommand<AgreementVehicleModel>(EditVehicleAgreement);

                                userDetailList.Add(agreementVehicleModel);
                            }
                            IsLoading = false;
                            // Both properties hold the same list instance here, and no code here
                            // adds or removes items afterwards.
                            AgreementVehicleList = userDetailList;
                            TempAgreementVehicleList = userDetailList;
                            AgreementCountVehicles = string.Format(SelriTorResource.AgreementCountVehicles, AgreementVehicleList.Count);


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
        /// <summary>
        /// Opens the edit page for one vehicle as a modal on the Detail navigation stack of the
        /// master-detail page; a tap while IsBusy is true is dropped.
        /// </summary>
        private async Task EditVehicleAgreement(AgreementVehicleModel arg)
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;

                await App.MasterDetailPage.Detail.Navigation.PushModalAsync(new EditAgreementByCompanyUser(CompanyAgreement, arg));
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        Command _gotoUserListPage;
        /// <summary>
        /// Built on first access and reused. It replaces the Detail page with a new NavigationPage
        /// rooted at the user list, so the previous Detail stack is discarded rather than pushed
        /// onto.
        /// </summary>
        public Command GotoUserListPage
        {
            get
            {
                return _gotoUserListPage ??
                         (_gotoUserListPage = new Command(async () =>
                         {
                             try
                             {
                                 IsBusy = true;
                                 App.MasterDetailPage.Detail = new NavigationPage(new AgreementUserList(CompanyAgreement));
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
        /// Flips the PriorityUpdateSuccess flag of the first row with the given mapping id; an
        /// unknown id does nothing.
        /// </summary>
        void ToggleCheck(int AgreementMappingId)
        {
            var data = AgreementVehicleList.FirstOrDefault(x => x.AgreementMappingId == AgreementMappingId);
            if (data != null)
                data.PriorityUpdateSuccess = !data.PriorityUpdateSuccess;
        }
        /// <summary>
        /// Sends the current Priority of the row with this mapping id to the server. First() throws
        /// when no row matches, and that exception goes to Helper.GlobalErrorTrashing.
        /// </summary>
        public async Task UpdateVehiclePriority(int AgreementMappingId)
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                //update priority in server
                if (Helper.IsNetworkAvailablity())
                {
                    // When the role id is empty, nothing is sent and no message is shown.
                    if (!string.IsNullOrEmpty(LoginResponse.loginUserRoleId))
                    {
                        var changePriorityResult = await SelriTorService.ChangeVehiclePriority(new AgreementRequest
                        {
                            LoginUserRoleId = LoginResponse.loginUserRoleId,
                            AgreementMappingId = AgreementMappingId,
                            Priority = AgreementVehicleList.Where(x => x.AgreementMappingId == AgreementMappingId).Select(x => x.Priority).First()
                        });
                        // A result above 0 counts as success; 0 or below shows the generic error
                        // popup.
                        if (changePriorityResult > 0)
                        {
                            // The flag goes on, then off again two seconds later on the captured
                            // synchronization context, which gives the view a brief confirmation.
                            // This relies on the flag starting false, as it is set when the list
                            // is built. The await comes before IsBusy is cleared, so further
                            // priority updates and edits are ignored during those two seconds.
                            ToggleCheck(AgreementMappingId);
                            await Task.Delay(TimeSpan.FromSeconds(2)).ContinueWith((_) =>
                            {
                                ToggleCheck(AgreementMappingId);
                            },TaskScheduler.FromCurrentSynchronizationContext());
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
        /// Keeps the rows whose plate number contains the text, ignoring case; for example "ab1"
        /// matches "XAB123" but not "XA-B1". The result is always a new list, so the change
        /// notification fires and TempAgreementVehicleList keeps every row.
        /// </summary>
        public void SearchAgreementList(string SearchText)
        {
            // Empty text restores a copy of the full list and its count.
            if (string.IsNullOrEmpty(SearchText))
            {
                this.AgreementVehicleList = new List<AgreementVehicleModel>(TempAgreementVehicleList);
                AgreementCountVehicles = string.Format(SelriTorResource.AgreementCountVehicles, AgreementVehicleList.Count);
                return;
            }
            var items = TempAgreementVehicleList.Where(x => x.PlateNumber.ToLower().Contains(SearchText.ToLower())).ToList();
            AgreementVehicleList = new List<AgreementVehicleModel>(items);
            AgreementCountVehicles = string.Format(SelriTorResource.AgreementCountVehicles, AgreementVehicleList.Count);
        }
        private Command closeErrorPopupCmd;

        /// <summary>
        /// Created once on first access; it only hides the error popup.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get
            {
                return closeErrorPopupCmd ??
                           (closeErrorPopupCmd = new Command(() =>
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
            }
        }

        private Command addToAgreement;

        /// <summary>
        /// Created once on first access; it pushes the add-to-agreement page as a modal on the
        /// application main page's navigation, whereas the edit page uses the Detail stack.
        /// </summary>
        public Command AddToAgreement
        {
            get
            {
                return addToAgreement ??
                           (addToAgreement = new Command(async () =>
                           {
                               try
                               {
                                   IsBusy = true;
                                   await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new AddToAgreementCompanyUser(CompanyAgreement, true));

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

    }
}
