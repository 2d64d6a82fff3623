/*
 * Builds the menu pane from the signed-in user's stored login data: the constructor deserializes
 * it, greets the user by name, and binds a view model built from it. A tap handler then alternates
 * between opening and closing suggestions on that model.
 */
using System;
using SelriTor.Controls;
using SelriTor.ViewModels;
using SelriTor.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.APIServices;

namespace SelriTor.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelriTorMasterDetailPageMaster : ContentPage {
        /// <summary>
        /// Toggle flipped by each tap; it starts false, so the first tap opens suggestions and the
        /// second closes them.
        /// </summary>
        public bool currentlyFocused = false;
        SelriTorMasterDetailPageMasterViewModel model;
        public ListView ListView;

        public SelriTorMasterDetailPageMaster() {
            InitializeComponent();
            var helper = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
            welcomelbl.Text = SelriTorResource.Welcome+ " " +helper.data.firstName + " " + helper.data.lastName;
            model = new SelriTorMasterDetailPageMasterViewModel(helper.data);
            BindingContext = model;

            // Publishes the XAML-defined menu list through a public field.
            ListView = MenuItemsListView;
        }

        protected void TextBoxTap(object sender, EventArgs e) {
            if (currentlyFocused) {
                currentlyFocused = false;
                model.CloseSuggestions(sender, e);
            } else {
                currentlyFocused = true;
                model.OpenSuggestions(sender, e);
            }
        }
    }
}
