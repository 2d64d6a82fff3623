using System.Linq;
using SelriTor.Headless;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views;
using SelriTor.Views.PartialViews;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class AgreementTests : AppTest
    {
        [Fact]
        public void MyAgreements_PendingAgreementIsAccepted_ThenShared()
        {
            var page = OpenFromMenu<MyAgreements>("ola.nordmann@example.com", "Parking123!");
            var vm = (MyAgreementsViewModal)page.BindingContext;
            Wait(() => vm.MyAggrement != null && vm.IsVisableAgreeMent);
            Assert.Contains("Resident parking", Host.Describe());
            // The agreement that holds only on weekdays shows its days and hours.
            Assert.Contains("Monday, Tuesday, Wednesday, Thursday, Friday", Host.Describe());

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
            // Coming back to My agreements, the accepted agreement is not offered again.
            page = TapMenu<MyAgreements>();
            vm = (MyAgreementsViewModal)page.BindingContext;
            // The pending agreements are looked up once the agreements and then the cards have loaded.
            Wait(() => vm.Cards != null);
            Assert.False(vm.IsVisableAgreeMent);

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
