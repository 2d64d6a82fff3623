/*
 * Code-behind for a Xamarin.Forms page that builds its view model from no data, from a company
 * agreement with a user agreement, or from a company agreement with a vehicle agreement, binds it,
 * and passes check box changes to it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Models;
using SelriTor.ViewModels;
using SelriTor.Controls;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditAgreementByCompanyUser : ContentPage
    {
        /// <summary>
        /// Set by every constructor and used by the check box handler.
        /// </summary>
        SelriTor.ViewModels.EditAgreementByCompanyUserViewModel model;

        public EditAgreementByCompanyUser()
        {
            InitializeComponent();
            model = new EditAgreementByCompanyUserViewModel();
            BindingContext = model;
        }

        public EditAgreementByCompanyUser(CompanyAgreementModel companyAgreements, AgreementUserModel agreement)
        {
            InitializeComponent();
            model = new EditAgreementByCompanyUserViewModel(companyAgreements, agreement);
            BindingContext = model;
        }

        public EditAgreementByCompanyUser(CompanyAgreementModel companyAgreements, AgreementVehicleModel agreement)
        {
            InitializeComponent();
            model = new EditAgreementByCompanyUserViewModel(companyAgreements, agreement);
            BindingContext = model;
        }

        private void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The handler expects the sender to be a CustomCheckBox, whose Index names the box.
            var cb = sender as CustomCheckBox;
            bool isChecked = cb.IsChecked;
            // Only an Index whose text is exactly AddToTime selects that box; any other index
            // sends false.
            bool isCheckBoxAddToTime = cb.Index.ToString() == "AddToTime";
            model.ChangeCheckboxValue(isCheckBoxAddToTime, isChecked);
        }
    }
}
