using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using SelriTor.APIServices;
using SelriTor.Headless;
using SelriTor.Server;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    /// <summary>
    /// Each test starts as a user would: the backend stand-in in-process on a free loopback port
    /// with its seed, an empty device (its own preferences file), and the headless host.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly WebApplication Server;
        protected Store Store => Server.Store();
        readonly string preferences = Path.Combine(Path.GetTempPath(), "selritor-test-" + Guid.NewGuid() + ".json");

        protected AppTest()
        {
            Server = ServerApp.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().Wait();
            SelriTorService.BaseAddress = Server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/";
            Preferences.StorePath = preferences;
            SelriTorService.BearerToken = null;
            Helper.LoginUserId = Helper.LoginUserRoleId = null;
            App.MasterDetailPage = null;
            Browser.Opened.Clear();
            Host.Init();
        }

        protected App Start()
        {
            var app = new App();
            Host.RunPending();
            return app;
        }

        /// <summary>Logs in through the login page (in English) and taps the menu entry that shows a T.</summary>
        protected T OpenFromMenu<T>(string email = "ola.nordmann@example.com", string password = "Parking123!") where T : Page
        {
            Helper.AddPreferencesData("LangSelection", "en-US");
            Start();
            var login = (LoginViewModel)Shown<LoginPage>().BindingContext;
            login.UserName = email;
            login.LoginPassword = password;
            ((ICommand)login.LoginCommand).Execute(null);
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
            var master = (SelriTorMasterDetailPageMaster)App.MasterDetailPage.Flyout;
            var menu = (SelriTorMasterDetailPageMasterViewModel)master.BindingContext;
            Wait(() => menu.MenuItems.Any(i => i.TargetType == typeof(T)));
            master.ListView.SelectedItem = menu.MenuItems.First(i => i.TargetType == typeof(T));
            return Shown<T>();
        }

        /// <summary>Drains the main thread until the shown page is a T.</summary>
        protected T Shown<T>() where T : Page
        {
            Host.RunUntil(() => Host.CurrentPage is T, TimeSpan.FromSeconds(10));
            return Assert.IsType<T>(Host.CurrentPage);
        }

        protected static void Wait(Func<bool> condition)
        {
            Assert.True(Host.RunUntil(condition, TimeSpan.FromSeconds(10)), "timed out");
        }

        public void Dispose()
        {
            // The host's main-thread context is drained only by the host, so nothing may block on it here.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Server.StopAsync().Wait();
            File.Delete(preferences);
        }
    }
}
