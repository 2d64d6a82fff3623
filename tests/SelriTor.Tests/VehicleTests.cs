/*
 * These tests drive Ola's vehicle screens the way a user would: the menu, the add/edit page,
 * search, and delete. After each action they check both what the view model shows and the rows in
 * Store.Vehicles. OpenMyVehicles and Save hold the waits that every step depends on.
 */
using System.Linq;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class VehicleTests : AppTest
    {
        /// <summary>
        /// Store.Vehicles rows are matched on this role id, so the asserts only see Ola's vehicles.
        /// </summary>
        const string OlaRole = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81";

        /// <summary>Logs in as Ola and opens My vehicles from the menu, once its list has loaded.</summary>
        MyVehicleViewModal OpenMyVehicles()
        {
            var vm = (MyVehicleViewModal)OpenFromMenu<MyVehicles>().BindingContext;
            Wait(() => vm.VehicleList != null);
            return vm;
        }

        /// <summary>Saves the add/edit page and waits for the popup it answers with.</summary>
        static void Save(AddVehicleViewModal vm)
        {
            Run(vm.AddVehicle);
            // Any of the three popups ends the wait, so a failed save doesn't hang, and the
            // caller's assert reports which popup appeared.
            Wait(() => vm.IsSuccessPopupView || vm.IsErrorPopupView || vm.IsErrorPopupViewExistingVehicle);
        }

        [Fact]
        public void AddSearchEditAndDeleteAVehicle()
        {
            var list = OpenMyVehicles();
            Assert.Equal(new[] { "AB12345" }, list.VehicleList.Select(v => v.PlateNo));

            Run(list.AddVehicle);
            var page = Shown<AddVehicle>();
            var add = (AddVehicleViewModal)page.BindingContext;
            // Saving with an empty plate must stop at the EnterPlateNumber error before anything
            // is stored.
            Run(add.AddVehicle);
            Assert.True(add.IsErrorPopupView);
            Assert.Equal(SelriTorResource.EnterPlateNumber, add.AlertMessage);
            Run(add.CloseErrorPopupCmd);

            // The plate is typed in lowercase but stored as "CD67890", so saving uppercases it.
            page.FindByName<Entry>("LicensePlate").Text = "cd67890";
            // The save waits for the plate lookup to fill DMVInfo first.
            Wait(() => add.DMVInfo == "Toyota Corolla, grey, 2018");
            Save(add);
            Assert.Equal(SelriTorResource.AddVehicleSuccMsg, add.AlertMessage);
            Assert.Contains(Store.Vehicles, v => v.UserRoleId == OlaRole && v.PlateNumber == "CD67890");

            Run(add.RemovePopupCmd);
            var shown = Shown<MyVehicles>();
            list = (MyVehicleViewModal)shown.BindingContext;
            // A new MyVehicles page is shown, so the test waits until it loads the seeded AB12345
            // plus the new car.
            Wait(() => list.VehicleList?.Count == 2);
            shown.FindByName<Entry>("SearchList").Text = "cd";
            Wait(() => list.VehicleList.Count == 1);
            var car = list.VehicleList.Single();
            Assert.Equal("CD67890", car.PlateNo);

            // Editing reuses the AddVehicle page, but a successful save shows the update message
            // instead.
            Run(car.EditVehicle, car);
            var edit = (AddVehicleViewModal)Shown<AddVehicle>().BindingContext;
            edit.Comment = "Work car";
            Save(edit);
            Assert.Equal(SelriTorResource.UpdateVehicleSucess, edit.AlertMessage);
            Assert.Equal("Work car", Store.Vehicles.Single(v => v.UserRoleId == OlaRole && v.PlateNumber == "CD67890").Comment);

            Run(edit.RemovePopupCmd);
            list = (MyVehicleViewModal)Shown<MyVehicles>().BindingContext;
            Wait(() => list.VehicleList?.Count == 2);
            car = list.VehicleList.Single(v => v.PlateNo == "CD67890");
            Run(car.Delete, car);
            // Delete only opens a confirmation box, and the row goes only after CmdDecisionYes.
            Assert.True(list.IsVisiableDecisionBox);
            Run(list.CmdDecisionYes);
            Wait(() => list.IsSuccessPopupView && list.VehicleList.Count == 1);
            Assert.Equal(SelriTorResource.DeletebyIdSuccMsg, list.AlertMessage);
            Assert.DoesNotContain(Store.Vehicles, v => v.UserRoleId == OlaRole && v.PlateNumber == "CD67890");
        }

        [Fact]
        public void APlateTheUserAlreadyHasShowsTheAlreadyExistsPopup()
        {
            var list = OpenMyVehicles();
            Run(list.AddVehicle);
            var page = Shown<AddVehicle>();
            var add = (AddVehicleViewModal)page.BindingContext;
            // "ab 12345" counts as the seeded AB12345 despite the case and space, and
            // Assert.Single shows that no second row was stored.
            page.FindByName<Entry>("LicensePlate").Text = "ab 12345";
            Save(add);
            Assert.True(add.IsErrorPopupViewExistingVehicle);
            Assert.Single(Store.Vehicles, v => v.UserRoleId == OlaRole && v.PlateNumber == "AB12345");
        }
    }
}
