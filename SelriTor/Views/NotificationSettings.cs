/*
 * A settings page that passes checkbox changes to its bound view model and can swap the app's
 * detail page to language selection.
 */
using System;
using OxyPlot.Xamarin.Forms;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettings : ContentPage
    {
        NotificationSettingsViewModal model;
        public NotificationSettings()
        {
            InitializeComponent();
            model = new NotificationSettingsViewModal();
            // Setting the view model as binding context lets the page's bindings resolve against
            // it.
            BindingContext = model;
        }

        public void UpdateSettings(object sender, CheckedChangedEventArgs e)
        {
            // Forwards the event unchanged to the view model.
            model.UpdateSettings(sender, e);
        }

        public void GotToLanguageSeslection(object sender, EventArgs e)
        {
            // Assigns a new navigation stack rather than pushing, so back navigation will not
            // return here.
            App.MasterDetailPage.Detail = new NavigationPage(new DashLangSelection());
        }
    }
}
