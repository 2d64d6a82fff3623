using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using SelriTor.APIServices;
using SelriTor.Headless;
using SelriTor.Server;
using SelriTor.Utility;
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
            Server.StopAsync().Wait();
            File.Delete(preferences);
        }
    }
}
