using System.Linq;
using System.Windows.Input;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class LoginTests : AppTest
    {
        /// <summary>Starts with English chosen, on the login page, and returns its view model.</summary>
        LoginViewModel OpenLogin()
        {
            Helper.AddPreferencesData("LangSelection", "en-US");
            Start();
            return (LoginViewModel)Shown<LoginPage>().BindingContext;
        }

        static void Run(ICommand command)
        {
            command.Execute(null);
            Host.RunPending();
        }

        static void LogIn(LoginViewModel vm, string email, string password)
        {
            vm.UserName = email;
            vm.LoginPassword = password;
            Run(vm.LoginCommand);
        }

        [Fact]
        public void Explore()
        {
            var vm = OpenLogin();
            LogIn(vm, "ola.nordmann@example.com", "wrong");
            Wait(() => vm.IsErrorPopupView);
            System.Console.WriteLine(vm.AlertMessage);
            LogIn(vm, "ola.nordmann@example.com", "Parking123!");
            Shown<SelriTorMasterDetailPage>();
            System.Console.WriteLine(Host.Describe());
            System.Console.WriteLine(Host.Describe(((FlyoutPage)Application.Current.MainPage).Flyout));
        }
    }
}
