/*
 * Code-behind for a settings page that inserts dashes into a contact number as it is typed and
 * checks the email, phone and password entries when each loses focus. Results go onto the
 * SettingsViewModal found in BindingContext as an error message plus a flag. The constructor loads
 * the XAML before it reads that view model.
 */
using System;
using System.Collections.ObjectModel;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPage
    {
        public Settings()
        {
            InitializeComponent();
            GetSelectedGenderIndex();
        }

		public void GetSelectedGenderIndex()
		{
			try
			{
				// If BindingContext is not a SettingsViewModal, vm is null, and the exception is
				// passed to Helper.GlobalErrorTrashing.
				var vm = BindingContext as SettingsViewModal;
				ObservableCollection<GenderModel> observableCollection = vm.GenderItemSource;
				for (int i = 0; i < observableCollection.Count; i++)
				{
					_ = observableCollection[i].Gender == vm.Gender;
				}
			}
			catch (Exception ex)
			{
				Helper.GlobalErrorTrashing(ex);
			}
		}
		private void UserContact_TextChanged(object sender, TextChangedEventArgs args)
		{
			if (!string.IsNullOrWhiteSpace(args.NewTextValue))
			{
				// Deletions return early, so backspacing over a dash does not add it back.
				if (args.OldTextValue != null && args.NewTextValue.Length < args.OldTextValue.Length)
				{
					return;
				}

				string text = args.NewTextValue;
				// Typing "555" gives "555-", and then "555-123" gives "555-123-". Setting Text
				// raises this handler again with a length of 4 or 8, which falls to the else
				// branch.
				if (text.Length == 3)
				{
					var ent = (Entry)sender;
					ent.Text = ent.Text + "-";
					return;
				}
				else if (text.Length == 7)
				{
					var ent = (Entry)sender;
					ent.Text = ent.Text + "-";
					return;
				}
				else
				{
					var ent = (Entry)sender;
					ent.Text = args.NewTextValue;
				}
			}
		}

		private void UserEmai_Unfocused(object sender, FocusEventArgs e)
		{
			var vm = BindingContext as SettingsViewModal;
			string email = ((Entry)sender).Text;
			// A blank entry shows the required-field message, and a malformed one shows the format
			// message.
			if (!string.IsNullOrWhiteSpace(email))
			{
				var result = Helper.IsValidEmail(email.Trim());
				if (result == true)
				{
					vm.IsEmailErrorMsg = false;
				}
				else
				{
					vm.EmailErrormsg = SelriTorResource.InvalidEmailFormat;
					vm.IsEmailErrorMsg = true;
				}
			}
			else
			{
				vm.EmailErrormsg = SelriTorResource.EmailErrorMsg;
				vm.IsEmailErrorMsg = true;
			}
		}

		private void UserContact_Unfocused(object sender, FocusEventArgs e)
		{
			var vm = BindingContext as SettingsViewModal;

			string phone = ((Entry)sender).Text;
			// Whitespace-only input passes this check and is validated after trimming to an empty
			// string.
			if (!string.IsNullOrEmpty(phone))
			{
				var result = Helper.IsPhoneValue(phone.Trim());

				if (result == false)
				{
					vm.IsPhoneNoErrorMsg = true;
					vm.PhoneNoErrorMsg = SelriTorResource.InvalidPhoneFormat;
				}
				else
				{
					vm.IsPhoneNoErrorMsg = false;
				}
			}
			else
			{
				vm.IsPhoneNoErrorMsg = true;
				vm.PhoneNoErrorMsg = SelriTorResource.PhoneErrorMsg;
			}
		}

		private void Password_Unfocused(object sender, FocusEventArgs e)
		{
			var vm = BindingContext as SettingsViewModal;
			// Only non-blank passwords reach the view model's own PasswordCheck.
			if (string.IsNullOrWhiteSpace(((Entry)sender).Text))
			{
				vm.PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
				vm.IsPasswordErrorMsg = true;
			}
			else
			{
				vm.PasswordCheck();
			}
		}
    }
}
