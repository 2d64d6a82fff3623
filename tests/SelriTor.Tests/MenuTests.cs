using System;
using System.Linq;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xunit;

namespace SelriTor.Tests
{
    public class MenuTests : AppTest
    {
        /// <summary>The menu once the server's options are in it.</summary>
        static SelriTorMasterDetailPageMasterViewModel MenuLoaded()
        {
            var menu = (SelriTorMasterDetailPageMasterViewModel)App.MasterDetailPage.Flyout.BindingContext;
            Wait(() => menu.MenuItems.Any(x => x.Title == SelriTorResource.MyGates));
            return menu;
        }

        static SelriTorMasterDetailPageMenuItem Entry(SelriTorMasterDetailPageMasterViewModel menu, string title)
        {
            return menu.MenuItems.SingleOrDefault(x => x.Title == title);
        }

        [Theory]
        [InlineData("ola.nordmann@example.com", "Parking123!", "User", typeof(MyAgreements), true)]
        [InlineData("kari.admin@company.example", "Company123!", "Company", typeof(AgreementList), false)]
        public void MenuShowsTheRolesEntries_AndTappingOneOpensItsPage(string email, string password, string role, Type agreementsPage, bool guestAndBooking)
        {
            LogIn(email, password);
            var menu = MenuLoaded();

            Assert.Equal(role, menu.SelectedRoles.RoleName);
            Assert.Equal(agreementsPage, Entry(menu, SelriTorResource.MyAgreements).TargetType);
            Assert.Equal(guestAndBooking, Entry(menu, SelriTorResource.GuestParking) != null);
            Assert.Equal(guestAndBooking, Entry(menu, SelriTorResource.BookParking) != null);
            Assert.NotNull(Entry(menu, SelriTorResource.Charger));
            Assert.Equal(typeof(LogOut), menu.MenuItems.Last().TargetType);

            // Coming from login with no terms to accept, the parking history opens the menu.
            Wait(() => App.MasterDetailPage.IsPresented);
            var master = (SelriTorMasterDetailPageMaster)App.MasterDetailPage.Flyout;
            master.ListView.SelectedItem = Entry(menu, SelriTorResource.Instruction);
            Shown<InstructionCategory>();
            Assert.False(App.MasterDetailPage.IsPresented);
            Assert.Null(master.ListView.SelectedItem);
        }

        [Fact]
        public void SwitchingRole_ActsAsTheOtherRole_AndKeepsItAfterRestart()
        {
            LogIn("kari.admin@company.example", "Company123!");
            var menu = MenuLoaded();
            Wait(() => menu.MultipleRolesExist);
            Assert.Null(Entry(menu, SelriTorResource.GuestParking));

            menu.OpenSuggestions(null, EventArgs.Empty);
            Assert.True(menu.IsDropDownVisible);
            var userRole = menu.Roles.Single(x => x.RoleName == "User");
            menu.OnItemTapped.Execute(userRole);

            Assert.False(menu.IsDropDownVisible);
            Assert.Equal("2d8b5c74-ae3f-4a9c-b142-5f6e7d8c9a03", Helper.LoginUserRoleId);
            var stored = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
            Assert.Equal(Helper.LoginUserRoleId, stored.loginUserRoleId);
            Assert.Equal("User", stored.data.roleName);
            Shown<ParkingSessionHistory>();
            Wait(() => Entry(menu, SelriTorResource.GuestParking) != null);
            Assert.NotNull(Entry(menu, SelriTorResource.BookParking));

            Start();
            menu = MenuLoaded();
            Assert.Equal("User", menu.SelectedRoles.RoleName);
            Assert.NotNull(Entry(menu, SelriTorResource.GuestParking));
        }
    }
}
