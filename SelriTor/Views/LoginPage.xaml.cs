/*
 * Code-behind for the login page that checks the user name when its entry loses focus, setting an
 * error message and flag on the bound LoginViewModel.
 */
using SelriTor.ViewModels;
using SelriTor.Resources;
using SelriTor.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        void UserName_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            try
            {
                LoginViewModel vm = BindingContext as LoginViewModel;
                // If the binding context is not a LoginViewModel or the sender is not an Entry,
                // the null dereference throws and is caught below.
                var username = (sender as Xamarin.Forms.Entry).Text;
                if (!string.IsNullOrWhiteSpace(username))
                {
                    if (Helper.IsValidEmail(username.Trim()))
                    {
                        // Only the flag is cleared; UserNameErrorMsg keeps its previous text.
                        vm.IsUserNameErrorMsg = false;
                    }
                    else
                    {
                        vm.UserNameErrorMsg = SelriTorResource.InvalidUsername;
                        vm.IsUserNameErrorMsg = true;
                    }
                }
                else
                {
                    vm.UserNameErrorMsg = SelriTorResource.UserNameErroMsg;
                    vm.IsUserNameErrorMsg = true;
                }
            }
            catch (System.Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
    }
}
