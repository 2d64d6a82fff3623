using System;
using System.Collections.ObjectModel;
using System.Linq;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using SelriTor.Views.Booking;
using SelriTor.Views.Charging;
using SelriTor.Views.Handicap;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// Backs the side menu: the entries the signed-in role may use, and the drop-down to switch
    /// between the user's roles. Tapping an entry opens its page as the detail; tapping a role
    /// makes it the login user role and rebuilds the menu.
    /// </summary>
    public class SelriTorMasterDetailPageMasterViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Users of this role id administer company agreements, so "My agreements" opens the
        /// company agreement list for them.
        /// </summary>
        const string CompanyRoleId = "56578348-2c97-44b3-bb1b-831e7962b881";
        UserData userData;
        ObservableCollection<SelriTorMasterDetailPageMenuItem> menuItems;
        ObservableCollection<UserRoles> roles;
        UserRoles selectedRoles;
        bool isDropDownVisible, multipleRolesExist;
        Command onItemTapped;
        #endregion

        /// <summary>
        /// Used by the XAML only; the page replaces it with one built from the stored login.
        /// </summary>
        public SelriTorMasterDetailPageMasterViewModel()
        {
            MenuItems = new ObservableCollection<SelriTorMasterDetailPageMenuItem>();
            Roles = new ObservableCollection<UserRoles>();
        }

        public SelriTorMasterDetailPageMasterViewModel(UserData data) : this()
        {
            userData = data;
            SelectedRoles = new UserRoles { RoleId = data.roleId, RoleName = data.roleName };
            Roles = new ObservableCollection<UserRoles> { SelectedRoles };
            // The entries every role has are shown at once; the optional ones and the other roles
            // follow when the server answers.
            MenuItems = BuildMenu(null);
            LoadRoles();
            LoadMenuOptions();
        }

        #region Properties
        public ObservableCollection<SelriTorMasterDetailPageMenuItem> MenuItems
        {
            get => menuItems;
            set
            {
                menuItems = value;
                OnPropertyChanged(nameof(MenuItems));
            }
        }

        public ObservableCollection<UserRoles> Roles
        {
            get => roles;
            set
            {
                roles = value;
                OnPropertyChanged(nameof(Roles));
            }
        }

        public UserRoles SelectedRoles
        {
            get => selectedRoles;
            set
            {
                selectedRoles = value;
                OnPropertyChanged(nameof(SelectedRoles));
            }
        }

        public bool IsDropDownVisible
        {
            get => isDropDownVisible;
            set
            {
                isDropDownVisible = value;
                OnPropertyChanged(nameof(IsDropDownVisible));
            }
        }

        public bool MultipleRolesExist
        {
            get => multipleRolesExist;
            set
            {
                multipleRolesExist = value;
                OnPropertyChanged(nameof(MultipleRolesExist));
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// The parameter is either a menu entry (its page is opened) or a role from the drop-down
        /// (it becomes the current role).
        /// </summary>
        public Command OnItemTapped
        {
            get => onItemTapped ?? (onItemTapped = new Command((item) =>
            {
                try
                {
                    if (item is UserRoles role)
                    {
                        ChangeRole(role);
                    }
                    else if (item is SelriTorMasterDetailPageMenuItem menuItem)
                    {
                        OpenPage(menuItem);
                    }
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
        #endregion

        #region Methods
        public void OpenSuggestions(object sender, EventArgs e)
        {
            // With a single role there is nothing to choose.
            IsDropDownVisible = MultipleRolesExist;
        }

        public void CloseSuggestions(object sender, EventArgs e)
        {
            IsDropDownVisible = false;
        }

        /// <summary>
        /// Log out replaces the whole app with the login page; every other entry becomes the
        /// detail inside its own navigation stack, and the menu closes.
        /// </summary>
        void OpenPage(SelriTorMasterDetailPageMenuItem menuItem)
        {
            if (menuItem.TargetType == typeof(LogOut))
            {
                App.MasterDetailPage = null;
                new LogOut();
                return;
            }
            var page = (Page)Activator.CreateInstance(menuItem.TargetType);
            App.MasterDetailPage.Detail = new NavigationPage(page);
            App.MasterDetailPage.IsPresented = false;
        }

        /// <summary>
        /// A switch is a new log-in as the chosen role (its type is the role's RoleId), with the
        /// stored password hash: DoLoginIn stores that role's session and sets the ids sent with
        /// every later call. Then the menu of that role is loaded and the landing page opened again
        /// for it.
        /// </summary>
        async void ChangeRole(UserRoles role)
        {
            try
            {
                IsDropDownVisible = false;
                if (role.RoleId == userData.roleId)
                {
                    return;
                }
                var loginResponse = await SelriTorService.DoLoginIn(userData.email, null, userData.passwordHash, role.RoleId);
                if (loginResponse == null || !loginResponse.success)
                {
                    return;
                }
                userData = loginResponse.data;
                SelectedRoles = role;
                MenuItems = BuildMenu(null);
                LoadMenuOptions();
                if (App.MasterDetailPage != null)
                {
                    App.MasterDetailPage.Detail = new NavigationPage(new ParkingSessionHistory());
                    App.MasterDetailPage.IsPresented = false;
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }

        async void LoadRoles()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    var result = await SelriTorService.GetUserRoles(new UserDashboardApiRequest { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId });
                    if (result != null && result.Count > 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Roles = new ObservableCollection<UserRoles>(result);
                            SelectedRoles = result.FirstOrDefault(x => x.RoleId == userData.roleId) ?? SelectedRoles;
                            MultipleRolesExist = result.Count > 1;
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }

        async void LoadMenuOptions()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    var options = await SelriTorService.GetMenuOptions(new UserDashboardApiRequest { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId });
                    if (options != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MenuItems = BuildMenu(options);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Agreements, guest parking, gates, booking and charging are shown only when the options
        /// allow them (none while the options are unknown); the other entries are always there.
        /// </summary>
        ObservableCollection<SelriTorMasterDetailPageMenuItem> BuildMenu(MenuOptionsModel options)
        {
            var items = new ObservableCollection<SelriTorMasterDetailPageMenuItem>();
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.Dashboard, Icon = "ic_home_garage_48", TargetType = typeof(SelriTorMasterDetailPageDetail) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.ParkingHistory, Icon = "ParkingSession.png", TargetType = typeof(ParkingSessionHistory) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.Vehicles, Icon = "ic_location_48", TargetType = typeof(MyVehicles) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.CardList, Icon = "visaNew.png", TargetType = typeof(MyCards) });
            if (options != null && options.MyAgreements)
            {
                bool isCompanyRole = userData != null && userData.roleId == CompanyRoleId;
                items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.MyAgreements, Icon = "info.png", TargetType = isCompanyRole ? typeof(AgreementList) : typeof(MyAgreements) });
            }
            if (options != null && options.Guestparking)
            {
                items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.GuestParking, Icon = "user", TargetType = typeof(GuestVehivleListPage) });
            }
            if (options != null && options.Gates)
            {
                items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.MyGates, Icon = "lock", TargetType = typeof(OpenGate) });
            }
            if (options != null && options.Booking)
            {
                items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.BookParking, Icon = "Calander.png", TargetType = typeof(BookParkingPage) });
            }
            if (options != null && options.Charging)
            {
                items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.Charger, Icon = "chargingNew.png", TargetType = typeof(ChargerGroupList) });
                items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.ChargingSessions, Icon = "charging.png", TargetType = typeof(ChargingSessions) });
            }
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.MyHandicapCard, Icon = "HandicapCard", TargetType = typeof(ViewCard) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.RentSpaces, Icon = "ic_location_48", TargetType = typeof(SelfRental) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.ManualParkingAreaDesc, Icon = "ic_location_48", TargetType = typeof(ManualParkingAreaList) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.Instruction, Icon = "ic_info_48", TargetType = typeof(InstructionCategory) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.NotificationSettings, Icon = "alert", TargetType = typeof(NotificationSettings) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.Settings, Icon = "user", TargetType = typeof(Settings) });
            items.Add(new SelriTorMasterDetailPageMenuItem { Title = SelriTorResource.LogOut, Icon = "ic_arrow_back_48", TargetType = typeof(LogOut) });
            return items;
        }
        #endregion
    }
}
