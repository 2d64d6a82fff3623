/*
 * Sets up the app, picks its first page from saved preferences and the stored session, and handles
 * push messages, notification taps and lifecycle changes. The constructor reads the language and
 * the login JSON from preferences. It then opens the language picker, the login page, or the
 * flyout main page, and refreshes the token when it is close to expiry. The static push handler
 * reads isAsleep, which OnSleep and OnResume keep up to date, and then calls ShowAlert or
 * SendLocalNotification. Both of those get their text through GetTextFromData. OnResume reloads
 * the session, resumes the payment check after a Vipps round trip, and rebuilds the charging page.
 */
using Newtonsoft.Json;
using Plugin.LocalNotification;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelriTor.Resources;
using SelriTor.APIServices;
using SelriTor.Utility;
using SelriTor.APIServices.APIModels;
using Xamarin.Forms.Xaml;
using SelriTor.Views;
using System.Linq;
using System.Globalization;
using SelriTor.Views.Charging;

namespace SelriTor
{
    public partial class App : Application
    {
        /// <summary>
        /// The session shared by the whole app. The constructor fills it from stored JSON, and
        /// OnResume fills it again whenever a session is stored.
        /// </summary>
        public static LoginResponse LoginResponse { get; set; }
        /// <summary>
        /// The constructor assigns this again with the same LocalNotificationCenter.Current.
        /// </summary>
        public static INotificationService LocalNotification = LocalNotificationCenter.Current;
        /// <summary>
        /// OnResume reads this and clears it after it has run a payment status check on a visible
        /// CardSelectionPage, so each Vipps return triggers one check.
        /// </summary>
        public static bool IsAppLaunchedFromVipps { get; set; }
        public static bool StopCheckingCharging { get; set; }
        // Told by OnSleep and OnResume: a push message that arrives meanwhile becomes a local notification.
        bool isAsleep;

        static App()
        {
            // A received push message: an alert while the app is in front, else a local notification.
            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                var data = p.Data.ToDictionary(x => x.Key, x => Convert.ToString(x.Value));
                // The handler is static, so it reaches the instance flag by casting
                // Application.Current to App.
                if (((App)Current).isAsleep)
                {
                    SendLocalNotification(data);
                }
                else
                {
                    ShowAlert(data);
                }
            };
        }



