/*
 * The tests check the side menu that the flyout view model builds after login. They cover which
 * entries each role gets, that selecting an entry in the flyout list opens its page, and that
 * switching roles rewrites the stored session. MenuLoaded waits for the MyGates entry before the
 * menu is read. Entry returns null for a missing title, so an entry's absence can be asserted.
 * Role switches go through the drop-down's tapped command and are checked in the menu, the stored
 * "UserData" JSON and Helper.LoginUserRoleId, and again after a restart.
 */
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
            // SingleOrDefault gives null for a missing title but throws if two entries share one.
            return menu.MenuItems.SingleOrDefault(x => x.Title == title);
        }

        /// <summary>
        /// The User role gets MyAgreements plus the guest and booking entries. The Company role
        /// gets AgreementList and neither of those.
        /// </summary>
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
            // LogOut is expected as the last entry of the list.
            Assert.Equal(typeof(LogOut), menu.MenuItems.Last().TargetType);

            // Coming from login with no terms to accept, the parking history opens the menu.
            Wait(() => App.MasterDetailPage.IsPresented);
            var master = (SelriTorMasterDetailPageMaster)App.MasterDetailPage.Flyout;
            // Setting SelectedItem stands for a tap. The assertions after it show the flyout
            // closes and the selection is reset to null.
            master.ListView.SelectedItem = Entry(menu, SelriTorResource.Instruction);
            Shown<InstructionCategory>();
            Assert.False(App.MasterDetailPage.IsPresented);
            Assert.Null(master.ListView.SelectedItem);
        }

        [Fact]
        public void SwitchingRole_ActsAsTheOtherRole_KeepsItAfterRestart_AndSwitchesBack()
        {
            LogIn("kari.admin@company.example", "Company123!");
            var menu = MenuLoaded();
            // The drop-down is opened only once the view model reports more than one role.
            Wait(() => menu.MultipleRolesExist);
            Assert.Null(Entry(menu, SelriTorResource.GuestParking));

            menu.OpenSuggestions(null, EventArgs.Empty);
            Assert.True(menu.IsDropDownVisible);
            Switch(menu, "User", "2d8b5c74-ae3f-4a9c-b142-5f6e7d8c9a03");
            Assert.False(menu.IsDropDownVisible);
            // The stored session JSON is read back to show that the switch wrote the new role ids
            // and role name into it. The restart below depends on that.
            var stored = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
            Assert.Equal(("2d8b5c74-ae3f-4a9c-b142-5f6e7d8c9a03", "9e6f1a2b-3c4d-4e5f-8a6b-7c8d9e0f1a2b", "User"), (stored.loginUserRoleId, stored.data.roleId, stored.data.roleName));
            Assert.NotNull(Entry(menu, SelriTorResource.BookParking));
            ((SelriTorMasterDetailPageMaster)App.MasterDetailPage.Flyout).ListView.SelectedItem = Entry(menu, SelriTorResource.MyAgreements);
            Shown<MyAgreements>();

            // A fresh start reads the stored session, so the menu comes back in the User role with
            // its guest entry.
            Start();
            menu = MenuLoaded();
            Assert.Equal("User", menu.SelectedRoles.RoleName);
            Assert.NotNull(Entry(menu, SelriTorResource.GuestParking));

            Wait(() => menu.MultipleRolesExist);
            // Switching back restores the Company menu: AgreementList for agreements and no guest
            // entry.
            Switch(menu, "Company", "1c7a4b63-9d2e-4f8b-a031-4e5d6c7b8f92");
            Assert.Equal(typeof(AgreementList), Entry(menu, SelriTorResource.MyAgreements).TargetType);
            Assert.Null(Entry(menu, SelriTorResource.GuestParking));
        }

        /// <summary>Taps the role in the drop-down and waits for its menu, built once its session is in.</summary>
        void Switch(SelriTorMasterDetailPageMasterViewModel menu, string role, string userRoleId)
        {
            // The role is matched by name. Single throws if the role is missing from the list or
            // listed twice.
            menu.OnItemTapped.Execute(menu.Roles.Single(x => x.RoleName == role));
            // Requiring MyAgreements as well keeps the assertions after this line from reading the
            // menu before it has been rebuilt.
            Wait(() => menu.SelectedRoles.RoleName == role && Entry(menu, SelriTorResource.MyAgreements) != null);
            Assert.Equal(userRoleId, Helper.LoginUserRoleId);
            // After a switch, the detail goes back to the parking history.
            Shown<ParkingSessionHistory>();
        }
    }
}
