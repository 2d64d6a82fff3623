using System;
using System.Linq;
using System.Windows.Input;
using SelriTor.Headless;
using SelriTor.Models;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace SelriTor.Tests
{
    public class GuestParkingTests : AppTest
    {
        readonly ITestOutputHelper output;
        public GuestParkingTests(ITestOutputHelper output) { this.output = output; System.Diagnostics.Trace.Listeners.Add(new L(output)); }
        class L : System.Diagnostics.TraceListener { ITestOutputHelper o; public L(ITestOutputHelper o) { this.o = o; } public override void Write(string m) { try { o.WriteLine("TRACE " + m); } catch { } } public override void WriteLine(string m) => Write(m); }

        protected T OpenFromMenu<T>(string email, string password) where T : Page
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
            var page = OpenFromMenu<GuestVehivleListPage>("ola.nordmann@example.com", "Parking123!");
            var vm = (GuestVehicleViewModal)page.BindingContext;
            Host.RunUntil(() => Host.Describe().Contains("GU11111"), TimeSpan.FromSeconds(3));
            output.WriteLine(Host.Describe());
            ((ICommand)vm.CommandGuestParkingNavi).Execute(null);
            var add = Shown<GuestParkingPage>();
            var avm = (GuestParkingViewModel)add.BindingContext;
            Host.RunUntil(() => avm.GuestParkingModels != null, TimeSpan.FromSeconds(3));
            var row = avm.GuestParkingModels.Single();
            output.WriteLine($"row {row.Zone} {row.Agreement} {row.AgreementDetailId} {row.CarLimit} notempty {avm.IsNotEmptyData}");
            row.PlateNumber = " ";
            ((ICommand)row.EditGuestParkingCmd).Execute(row);
            Host.RunUntil(() => avm.IsErrorPopupView, TimeSpan.FromSeconds(3));
            output.WriteLine($"err {avm.IsErrorPopupView} {avm.AlertMessage}");
            avm.CloseErrorPopupCmd.Execute(null);
            row.PlateNumber = "EL12345"; row.Comment = "Uncle";
            ((ICommand)row.EditGuestParkingCmd).Execute(row);
            var list = Shown<GuestVehivleListPage>();
            vm = (GuestVehicleViewModal)list.BindingContext;
            Host.RunUntil(() => Host.Describe().Contains("EL12345"), TimeSpan.FromSeconds(3));
            output.WriteLine(Host.Describe());
            var car = vm.ParkingDetails.SelectMany(z => z.Parkings).First(p => p.PlateNumber == "EL12345");
            ((ICommand)car.StartCommand).Execute(car);
            Host.RunPending();
            output.WriteLine($"startpop {vm.IsVisableStartGuestParkingPopUp}");
            vm.GuestParkingStartPopStartButton.Execute(null);
            Host.RunUntil(() => vm.IsSuccessPopupView || vm.IsErrorPopupView || vm.IsLimitErrorPopupView, TimeSpan.FromSeconds(3));
            output.WriteLine($"start {vm.IsSuccessPopupView} {vm.AlertMessage} parkings {Store.GuestVehicles.First(v => v.PlateNumber == "EL12345").Parkings.Count}");
            vm.RemovePopupCmd.Execute(null);
            Host.RunUntil(() => car.IsVisiableStopParking, TimeSpan.FromSeconds(3));
            output.WriteLine(Host.Describe());
            ((ICommand)car.StopCommand).Execute(car);
            Host.RunPending();
            vm.GuestParkingStopPopButton.Execute(null);
            Host.RunUntil(() => vm.IsSuccessPopupView || vm.IsErrorPopupView, TimeSpan.FromSeconds(3));
            output.WriteLine($"stop {vm.IsSuccessPopupView} {vm.IsErrorPopupView} {vm.AlertMessage} end {Store.GuestVehicles.First(v => v.PlateNumber == "EL12345").Parkings[0].End}");
            vm.RemovePopupCmd.Execute(null);
            Host.RunUntil(() => car.IsVisiableStartParking, TimeSpan.FromSeconds(3));
            // planned
            ((ICommand)car.StartCommand).Execute(car);
            Host.RunPending();
            vm.IsPlanGuestStartVisible = true;
            vm.StartGuestParkingDate = DateTime.Today.AddDays(1);
            vm.StartGuestParkingTime = new TimeSpan(9, 0, 0);
            vm.IsPlanGuestStopVisible = true;
            vm.EndGuestParkingDate = DateTime.Today.AddDays(1);
            vm.EndGuestParkingTime = new TimeSpan(11, 0, 0);
            vm.GuestParkingStartPopStartButton.Execute(null);
            Host.RunUntil(() => vm.IsSuccessPopupView || vm.IsErrorPopupView || vm.IsLimitErrorPopupView, TimeSpan.FromSeconds(3));
            output.WriteLine($"plan {vm.IsSuccessPopupView} {vm.AlertMessage} parkings {Store.GuestVehicles.First(v => v.PlateNumber == "EL12345").Parkings.Count}");
            vm.RemovePopupCmd.Execute(null);
            Host.RunUntil(() => car.PlannedParkings != null && car.PlannedParkings.Count > 0, TimeSpan.FromSeconds(3));
            output.WriteLine(Host.Describe());
            var planned = car.PlannedParkings[0];
            ((ICommand)planned.DeletePlannedParking).Execute(planned);
            Host.RunPending();
            output.WriteLine($"decision {vm.IsVisiableDecisionBox} {vm.AlertMessage}");
            vm.CmdDecisionYes.Execute(null);
            Host.RunUntil(() => car.PlannedParkings == null, TimeSpan.FromSeconds(3));
            output.WriteLine($"planned left {car.PlannedParkings?.Count} store {Store.GuestVehicles.First(v => v.PlateNumber == "EL12345").Parkings.Count}");
            ((ICommand)car.DeleteVehicleCommand).Execute(car);
            Host.RunPending();
            vm.CmdDecisionYes.Execute(null);
            Host.RunUntil(() => !Host.Describe().Contains("EL12345"), TimeSpan.FromSeconds(3));
            output.WriteLine($"deleted {Store.GuestVehicles.Count} popup {vm.IsRemovePopup}");
            output.WriteLine(Host.Describe());
        }
    }
}
