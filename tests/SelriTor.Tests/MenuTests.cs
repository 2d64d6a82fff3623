using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace SelriTor.Tests
{
    public class MenuTests : AppTest
    {
        readonly ITestOutputHelper output;
        public MenuTests(ITestOutputHelper output) { this.output = output; }

        SelriTorMasterDetailPage LogIn(string email, string password)
        {
            Helper.AddPreferencesData("LangSelection", "en-US");
            Start();
            var login = Shown<LoginPage>();
            var vm = (LoginViewModel)login.BindingContext;
            vm.UserName = email;
            vm.LoginPassword = password;
            ((ICommand)vm.LoginCommand).Execute(null);
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
            return (SelriTorMasterDetailPage)Application.Current.MainPage;
        }

        [Theory]
        [InlineData("ola.nordmann@example.com", "Parking123!")]
        [InlineData("kari.admin@company.example", "Company123!")]
        public void Explore(string email, string password)
        {
            var shell = LogIn(email, password);
            var master = (SelriTorMasterDetailPageMaster)shell.Flyout;
            var menu = (SelriTorMasterDetailPageMasterViewModel)master.BindingContext;
            Headless.Host.RunUntil(() => false, TimeSpan.FromSeconds(2));
            output.WriteLine(Headless.Host.Describe(master));
            foreach (var item in menu.MenuItems.ToList())
            {
                master.ListView.SelectedItem = item;
                Headless.Host.RunUntil(() => false, TimeSpan.FromSeconds(1));
                var page = Headless.Host.CurrentPage;
                output.WriteLine($"{item.Title} -> {item.TargetType.Name}: shown {page?.GetType().Name}; alerts {Headless.Host.Alerts.Count}");
                if (item.TargetType == typeof(LogOut)) break;
            }
        }
    }
}
