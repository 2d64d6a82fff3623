/*
 * The tests check what Start opens based on stored preferences. With no language chosen it shows
 * the picker, once a language is chosen it shows login, and with a stored session it shows the
 * main page. SignedIn logs in through the service, then clears the bearer token so the app has to
 * take it from the stored "UserData" JSON; Stored reads that JSON back. The refresh test uses the
 * store's token maps to show the old refresh token was spent and the new pair is in use.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FirstStartAsksForTheLanguage_ThenLoginOpensWithIt()
        {
            Start();
            Shown<Language>();

            Helper.AddPreferencesData("LangSelection", "nb-NO");
            Start();
            var login = Shown<LoginPage>();
            // Upper-casing the text keeps the match independent of how the button cases its label.
            Assert.Contains("LOGG INN", Headless.Host.Describe(login).ToUpperInvariant());
        }

        [Fact]
        public void StoredSessionDueForRefresh_OpensTheMainPage_WithRenewedTokensStoredAndUsed()
        {
            Helper.AddPreferencesData("LangSelection", "en-US");
            var login = SignedIn("ola.nordmann@example.com", "Parking123!");
            // The token runs out in 5 minutes: under the 10 that the start allows.
            login.data.APICallTime = DateTime.UtcNow.AddMinutes(5);
            Helper.AddPreferencesData("UserData", JsonConvert.SerializeObject(login));

            Start();
            Assert.IsType<SelriTorMasterDetailPage>(Application.Current.MainPage);
            Shown<ParkingSessionHistory>();
            // The main page opens before the refreshed session is stored, so the stored access
            // token is polled until it changes.
            Wait(() => Stored().accessToken != login.accessToken);

            var renewed = Stored();
            // The old refresh token is gone. The new refresh token maps to the new access token,
            // which maps to the same user id.
            Assert.False(Store.RefreshTokens.ContainsKey(login.refreshToken));
            Assert.Equal(renewed.accessToken, Store.RefreshTokens[renewed.refreshToken]);
            Assert.Equal(login.data.id, Store.AccessTokens[renewed.accessToken]);
            // The renewed session's APICallTime lies more than 30 minutes ahead.
            Assert.True(renewed.data.APICallTime > DateTime.UtcNow.AddMinutes(30));

            // Once the old token has run out, the app's next call (the language change) still gets through.
            lock (Store)
            {
                // The removal happens under a lock on the store, which the app's requests also
                // use.
                Store.AccessTokens.Remove(login.accessToken);
            }
            // The service already carries the renewed token before the old one is removed.
            Assert.Equal(renewed.accessToken, SelriTorService.BearerToken);
            App.MasterDetailPage.Detail = new NavigationPage(new DashLangSelection());
            var language = (DashLangViewModal)Shown<DashLangSelection>().BindingContext;
            // The flags are set on the view model directly and Navigation is run, without ticking
            // radio buttons.
            language.English = false;
            language.Norwegian = true;
            language.Navigation.Execute(null);
            Wait(() => Store.UserOfEmail("ola.nordmann@example.com").Language == "nb-NO");
        }

        [Fact]
        public void LogOut_OpensLogin_AndForgetsTheSession()
        {
            Helper.AddPreferencesData("LangSelection", "en-US");
            SignedIn("ola.nordmann@example.com", "Parking123!");
            Start();
            Shown<ParkingSessionHistory>();

            TapMenu<LoginPage>(typeof(LogOut));
            // Logging out writes an empty string over the session, so the next start shows login.
            Assert.Equal(string.Empty, Helper.GetUserData("UserData"));

            Start();
            Shown<LoginPage>();
        }

        LoginResponse SignedIn(string email, string password)
        {
            var login = SelriTorService.DoLoginIn(email, password).Result;
            Assert.True(login.success);
            // A new start reads the token from the stored session, as after a restart.
            SelriTorService.BearerToken = null;
            return login;
        }

        static LoginResponse Stored()
        {
            return JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
        }

        /// <summary>Taps the side menu's entry of the page type entry and returns the page T then shown.</summary>
        T TapMenu<T>(Type entry) where T : Page
        {
            // The menu opens by itself once the dashboard has loaded.
            Wait(() => App.MasterDetailPage.IsPresented);
            var menu = ((SelriTorMasterDetailPage)Application.Current.MainPage).Flyout as SelriTorMasterDetailPageMaster;
            // First throws if the menu has no entry with that target type.
            var item = ((SelriTorMasterDetailPageMasterViewModel)menu.BindingContext).MenuItems.First(i => i.TargetType == entry);
            menu.ListView.SelectedItem = item;
            return Shown<T>();
        }
    }
}