        public App()
        {
            InitializeComponent();
            LocalNotification = LocalNotificationCenter.Current;

            // Tapping a shown local notification repeats its title and description as an alert.
            // This runs on the main thread because DisplayAlert is UI work.
            LocalNotification.NotificationActionTapped += (e) =>
            {
                
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Current.MainPage.DisplayAlert(e.Request.Title, e.Request.Description, "OK");
                });

            };

            // "UserData" holds the serialized LoginResponse. An empty or whitespace value means
            // there is no saved session.
            string userSession = Helper.GetUserData("UserData");
            if (string.IsNullOrWhiteSpace(userSession))
            {
                string strLang = Helper.GetUserData("LangSelection");
                // With no session and no saved language, the first page is the language picker,
                // and login comes after it.
                if (string.IsNullOrEmpty(strLang))
                {
                    MainPage = new Language();
                }
                else
                {
                    var culture = CultureInfo.GetCultureInfo(strLang);
                    LocalizationResourceManager.Instance.SetCulture(culture);

                    MainPage = new NavigationPage(new SelriTor.Views.LoginPage());
                }
            }
            else
            {
                string strLang = Helper.GetUserData("LangSelection");
                // The short codes "en" and "no" are turned into full culture names and written
                // back, so later launches read "en-US" or "nb-NO" directly.
                if (strLang == "en")
                {
                    strLang = "en-US";
                    Helper.AddPreferencesData("LangSelection", "en-US");
                }
                else if (strLang == "no")
                {
                    strLang = "nb-NO";
                    Helper.AddPreferencesData("LangSelection", "nb-NO");
                }
                if (!string.IsNullOrEmpty(strLang))
                {
                    // GetCultureInfo throws for a name it does not know. In that case the app
                    // falls back to en-US instead of failing at startup.
                    try
                    {
                       
                        var culture = CultureInfo.GetCultureInfo(strLang);
                        LocalizationResourceManager.Instance.SetCulture(culture);
                    }
                    catch (Exception ex)
                    {
                        var culture = CultureInfo.GetCultureInfo("en-US");
                        LocalizationResourceManager.Instance.SetCulture(culture);

                    }
                }
                else
                {
                    var culture = CultureInfo.GetCultureInfo("en-US");
                    LocalizationResourceManager.Instance.SetCulture(culture);

                }
                LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userSession);
                // An expiration time of zero counts as no usable session, and the user is sent to
                // the login page.
                if (LoginResponse.accessTokenExpirationTime != 0)
                {
                    Helper.LoginUserId = LoginResponse.data.id;
                    Helper.LoginUserRoleId = LoginResponse.loginUserRoleId;

                    // The token is refreshed when APICallTime is less than 10 minutes ahead of
                    // now. At 5 minutes ahead, 5 < 10 and it refreshes. A time already passed
                    // gives a negative value and also refreshes. At 30 minutes ahead it does not.
                    // Both branches open the same flyout page, whose last argument is true only
                    // when roleId equals the fixed id.
                    if(LoginResponse.data.APICallTime.Subtract(DateTime.UtcNow).TotalMinutes < 10)
                    {
                        SelriTorService.DoRefreshToken(LoginResponse.accessToken, LoginResponse.refreshToken);
                        Current.MainPage = new SelriTorMasterDetailPage("", false, 0, LoginResponse.data.roleId == "56578348-2c97-44b3-bb1b-831e7962b881");

                    }
                    else
                    {
                        Current.MainPage = new SelriTorMasterDetailPage("", false, 0, LoginResponse.data.roleId == "56578348-2c97-44b3-bb1b-831e7962b881");

                    }


                }
                else
                {
                    MainPage = new NavigationPage(new SelriTor.Views.LoginPage());
                }
            }


        }

       

        protected override void OnStart()
        {


        }

        protected override void OnSleep()
        {
            base.OnSleep();
            isAsleep = true;

            StopCheckingCharging = true; //Will stop checking charging status when app is in background.
        }

        protected override void OnResume()
        {
            base.OnResume();
            isAsleep = false;
            string userSession = Helper.GetUserData("UserData");
            // This stays null while no flyout page is set. The cast expects the flyout's Detail to
            // be a NavigationPage.
            NavigationPage navigationPage = null;
            if (MasterDetailPage != null)
            {
                navigationPage = (NavigationPage)MasterDetailPage.Detail;
            }
            if (!string.IsNullOrWhiteSpace(userSession))
            {
               LoginResponse = JsonConvert.DeserializeObject<LoginResponse>(userSession);

            }
            // A modal CardSelectionPage is checked first. The detail stack is looked at only when
            // no such page is modal.
            if (Current.MainPage.Navigation.ModalStack.Any(x => x.GetType() == typeof(CardSelectionPage)))
            {
                CardSelectionPage viewObj = (CardSelectionPage)Current.MainPage.Navigation.ModalStack.Where(x => x.GetType() == typeof(CardSelectionPage)).FirstOrDefault();
                if (IsAppLaunchedFromVipps)
                {
                    viewObj.viewModel.CheckPaymentStatus();
                    IsAppLaunchedFromVipps = false;

                }

            }
            else
            {
                if (navigationPage != null && navigationPage.CurrentPage is CardSelectionPage)
                {
                    CardSelectionPage cardSelectionPage = (CardSelectionPage)navigationPage.CurrentPage;

                    if (IsAppLaunchedFromVipps)
                    {
                        cardSelectionPage.viewModel.CheckPaymentStatus();
                        IsAppLaunchedFromVipps = false;
                        // Closes the flyout menu so the payment page is in view while its status
                        // is checked.
                        MasterDetailPage.IsPresented = false;
                    }
                }

            }

            // A new ChargingStatus instance replaces the current one, so the charging page starts
            // fresh after a resume.
            if (navigationPage != null && navigationPage.CurrentPage is ChargingStatus)
            {

                MasterDetailPage.Detail = new NavigationPage(new ChargingStatus());


            }
        }
        /// <summary>
        /// First throws InvalidOperationException when "title_loc_args" or "body_loc_args" is
        /// missing. Both callers catch it and only write debug output, so such a message shows
        /// nothing.
        /// </summary>
        public static NotificationArgs GetTextFromData(IDictionary<string, string> data)
        {

            var title = data.Where(x => x.Key == "title_loc_args").Select(x => x.Value).First();
            var message = data.Where(x => x.Key == "body_loc_args").Select(x => x.Value).First();
            return new NotificationArgs
            {
                Title = title,
                Message = message
            };


        }
        /// <summary>
        /// Vibrates and shows the message as an alert on the main thread while the app is in front.
        /// </summary>
        public static  void ShowAlert(IDictionary<string, string> data)
        {
            try
            {
                var notification = GetTextFromData(data);

                
                Device.BeginInvokeOnMainThread(async () =>
                {
                    Vibration.Vibrate();
                    await Current.MainPage.DisplayAlert(notification.Title, notification.Message, "OK");
                });

            }
            catch (InvalidOperationException ex)
            {
                Debug.Write(ex.Message);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                Console.WriteLine(ex.Message + ex.StackTrace);
                Debug.Write(ex.InnerException);
            }


        }
        /// <summary>
        /// Builds a system notification from the same title and message, with badge 1 and the app
        /// icon. Each id is drawn at random from 0 to 1999.
        /// </summary>
        public static void SendLocalNotification(IDictionary<string, string> data)
        {
            try
            {

            var notification = GetTextFromData(data);
            var requestAndroid = new NotificationRequest
            {
                BadgeNumber = 1,
                Title = notification.Title,
                Description = notification.Message,
                NotificationId = new Random().Next(2000),
                Android = { IconSmallName = {ResourceName= "icon.png" } },
                Image = { ResourceName = "icon.png" },

            };

            LocalNotification.Show(requestAndroid);
            }
            catch (InvalidOperationException ex)
            {
                Debug.Write(ex.Message);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                Debug.Write(ex.InnerException);
            }


        }
        /// <summary>
        /// The flyout page that OnResume uses to find the current detail page. While it is null,
        /// OnResume checks only the modal stack.
        /// </summary>
        public static FlyoutPage MasterDetailPage { get; set; }
    }
}
