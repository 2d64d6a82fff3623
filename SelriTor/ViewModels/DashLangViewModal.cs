/*
 * Lets the user choose the app language and then moves on to the main screen. FillLanguage turns
 * on one of three bound flags based on the stored "LangSelection" value. When the Navigation
 * command runs, it reads those flags and applies the matching culture. It saves the culture code,
 * sends the choice to the server when a user id is known, and then replaces the main page with
 * either the dashboard or the login page.
 */
using System;

using Xamarin.Forms;
using Newtonsoft.Json;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Essentials;
using SelriTor.Models;
using SelriTor.APIServices;
using System.Globalization;
using SelriTor.Resources;
using SelriTor.APIServices.APIModels;

namespace SelriTor.ViewModels
{
    public class DashLangViewModal : BaseViewModel
    {
        public DashLangViewModal()
        {
            FillLanguage();
        }

        public void FillLanguage()
        {
            // The value can be null or empty before any choice is stored. Every value other than
            // "en", "en-US" or "nn-NO" ends up in the Norwegian branch, null included.
            string SelectedLanguage = Helper.GetUserData("LangSelection");
            if (SelectedLanguage == "en" || SelectedLanguage == "en-US")
            {
                English = true;
            }
            else if (SelectedLanguage == "nn-NO")
            {
                NorwegianNynorsk = true;
            }
            else
            {
                Norwegian = true;
            }
        }

        private bool english;
        public bool English
        {
            get { return english; }
            set
            {
                english = value;
                OnPropertyChanged("English");
            }
        }        
        private bool norwegian;

        public bool Norwegian
        {
            get { return norwegian; }
            set 
            { 
                norwegian = value;
                OnPropertyChanged("Norwegian");
            }
        }

        private bool norwegianNynorsk;

        public bool NorwegianNynorsk
        {
            get { return norwegianNynorsk; }
            set
            {
                norwegianNynorsk = value;
                OnPropertyChanged("NorwegianNynorsk");
            }
        }
        private Command navigation;
        public Command Navigation
        {
            get
            {
                return navigation ?? (
                    navigation = new Command((args) =>
                    {
                        try
                        {

                            // The stored user JSON is deserialized before anyone checks whether it
                            // is empty. Its role id is only read later, in the branch where the
                            // string is non-empty.
                            var user = Helper.GetUserData("UserData");
                            var UserDeserializeData = JsonConvert.DeserializeObject<LoginResponse>(user);

                            // This block packs the current login ids so the language update below
                            // can name the user it applies to.
                            UserDashboardApiRequest LoginUser = new UserDashboardApiRequest()
                            {
                                LoginUserId = Helper.LoginUserId,
                                LoginUserRoleId = Helper.LoginUserRoleId
                            };

                            // If more than one flag is true, English wins, then Nynorsk, and
                            // "nb-NO" is the fallback. The flags are never reset to false here.
                            if (English)
                            {
                                CultureInfo CurrentLang = CultureInfo.GetCultureInfo("en-US");
                                LocalizationResourceManager.Instance.SetCulture(CurrentLang);
                                Helper.AddPreferencesData("LangSelection", "en-US");
                            }
                            else if (NorwegianNynorsk)
                            {
                                CultureInfo CurrentLang = CultureInfo.GetCultureInfo("nn-NO");
                                LocalizationResourceManager.Instance.SetCulture(CurrentLang);
                                Helper.AddPreferencesData("LangSelection", "nn-NO");
                            }
                            else
                            {
                                CultureInfo CurrentLang = CultureInfo.GetCultureInfo("nb-NO");
                                LocalizationResourceManager.Instance.SetCulture(CurrentLang);
                                Helper.AddPreferencesData("LangSelection", "nb-NO");
                            }

                            // This reads back the preference that was just written, so the check
                            // normally passes. In practice the post depends on Helper.LoginUserId
                            // being set.
                            if (!string.IsNullOrEmpty(Helper.GetUserData("LangSelection"))
                                && !string.IsNullOrEmpty(Helper.LoginUserId))
                            {
                                // The returned task is not awaited, so the page switch below does
                                // not wait for the server reply, and its result is not inspected.
                                SelriTorService.DoPostAsync<
                                                                        NotificationUpdateRequest, ApiResponse>("api/HomeAPI/UpdateSelectedLanguage",
                                                        new NotificationUpdateRequest() 
                                                        { 
                                                            User = LoginUser,
                                                            Settings = new NotificationSettingsModel()
                                                            {
                                                              SelectedLanguage = Helper.GetUserData("LangSelection"),  
                                                            },
                                                        });
                            }

                            if (!string.IsNullOrEmpty(user))
                            {
                                // The last argument is true only when the logged-in user's role id
                                // matches this fixed id string exactly.
                                Application.Current.MainPage = new SelriTorMasterDetailPage(
                                    "",
                                    false,
                                    0,
                                    UserDeserializeData.data.roleId == "56578348-2c97-44b3-bb1b-831e7962b881"
                                );
                            }
                            else
                            {
                                // When no user data is stored, the app starts over at the login
                                // page inside a NavigationPage.
                                Application.Current.MainPage = new NavigationPage(new LoginPage());
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception in the steps above, including deserialization or page
                            // construction, goes to this helper. In that case the main page is
                            // left unchanged.
                            Helper.GlobalErrorTrashing(e);
                        }
                    })
                );
            }
        }
    }
}
