/*
 * Keeps spaces out of the license plate entry as the user types, and gives any
 * PersonalInfoViewModel set as binding context a command that unfocuses all five entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelriTor.ViewModels.Booking.Controls;

namespace SelriTor.Views.Booking.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalInfoControl : ContentView
    {
        public PersonalInfoControl()
        {
            InitializeComponent();

            LicensePlateEntry.TextChanged += (sender, args) =>
            {
                Entry entry = sender as Entry;

                if (entry is null)
                {
                    return;
                }

                if (args?.NewTextValue is null)
                {
                    return;
                }

                // Writing back only when spaces were removed stops recursion, since setting Text
                // raises TextChanged again; "AB 12" becomes "AB12", and that second event changes
                // nothing.
                string text = args.NewTextValue.Replace(" ", string.Empty);

                if (text != args.NewTextValue)
                {
                    entry.Text = text;
                }
            };
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Runs on each binding context change, so a replacement view model also receives the
            // command.
            if (propertyName == nameof(BindingContext))
            {
                if (BindingContext is PersonalInfoViewModel viewModel)
                {
                    // Replaces any command the view model already held.
                    viewModel.OnEntriesHideShow = new Command(() =>
                    {
                        EmailEntry.Unfocus();
                        NameEntry.Unfocus();
                        SurnameEntry.Unfocus();
                        LicensePlateEntry.Unfocus();
                        PhoneNumberEntry.Unfocus();
                    });
                }
            }
        }
    }
}
