using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using SelriTor.APIServices;
using SelriTor.Headless;
using SelriTor.Models;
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
            // Puts the host's main thread in place first: app work started under the test
            // runner's own context would be waited for by the runner after the test, on a queue
            // that nobody drains any more.
            Host.RunPending();
            var app = new App();
            Host.RunPending();
            return app;
        }

        /// <summary>Starts with the language chosen (English unless told) and returns the login page's view model.</summary>
        protected LoginViewModel OpenLogin(string language = "en-US")
        {
            Helper.AddPreferencesData("LangSelection", language);
            Start();
            return (LoginViewModel)Shown<LoginPage>().BindingContext;
        }

        /// <summary>Logs in through the login page and returns the side menu's view model once the main page shows.</summary>
        protected SelriTorMasterDetailPageMasterViewModel LogIn(string email, string password, string language = "en-US")
        {
            var login = OpenLogin(language);
            login.UserName = email;
            login.LoginPassword = password;
            ((ICommand)login.LoginCommand).Execute(null);
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
            return (SelriTorMasterDetailPageMasterViewModel)App.MasterDetailPage.Flyout.BindingContext;
        }

        /// <summary>Logs in through the login page (in English unless told) and taps the menu entry that shows a T.</summary>
        protected T OpenFromMenu<T>(string email = "ola.nordmann@example.com", string password = "Parking123!", string language = "en-US") where T : Page
        {
            LogIn(email, password, language);
            return TapMenu<T>();
        }

        /// <summary>Taps the side menu's entry that shows a T, once the menu holds it.</summary>
        protected T TapMenu<T>() where T : Page
        {
            var menu = (SelriTorMasterDetailPageMasterViewModel)App.MasterDetailPage.Flyout.BindingContext;
            Wait(() => menu.MenuItems.Any(i => i.TargetType == typeof(T)));
            ((SelriTorMasterDetailPageMaster)App.MasterDetailPage.Flyout).ListView.SelectedItem = menu.MenuItems.First(i => i.TargetType == typeof(T));
            return Shown<T>();
        }

        /// <summary>Drains the main thread until the shown page is a T.</summary>
        protected T Shown<T>() where T : Page
        {
            Host.RunUntil(() => Host.CurrentPage is T, TimeSpan.FromSeconds(10));
            return Assert.IsType<T>(Host.CurrentPage);
        }

        /// <summary>Stops the backend stand-in, as when the phone can't reach it; off the host's main-thread context, which only the host drains.</summary>
        protected void StopBackend() => System.Threading.Tasks.Task.Run(() => Server.StopAsync()).Wait();

        protected static void Wait(Func<bool> condition)
        {
            Assert.True(Host.RunUntil(condition, TimeSpan.FromSeconds(10)), "timed out");
            // Bindings changed from other threads reach the views through the main thread.
            Host.RunPending();
        }

        /// <summary>Executes a bound command and drains the main thread.</summary>
        protected static void Run(ICommand command, object parameter = null)
        {
            command.Execute(parameter);
            Host.RunPending();
        }

        /// <summary>The elements below element in the logical tree, depth first.</summary>
        protected static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var below in Descendants(child))
                    yield return below;
            }
        }

        /// <summary>The guest vehicle card the list shows for the plate (the list rebuilds its cards on each load).</summary>
        protected static GuestParkingModel Card(GuestVehicleViewModal vm, string plate)
        {
            Wait(() => vm.ParkingDetails != null && vm.ParkingDetails.SelectMany(z => z.Parkings).Any(p => p.PlateNumber == plate));
            return vm.ParkingDetails.SelectMany(z => z.Parkings).First(p => p.PlateNumber == plate);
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
