using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class AgreementTests : AppTest
    {
        /// <summary>Logs in from the start and opens the menu entry that shows a T.</summary>
        T OpenFromMenu<T>(string email, string password) where T : Page
        {
            Helper.AddPreferencesData("LangSelection", "en-US");
            Start();
            var login = (LoginViewModel)Shown<LoginPage>().BindingContext;
            login.UserName = email;
            login.LoginPassword = password;
            ((ICommand)login.LoginCommand).Execute(null);
            Wait(() => Application.Current.MainPage is SelriTorMasterDetailPage);
            var master = (SelriTorMasterDetailPageMaster)((SelriTorMasterDetailPage)Application.Current.MainPage).Flyout;
            var menu = (SelriTorMasterDetailPageMasterViewModel)master.BindingContext;
            Wait(() => menu.MenuItems != null && menu.MenuItems.Any(i => i.TargetType == typeof(T)));
            master.ListView.SelectedItem = menu.MenuItems.First(i => i.TargetType == typeof(T));
            return Shown<T>();
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var d in Descendants(child)) yield return d;
            }
        }

        static void Run(ICommand command, object parameter = null)
        {
            command.Execute(parameter);
            Host.RunPending();
        }

        [Fact]
        public void MyAgreements_PendingAgreementIsAccepted_ThenShared()
        {
            var page = OpenFromMenu<MyAgreements>("ola.nordmann@example.com", "Parking123!");
            var vm = (MyAgreementsViewModal)page.BindingContext;
            Wait(() => vm.MyAggrement != null && vm.IsVisableAgreeMent);
            Assert.Contains("Resident parking", Host.Describe());

            // The agreement waiting for accept is offered with its car limit.
            var pending = Descendants(page).OfType<AgreementPopView>().Single();
            var card = (View)Descendants(pending).OfType<CollectionView>().Single().ItemTemplate.CreateContent();
            card.BindingContext = vm.AgreementList.Single();
            var texts = Descendants(card).OfType<Label>().Select(l => l.Text).ToList();
            Assert.Contains("Household parking", texts);
            Assert.Equal("1", texts[texts.IndexOf(SelriTorResource.CarLimit) + 1]);
            Run(vm.AgreementList.Single().AcceptAgreementCommand, vm.AgreementList.Single());
            Wait(() => vm.IsSuccessPopupView);
            Assert.False(vm.IsVisableAgreeMent);
            Assert.Equal(2, Store.Agreements.First(a => a.Id == 102).StatusId);

            // Sharing more cars than the agreement holds is refused before anything is sent.
            var resident = vm.MyAggrement.First(a => a.AgreementDetailId == 101);
            Run(resident.ShareAgreement, resident);
            vm.ShareEmail = "kari.admin@company.example";
            vm.ShareCarLimit = "3";
            Run(vm.SendShareAgreement);
            Assert.True(vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.CarLimitTooHigh, vm.AlertMessage);
            Assert.Empty(Store.Agreements.First(a => a.Id == 101).Shares);

            vm.ShareCarLimit = "1";
            Run(vm.SendShareAgreement);
            Wait(() => !vm.IsVisiableShareAgreement && Host.Describe().Contains("kari.admin@company.example"));
            var share = Store.Agreements.First(a => a.Id == 101).Shares.Single();
            Assert.Equal(("kari.admin@company.example", 1), (share.email, share.carsLimit));
        }
    }
}
