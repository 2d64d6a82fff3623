/*
 * Drives the instruction category screen and its terms-and-privacy panel. The constructor starts
 * UpdateDashboardAsync on a background task and then calls ShowMenuItems without waiting for it,
 * so the two run side by side. UpdateDashboardAsync loads the stored user, copies its ids into
 * SelriTorService's static fields, calls Index, caches the reply under "IndexData" and decides
 * whether the terms panel shows. ShowMenuItems reveals the guest and agreement buttons from two
 * service calls and builds their labels. The panel's two link commands open pages in the browser,
 * and CommandAccept validates the checkboxes, posts the acceptance and hides the panel.
 */
using System;
using System.Threading.Tasks;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Drawing;

namespace SelriTor.ViewModels
{
    public class InstructionCategoryViewModel : BaseViewModel
    {
        #region Private Variables
        Command instrcutionCommand;
        /// <summary>
        /// Both start false and are only ever set to true by ShowMenuItems, never back to false.
        /// </summary>
        bool guestVisible, agreementVisible;
        string guestText, cameraText, agreementText;
        Command _closeErrorPopupCmd;
        /// <summary>
        /// Backs the terms panel: UpdateDashboardAsync sets it from the Index reply and
        /// CommandAccept clears it after a non-null response.
        /// </summary>
        bool isVisableTermsCondition;
        bool chktermsCondition;
        bool chkPrivacyState;
        /// <summary>
        /// Unlike the other two checkboxes this one is never validated; CommandAccept sends it as
        /// it stands.
        /// </summary>
        bool chkAlloyMypermission;
        Command commandURL1;
        Command commandURL2;
        Command commandAccept;
       
        #endregion

        #region Public Properties
        public bool GuestVisible { get { return guestVisible; } set { guestVisible = value; OnPropertyChanged("GuestVisible"); } }
        public bool AgreementVisible { get { return agreementVisible; } set { agreementVisible = value; OnPropertyChanged("AgreementVisible"); } }

        public string GuestText { get { return guestText; } set { guestText = value; OnPropertyChanged("GuestText"); } }
        public string CameraText { get { return cameraText; } set { cameraText = value; OnPropertyChanged("CameraText"); } }
        public string AgreementText { get { return agreementText; } set { agreementText = value; OnPropertyChanged("AgreementText"); } }
        #endregion

