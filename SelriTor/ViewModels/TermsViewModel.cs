/*
 * Backs the terms popup. CommandURL1 and CommandURL2 open the two policy pages in the system
 * browser. CommandAccept requires the terms and privacy boxes, then sends all three choices with
 * the ids from the stored login. After a reply it closes the overlay, opens the master menu and
 * records the acceptance in the stored IndexData.
 */
using System;
using Newtonsoft.Json;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// The members the terms popup (TermsandAgreementPopView) binds: the parking history's, shared
    /// with the pages of GuestParkingViewModel such as the Dashboard.
    /// </summary>
    public class TermsViewModel : BaseViewModel
    {
        /// <summary>
        /// Busy flag used only around the accept request.
        /// </summary>
        private bool _isBusy2;
        private bool isVisableTermsCondition;
        private bool chktermsCondition;
        private bool chkPrivacyState;
        /// <summary>
        /// The third choice is optional. It is sent as given and is not checked before acceptance.
        /// </summary>
        private bool chkAlloyMypermission;

        public bool IsVisableTermsCondition
        {
            get { return isVisableTermsCondition; }
            set
            {
                isVisableTermsCondition = value;
                OnPropertyChanged(nameof(IsVisableTermsCondition));
            }
        }

        public bool ChktermsCondition
        {
            get { return chktermsCondition; }
            set
            {
                chktermsCondition = value;
                OnPropertyChanged(nameof(ChktermsCondition));
            }
        }

        public bool ChkPrivacyState
        {
            get { return chkPrivacyState; }
            set
            {
                chkPrivacyState = value;
                OnPropertyChanged(nameof(ChkPrivacyState));
            }
        }
        public bool ChkAlloyMypermission
        {
            get { return chkAlloyMypermission; }
            set
            {
                chkAlloyMypermission = value;
                OnPropertyChanged(nameof(ChkAlloyMypermission));
            }
        }

        private Command commandURL1;
        private Command commandURL2;
        public Command CommandURL1
        {
            get
            {
                // SystemPreferred opens the page in the app's own browser view where the platform
                // offers one, and the title is shown. A failure to open is logged, not rethrown.
                return commandURL1 ?? (commandURL1 = new Command(async () => {
                    try
                    {
                        var uri = "https://www.company.example/terms-of-service";
                        await Browser.OpenAsync(uri, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = System.Drawing.Color.AliceBlue,
                            PreferredControlColor = System.Drawing.Color.Violet
                        });
                    }
                    catch (Exception e)
                    {
                        Helper.GlobalErrorTrashing(e);
                    }
                }));
            }
        }
        public Command CommandURL2
        {
            get
            {
                // Same launch options as CommandURL1, for the second policy page.
                return commandURL2 ?? (commandURL2 = new Command(async () => {
                    try
                    {
                        var uri = "https://www.company.example/personvernerklaering";
                        await Browser.OpenAsync(uri, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show,
                            PreferredToolbarColor = System.Drawing.Color.AliceBlue,
                            PreferredControlColor = System.Drawing.Color.Violet
                        });
                    }
                    catch (Exception e)
                    {
                        Helper.GlobalErrorTrashing(e);
                    }
                }));
            }
        }

        private Command commandAccept;
        public Command CommandAccept
        {
            get
            {
                // Built on the first get and reused on later ones.
                if (commandAccept == null)
                {
                    commandAccept = new Command(async (req) =>
                    {
                        try
                        {
                            // When offline nothing is checked or sent; only the no-internet popup
                            // shows.
                            if (Helper.IsNetworkAvailablity())
                            {
                                //validation 
                                if(!ChktermsCondition)
                                {
                                    // Terms are checked before privacy, so with both boxes
                                    // unticked only the terms message shows.
                                    IsErrorPopupView = true;
                                    AlertMessage = SelriTorResource.AccpetTermConditionValidationMsg;
                                    return;
                                }
                                if(!ChkPrivacyState)
                                {
                                    IsErrorPopupView = true;
                                    AlertMessage = SelriTorResource.AcceptPrivacyValidationMsg;
                                    return;
                                }
                                
                                // User ids come from the stored login JSON, so this requires a
                                // completed login; missing data throws and is reported by the
                                // catch.
                                LoginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<SelriTor.APIServices.APIModels.LoginResponse>(Helper.GetUserData("UserData"));
                                TermsConditionRequest termsCondition = new TermsConditionRequest();
                                termsCondition.TermsAndConditions = ChktermsCondition;
                                termsCondition.PrivacyStatement = ChkPrivacyState;
                                termsCondition.AllowMyPersonalInformation = chkAlloyMypermission;
                                // The user id comes from data.id and the role id from the top
                                // level of the stored login.
                                termsCondition.RoleId = new UserAndRoleId { LoginUserId = LoginResponse.data.id, LoginUserRoleId = LoginResponse.loginUserRoleId };
                                IsBusy2 = true;
                                var confirm = await SelriTorService.AcceptTermsConditions(termsCondition);
                                // Cleared as soon as the request returns and again in finally, so
                                // it ends false on every path.
                                IsBusy2 = false;
                                // A null reply keeps the terms overlay open so the user can try
                                // again.
                                if (confirm != null)
                                {
                                    IsVisableTermsCondition = false;
                                    // Opens the master menu once the terms are accepted.
                                    App.MasterDetailPage.IsPresented = true;
                                    // Runs only after a non-null reply, so the stored flag changes
                                    // only when the backend answered.
                                    StoreTermsAccepted();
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
                            // Errors are logged without a popup, and the overlay stays open with
                            // the choices unchanged.
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                        finally
                        {
                            IsBusy2 = false;
                        }
                    });
                    return commandAccept;

                }
                return commandAccept;
            }
        }

        /// <summary>
        /// Static, so the last login read here is shared by all instances.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }

        /// <summary>Once the terms are accepted, the stored IndexData, which the Dashboard reads, no longer asks for them.</summary>
        public static void StoreTermsAccepted()
        {
            // For example, a stored flag of true becomes false, and every other IndexData value is
            // kept.
            ChangeIndexData(indexData => indexData.IsAcceptTermsConditionsPrivacyPolicy = false);
        }

        /// <summary>Changes the IndexData stored at the start of the main page, as the backend has confirmed.</summary>
        protected static void ChangeIndexData(Action<IndexReponseModal> change)
        {
            // Read, change, write back: the whole object is serialized again, so values the change
            // does not touch keep what was stored.
            IndexReponseModal indexData = JsonConvert.DeserializeObject<IndexReponseModal>(Helper.GetUserData("IndexData"));
            change(indexData);
            Helper.AddPreferencesData("IndexData", JsonConvert.SerializeObject(indexData));
        }

        public bool IsBusy2
        {
            get => _isBusy2;
            set
            {
                _isBusy2 = value;
                // A literal name, which must match the property's name for bindings to update.
                OnPropertyChanged("IsBusy2");
            }
        }
    }
}
