using System.Linq;
using System.Windows.Input;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class NotificationTests : AppTest
    {
        [Fact]
        public void TheSettingsAreReadAndAChangeIsStored()
        {
            var ola = Store.UserOfEmail("ola.nordmann@example.com");
            ola.AllowEmail = false;
            Helper.AddPreferencesData("LangSelection", "en-US");
            Start();
            var login = (LoginViewModel)Shown<LoginPage>().BindingContext;
            login.UserName = ola.Email;
            login.LoginPassword = ola.Password;
            ((ICommand)login.LoginCommand).Execute(null);
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
            var master = (SelriTorMasterDetailPageMaster)App.MasterDetailPage.Flyout;
            var menu = (SelriTorMasterDetailPageMasterViewModel)master.BindingContext;
            master.ListView.SelectedItem = menu.MenuItems.First(i => i.TargetType == typeof(NotificationSettings));
            var page = Shown<NotificationSettings>();
            var vm = (NotificationSettingsViewModal)page.BindingContext;
            Wait(() => vm.AllowNotification && vm.HasMobileNotification);
            Assert.False(page.FindByName<CheckBox>("EmailNotify").IsChecked);

            page.FindByName<CheckBox>("EmailNotify").IsChecked = true;
            Wait(() => ola.AllowEmail);
            page.FindByName<CheckBox>("MobileNotify").IsChecked = false;
            Wait(() => !ola.AllowNotification);
            Assert.True(ola.AllowEmail);
            Assert.False(vm.IsErrorPopupView);
        }
    }
}
