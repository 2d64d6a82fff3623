/*
 * Constructing this page stores null as UserData, then makes a new login page the app's root.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Utility;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogOut : ContentPage
    {
        public LogOut()
        {
            InitializeComponent();
            Helper.AddPreferencesData("UserData", null);
            // Replacing MainPage drops the old navigation stack, so Back can't reach earlier
            // pages.
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }
    }
}
