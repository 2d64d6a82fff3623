using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.Headless;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.ViewModels.RentSpace;
using SelriTor.Views;
using SelriTor.Views.RentSpace;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace SelriTor.Tests
{
    public class RentSpaceTests : AppTest
    {
        readonly ITestOutputHelper output;
        public RentSpaceTests(ITestOutputHelper output) { this.output = output; }

        T OpenFromMenu<T>(string email, string password) where T : Page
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

        [Fact]
        public void Explore()
        {
            var page = OpenFromMenu<SelfRental>("ola.nordmann@example.com", "Parking123!");
            var vm = (SelfRentalViewModal)page.BindingContext;
            Host.RunUntil(() => vm.ZoneGroupView != null, TimeSpan.FromSeconds(5));
            output.WriteLine(Host.Describe());
            var g = vm.ZoneGroupView.Single();
            output.WriteLine($"{g.Name} left {g.RentSpaceLeft} total {g.TotalRentSpace} has {g.HasActiveRentSpaceLeft}");
            g.GoToProductListPage.Execute(g);
            var pp = Shown<RentSpaceProduct>();
            var p = (RentSpaceProductViewModel)pp.BindingContext;
            Host.RunUntil(() => p.RentSpaceProdcuts != null && p.RentSpaceProdcuts.Count > 0, TimeSpan.FromSeconds(5));
            output.WriteLine(Host.Describe());
            var prod = p.RentSpaceProdcuts.First();
            prod.ViewMoreCommand.Execute(prod);
            Host.RunPending();
            output.WriteLine("OPEN " + p.IsProductOpen + " " + Host.Describe());
            prod.ProceedToPayment.Execute(null);
            var qp = Shown<SpaceQuantitySelection>();
            var q = qp.model;
            Host.RunUntil(() => q.MaxRentSpace > 0, TimeSpan.FromSeconds(5));
            output.WriteLine($"max {q.MaxRentSpace} count {q.RentSpaceCount} total {q.TotalAmount}");
            for (int i = 0; i < 7; i++) q.IncrementRentSpaceCountCommand.Execute(null);
            output.WriteLine($"max {q.MaxRentSpace} count {q.RentSpaceCount} total {q.TotalAmount}");
            q.DecrementRentSpaceCountCommand.Execute(null);
            q.DecrementRentSpaceCountCommand.Execute(null);
            q.DecrementRentSpaceCountCommand.Execute(null);
            output.WriteLine($"max {q.MaxRentSpace} count {q.RentSpaceCount} total {q.TotalAmount}");
            q.GoToPaymentPage.Execute(null);
            var pay = Shown<RentSpacePayment>();
            var pv = (RentSpacePaymentViewModel)pay.BindingContext;
            Host.RunUntil(() => pv.Cards != null, TimeSpan.FromSeconds(5));
            output.WriteLine(Host.Describe());
            foreach (var a in Store.Agreements.Where(a => a.ProductId != null)) output.WriteLine($"AG {a.Id} {a.CarsLimit} {a.Price} {a.Paid} {a.AutomaticRenewal}");
            ((ICommand)pv.PayNowCommand).Execute(null);
            Host.RunUntil(() => pv.IsErrorPopupView, TimeSpan.FromSeconds(5));
            output.WriteLine($"err {pv.IsErrorPopupView} {pv.AlertMessage}");
            pv.IsErrorPopupView = false;
            pv.TogglePrivacy.Execute(null);
            ((ICommand)pv.PayNowCommand).Execute(null);
            Host.RunUntil(() => pv.IsErrorPopupView || pv.PaymentSuccess, TimeSpan.FromSeconds(5));
            output.WriteLine($"err {pv.IsErrorPopupView} {pv.AlertMessage} {pv.PaymentSuccess}");
            foreach (var t in Store.Transactions) output.WriteLine($"T {t.Kind} {string.Join(",", t.Ids)} {t.Amount} {t.IsProduct} {t.Paid}");
            pv.IsErrorPopupView = false;
            Store.MarkPaid(Store.Transactions.Last().Id);
            ((ICommand)pv.PayNowCommand).Execute(null);
            Host.RunUntil(() => pv.IsErrorPopupView || pv.PaymentSuccess, TimeSpan.FromSeconds(5));
            output.WriteLine($"err {pv.IsErrorPopupView} {pv.AlertMessage} {pv.PaymentSuccess}");
            output.WriteLine(Host.Describe());
            pv.AddCard.Execute(null);
            Host.RunPending();
            foreach (var f in Host.Payment.Opened) output.WriteLine($"FORM {f.TransactionId} {f.ClassName}");
            var tx = SelriTor.APIServices.SelriTorService.AsyncGetTransactionId(new SelriTor.APIServices.APIModels.LoginRequestModal { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId }).Result.TransactionId;
            RentSpacePaymentViewModel.Instance.PaymentSucessHandler(tx);
            Host.RunUntil(() => pv.IsErrorPopupView, TimeSpan.FromSeconds(5));
            output.WriteLine($"err {pv.IsErrorPopupView} {pv.AlertMessage} cards {pv.Cards.Count} same {RentSpacePaymentViewModel.Instance == pv}");
            Store.MarkPaid(tx);
            RentSpacePaymentViewModel.Instance.PaymentSucessHandler(tx);
            Host.RunUntil(() => pv.Cards.Count == 2, TimeSpan.FromSeconds(5));
            output.WriteLine($"cards {pv.Cards.Count} " + Host.Describe());
            ((ICommand)pv.RemovePaymentPopupCmd).Execute(null);
            Host.RunUntil(() => Host.CurrentPage is MyAgreements, TimeSpan.FromSeconds(5));
            Host.RunUntil(() => false, TimeSpan.FromSeconds(2));
            output.WriteLine(Host.Describe());
            foreach (var a in Host.Alerts) output.WriteLine("ALERT " + a.Title + " " + a.Message);
        }

        [Fact]
        public void Explore2()
        {
            lock (Store) Store.Agreements.Add(new SelriTor.Server.Agreement { Id = 9001, UserRoleId = "1c7a4b63-9d2e-4f8b-a031-4e5d6c7b8f92", AgreementId = 14, CarsLimit = 5, ProductId = 301, FromDate = DateTime.Today, StatusId = 2 });
            var page = OpenFromMenu<SelfRental>("ola.nordmann@example.com", "Parking123!");
            var vm = (SelfRentalViewModal)page.BindingContext;
            Host.RunUntil(() => vm.ZoneGroupView != null, TimeSpan.FromSeconds(5));
            output.WriteLine(Host.Describe());
            var g = vm.ZoneGroupView.Single();
            g.GoToProductListPage.Execute(g);
            var pp = Shown<RentSpaceProduct>();
            var p = (RentSpaceProductViewModel)pp.BindingContext;
            Host.RunUntil(() => p.RentSpaceProdcuts != null && p.RentSpaceProdcuts.Count > 0, TimeSpan.FromSeconds(5));
            output.WriteLine(Host.Describe());
            foreach (var x in p.RentSpaceProdcuts) output.WriteLine($"{x.Name} {x.IsEnabled} {x.AvailableSpaces}");
            var w = p.RentSpaceProdcuts.Last();
            w.ViewMoreCommand.Execute(w);
            w.ProceedToPayment.Execute(null);
            var q = Shown<SpaceQuantitySelection>().model;
            Host.RunUntil(() => q.MaxRentSpace > 0, TimeSpan.FromSeconds(5));
            output.WriteLine($"max {q.MaxRentSpace}");
            lock (Store) Store.Agreements.Add(new SelriTor.Server.Agreement { Id = 9002, UserRoleId = "1c7a4b63-9d2e-4f8b-a031-4e5d6c7b8f92", AgreementId = 14, CarsLimit = 5, ProductId = 302, FromDate = DateTime.Today, StatusId = 2 });
            q.GoToPaymentPage.Execute(null);
            Host.RunUntil(() => false, TimeSpan.FromSeconds(1));
            output.WriteLine(Host.Describe() + q.IsErrorPopupView);
        }
    }
}