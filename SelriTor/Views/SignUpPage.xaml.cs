/*
 * Code-behind for the sign-up page: it formats the contact number as the user types and checks the
 * email, contact, password and address fields when each loses focus. Each focus handler reads the
 * field's text and sets an error message and a visibility flag on the page's SignUpViewModel. The
 * handlers rely on BindingContext already being a SignUpViewModel before any field loses focus.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.ViewModels;
using SelriTor.Utility;
using SelriTor.Controls;
using SelriTor.Resources;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpPage : ContentPage
    {
        public SignUpPage()
        {
            // Builds the controls declared in XAML and hooks up the handlers below, so it must run
            // before the page is shown.
            InitializeComponent();
        }
        /// <summary>
        /// Inserts dashes into the contact number while the user types.
        /// </summary>
        /// <param name="sender">Entry control.</param>
        /// <param name="args">Arguments passed to the contact entry.</param>
        private void UserContact_TextChanged(object sender, TextChangedEventArgs args)
        {
            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                // Deletions return early; otherwise backspacing "555-" to "555" would add the dash
                // straight back.
                if (args.OldTextValue != null && args.NewTextValue.Length < args.OldTextValue.Length)
                    return;

                string text = args.NewTextValue;


                // Typing "555" gives length 3 and becomes "555-". Typing on to "555-123" gives
                // length 7 and becomes "555-123-". Setting Text raises TextChanged again at
                // lengths 4 and 8, which fall to the else branch.
                if (text.Length == 3)
                {
                    Entry entry = (Entry)sender;
                    entry.Text = entry.Text + "-";
                }
                else if (text.Length == 7)
                {
                    Entry entry = (Entry)sender;
                    entry.Text = entry.Text + "-";
                }
                else
                {

                    ((Entry)sender).Text = args.NewTextValue;
                }

            }
        }

        private void UserEmai_Unfocused(object sender, FocusEventArgs e)
        {
            // With `as`, any other BindingContext type gives null, so the property sets below need
            // a SignUpViewModel.
            var viewmodel = BindingContext as SignUpViewModel;
            string email = ((Entry)sender).Text;
            // Whitespace-only input counts as empty and gets the missing-email message, not the
            // format message.
            if (!string.IsNullOrWhiteSpace(email))
            {
                // Trimming first means leading or trailing spaces alone don't fail the format
                // check.
                if (Helper.IsValidEmail(email.Trim()))
                {
                    viewmodel.IsUserEmailErrorMsg = false;
                }
                else
                {
                    viewmodel.UserEmailErrorMsg = SelriTorResource.InvalidEmailFormat;
                    viewmodel.IsUserEmailErrorMsg = true;
                }
            }
            else
            {
                viewmodel.UserEmailErrorMsg =  SelriTorResource.EmailErrorMsg;
                viewmodel.IsUserEmailErrorMsg = true;
            }
        }

        private void UserContact_Unfocused(object sender, FocusEventArgs e)
        {
            var viewModel = BindingContext as SignUpViewModel;
            var text = ((Entry)sender).Text;
            // Unlike the email check, whitespace-only text counts as entered here and goes to the
            // format check after trimming.
            if (!string.IsNullOrEmpty(text))
            {
                var Res = Helper.IsPhoneValue(text.Trim());
                if (!Res)
                {
                    viewModel.IsUserContactErrorMsg = true;
                    viewModel.ContactErrorMsg = SelriTorResource.InvalidPhoneFormat;
                }
                else
                {
                    viewModel.IsUserContactErrorMsg = false;
                }
            }
            else
            {
                viewModel.IsUserContactErrorMsg = true;
                viewModel.ContactErrorMsg = SelriTorResource.PhoneErrorMsg;
            }

        }

        private void Password_Unfocused(object sender, FocusEventArgs e)
        {
            var viewmodel = BindingContext as SignUpViewModel;
            // Only non-blank passwords reach the view model's PasswordCheck for further rules.
            if (string.IsNullOrWhiteSpace(((Entry)sender).Text))
            {
                viewmodel.PasswordErrorMsg = SelriTorResource.PasswordErrorMessage;
                viewmodel.IsPasswordErrorMsg = true;
            }
            else
            {
                viewmodel.PasswordCheck();
            }
        }

        private void Address_Unfocused(object sender, FocusEventArgs e)
        {
            var viewmodel = BindingContext as SignUpViewModel;
            // IsAddresVisiable being true shows the address error, and whitespace-only text counts
            // as filled.
            if (!string.IsNullOrEmpty(((Entry)sender).Text))
            {
                viewmodel.IsAddresVisiable = false;
            }
            else
            {
                viewmodel.IsAddresVisiable = true;
                viewmodel.AddressErrorMsg =SelriTorResource.AddressMsg;
            }
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            
        }
    }
}
