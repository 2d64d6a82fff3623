using System;
using SelriTor.ViewModels;
using Xamarin.Forms;

namespace SelriTor.Views
{
    /// <summary>
    /// The signed-in shell: the side menu in the flyout and the chosen page, inside a
    /// NavigationPage, as the detail. It is kept in App.MasterDetailPage so view models can change
    /// the detail and open the menu.
    /// </summary>
    public class SelriTorMasterDetailPage : FlyoutPage
    {
        readonly SelriTorMasterDetailPageMaster master;

        /// <summary>
        /// The first detail: the instructions when the login asks for them; else the page named by
        /// page (a page class of SelriTor.Views); else the parking history, scrolled to the
        /// parking session index when it is above 0, or opened as coming from login (it opens the
        /// menu once no terms wait for acceptance). The menu itself takes the role from the stored
        /// login, so isSpecialRole changes nothing here.
        /// </summary>
        public SelriTorMasterDetailPage(string page, bool showInstructions, int index, bool isSpecialRole)
        {
            App.MasterDetailPage = this;
            master = new SelriTorMasterDetailPageMaster();
            master.ListView.ItemSelected += ListView_ItemSelected;
            Flyout = master;

            Page firstPage;
            Type pageType = string.IsNullOrEmpty(page) ? null : Type.GetType("SelriTor.Views." + page);
            if (showInstructions)
            {
                firstPage = new InstructionCategory();
            }
            else if (pageType != null)
            {
                firstPage = (Page)Activator.CreateInstance(pageType);
            }
            else if (index > 0)
            {
                firstPage = new ParkingSessionHistory(index);
            }
            else
            {
                firstPage = new ParkingSessionHistory(true);
            }
            Detail = new NavigationPage(firstPage);
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is SelriTorMasterDetailPageMenuItem item))
            {
                return;
            }
            var model = master.BindingContext as SelriTorMasterDetailPageMasterViewModel;
            model.OnItemTapped.Execute(item);
            // Cleared so the same entry can be tapped again.
            master.ListView.SelectedItem = null;
        }
    }
}