        #region Command Getter
        public Command InstrcutionCommand
        {
            get
            {
                // Created once and cached. The command parameter becomes the option, e.g. "2"
                // gives 2, and the Instruction page opens at page 0; a non-numeric parameter
                // throws inside the try and is reported.
                return instrcutionCommand ?? (instrcutionCommand = new Command(async (args) =>
                {
                    try
                    {
                        int option = Convert.ToInt32(args);

                        IsBusy = true;
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new Instruction(option,0));
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        // Cleared here too so a failed push does not leave the busy indicator on.
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }
        #endregion

        public InstructionCategoryViewModel()
        {
            // Not awaited, so the constructor returns at once and the bound properties change
            // whenever the Index call completes.
            Task.Run(async () =>
            {
                                
                await UpdateDashboardAsync();
                   

            });

            // An async void call that runs synchronously up to its first await; it does not wait
            // for UpdateDashboardAsync.
            ShowMenuItems();
        }       
        
        public bool IsVisableTermsCondition
        {
            get { return isVisableTermsCondition; }
            set { isVisableTermsCondition = value; OnPropertyChanged("IsVisableTermsCondition"); }
        }
        public bool ChktermsCondition
        {
            get { return chktermsCondition; }
            set { chktermsCondition = value; OnPropertyChanged("ChktermsCondition"); }
        }
        public bool ChkPrivacyState
        {
            get { return chkPrivacyState; }
            set { chkPrivacyState = value; OnPropertyChanged("ChkPrivacyState"); }
        }

        public bool ChkAlloyMypermission
        {
            get { return chkAlloyMypermission; }
            set { chkAlloyMypermission = value; OnPropertyChanged("ChkAlloyMypermission"); }
        }

        #region Command
        /// <summary>
        /// Getting Terms Condition Link 
        /// </summary>
        public Command CommandURL1
        {
            get
            {
                // Opens the terms page in the system-preferred browser with its title shown and
                // toolbar and control colours requested; any failure goes to
                // Helper.GlobalErrorTrashing.
                return commandURL1 ?? (commandURL1 = new Command(async () =>
                {
                    try
                    {
                        var uri = "https://www.parkingprovider.example/terms-of-service";
                        await Browser.OpenAsync(uri, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = Xamarin.Forms.Color.AliceBlue,
                            PreferredControlColor = Xamarin.Forms.Color.Violet
                        });
                    }
                    catch (Exception ex)
                    {
                        Helper.GlobalErrorTrashing(ex);
                    }
                   
                })
                );
            }
        }

        /// <summary>
        /// Getting Privacy Policy Link 
        /// </summary>
        public Command CommandURL2
        {
            get
            {
                // Same launch options as CommandURL1, but for the privacy statement page.
                return commandURL2 ?? (commandURL2 = new Command(async () =>
                {
                    try
                    {
                        var uri = "https://www.parkingprovider.example/personvernerklaering";
                        await Browser.OpenAsync(uri, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = Xamarin.Forms.Color.AliceBlue,
                            PreferredControlColor = Xamarin.Forms.Color.Violet
                        });
                    }
                    catch (Exception ex)
                    {
                        Helper.GlobalErrorTrashing(ex);
                    }
                })
                );
            }
        }

        /// <summary>
        /// Close Error Popup 
        /// </summary>
        public Command CloseErrorPopupCmd
            => _closeErrorPopupCmd ?? (_closeErrorPopupCmd = new Command(
                () =>
                {
                    // Dismisses the popup that CommandAccept raises for a missing checkbox or no
                    // network.
                    IsErrorPopupView = false;
                }));

        /// <summary>
        /// Accept the terms and condition
        /// </summary>
        public Command CommandAccept
        {
            get
            {
                return commandAccept ?? (commandAccept = new Command(async (req) =>
                {
                    try
                    {
                        // The network check comes first, so when offline only NoInternetAvailable
                        // is shown, whatever the checkboxes hold.
                        if (Helper.IsNetworkAvailablity())
                        {
                            // Terms are checked before privacy, so with both unticked only the
                            // terms message shows; either return happens before any request is
                            // sent.
                            if (ChktermsCondition == false)
                            {
                                IsErrorPopupView = true;
                                AlertMessage = SelriTorResource.AccpetTermConditionValidationMsg;
                                return;
                            }
                            if (ChkPrivacyState == false)
                            {
                                IsErrorPopupView = true;
                                AlertMessage = SelriTorResource.AcceptPrivacyValidationMsg;
                                return;
                            }

                            // Reloads the stored user into the static LoginResponse, overwriting
                            // what UpdateDashboardAsync put there.
                            string userObj = Helper.GetUserData("UserData");
                            LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userObj);

                            // Both required flags are true at this point, given the checks above;
                            // only the personal-information flag can be either value.
                            TermsConditionRequest tcr = new TermsConditionRequest()
                            {
                                TermsAndConditions = ChktermsCondition,
                                PrivacyStatement = ChkPrivacyState,
                                AllowMyPersonalInformation = chkAlloyMypermission
                            };
                            tcr.RoleId = new UserAndRoleId()
                            {
                                LoginUserId = LoginResponse.data.id,
                                LoginUserRoleId = LoginResponse.loginUserRoleId
                            };

                            // Stays set across the await; the finally block clears it on every
                            // exit path.
                            IsBusy = true;
                            SuccessResponse responseModal = await SelriTorService.AcceptTermsConditions(tcr);
                            IsBusy = false;

                            // Any non-null response hides the panel, and its contents are not
                            // inspected; a null response leaves the panel open with no message.
                            if (responseModal != null)
                            {
                                IsVisableTermsCondition = false;
                                TermsViewModel.StoreTermsAccepted();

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

                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }
        #endregion

        /// <summary>
        /// Static, so every instance and any other code share one value, replaced by each
        /// UpdateDashboardAsync run and each accept.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        /// <summary>
        /// Needs the "UserData" entry; every failure, including a missing user or a failed request,
        /// is caught and passed to Helper.GlobalErrorTrashing.
        /// </summary>
        public async Task UpdateDashboardAsync()
        { 
            try
            {
                string userObj = Helper.GetUserData("UserData");
                LoginResponse  = JsonConvert.DeserializeObject<LoginResponse>(userObj);
                // These static ids are what the Index request below carries.
                SelriTorService.loginUserId = LoginResponse.data.id;
                SelriTorService.loginUserRoleId = LoginResponse.loginUserRoleId;

                IndexReponseModal  ind = await SelriTorService.Index(new LoginRequestModal()
                {
                    LoginUserRoleId = SelriTorService.loginUserRoleId,
                    LoginUserId = SelriTorService.loginUserId
                });

                // Cached before the success check, so a failed reply is stored as well; a null
                // reply is serialized as "null".
                var indexData = JsonConvert.SerializeObject(ind);
                Helper.AddPreferencesData("IndexData", indexData);

                // A null or unsuccessful reply leaves IsVisableTermsCondition unchanged.
                if (ind != null && ind.Success)
                {
                    if (ind.IsAcceptTermsConditionsPrivacyPolicy)
                    {
                        IsVisableTermsCondition = true;
                    }
                    else
                    {
                        IsVisableTermsCondition = false;
                    }
                   
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Does nothing unless the network is up and Helper.LoginUserId is non-empty, in which case
        /// the button labels also stay unset.
        /// </summary>
        public async void ShowMenuItems()
        {
            try
            {
                if (Helper.IsNetworkAvailablity() && !string.IsNullOrEmpty(Helper.LoginUserId))
                {
                    var objLogin = new LoginRequestModal
                    {
                        LoginUserId = Helper.LoginUserId,
                        LoginUserRoleId = Helper.LoginUserRoleId,
                    };

                    var response = await SelriTorService.DoGetUserGuestParkingDetails(new GuestParkingDetailsRequest()
                    {
                        LoginUserId = Helper.LoginUserId,
                        LoginUserRoleId = Helper.LoginUserRoleId,
                    });

                    if (response != null)
                    {
                        // Only a non-empty list reveals the guest button; null or empty leaves it
                        // hidden.
                        if (response.Count > 0)
                        {
                            GuestVisible = true;                           
                        }
                    }

                    // Posts the same login ids to the agreement endpoint; a non-empty list reveals
                    // the agreement button.
                    var agreementResponse = await SelriTorService.DoPostAsync<LoginRequestModal, System.Collections.Generic.List<MyAgreementResponseModal>>("api/HomeAPI/GetAgreementdetails", objLogin);

                    if (agreementResponse != null)
                    {
                        if (agreementResponse.Count > 0)
                        {
                            AgreementVisible = true;                           
                        }
                    }

                    // Each label joins two resource strings with a line feed.
                    GuestText = SelriTorResource.InstructionCategoryFirst + "\n" + SelriTorResource.GuestParkingInstructionButtonText;
                    // The labels are assigned only after both calls return, so an exception in
                    // either leaves all three unset.
                    CameraText = SelriTorResource.InstructionCategorySecond + "\n"+ SelriTorResource.CameraInstructionButtonText;
                    AgreementText = SelriTorResource.InstructionCategoryThird + "\n"+SelriTorResource.AgreementInstructionButtonText;
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
    }
}
