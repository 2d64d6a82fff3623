/*
 * Builds a view model from the given company agreement and vehicle flag, binds the page to it, and
 * passes each checkbox change to that view model.
 */
using System;
using SelriTor.Controls;
using SelriTor.Models;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddToAgreementCompanyUser : ContentPage
    {
        AddToAgreementCompanyUserViewModel model = null;

        public AddToAgreementCompanyUser(CompanyAgreementModel companyAgreement, bool IsVehicle)
        {

            InitializeComponent();

            model = new AddToAgreementCompanyUserViewModel(companyAgreement, IsVehicle);

            BindingContext = model;

        }

        void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            CustomCheckBox cb = sender as CustomCheckBox;

            bool isChecked = cb.IsChecked;
            // Only an Index whose text is exactly "AddToTime" gives true; every other checkbox
            // reports false with its checked state.
            bool AddToTime = cb.Index.ToString() == "AddToTime";

            model.ChangeCheckboxValue(AddToTime, isChecked);



        }
    }
}
