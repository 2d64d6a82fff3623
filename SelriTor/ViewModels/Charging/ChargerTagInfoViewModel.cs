/*
 * A view model that exposes two bindable commands, each built on first access and reused
 * afterwards. One opens a fixed terms-of-service page in the system-preferred browser with a
 * visible title and custom toolbar and control colors. The other replaces the master-detail page's
 * detail with a new navigation page rooted at ChargerTags. Both send any exception to
 * Helper.GlobalErrorTrashing.
 */
using System;
using System.Drawing;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelriTor.Utility;
using SelriTor.Views.Charging;

namespace SelriTor.ViewModels.Charging
{
    public class ChargerTagInfoViewModel : BaseViewModel
    {
        public ChargerTagInfoViewModel()
        {

        }
        /// <summary>
        /// Stays null until CommandURL1 is first read, so every binding receives the same Command
        /// instance.
        /// </summary>
        Xamarin.Forms.Command commandURL1;
        public Xamarin.Forms.Command CommandURL1
        {
            get
            {
                if (commandURL1 == null)
                {
                    commandURL1 = new Xamarin.Forms.Command(async () =>
                    {
                        try
                        {
                            var browserOptions = new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Show,
                                PreferredToolbarColor = Xamarin.Forms.Color.AliceBlue,
                                PreferredControlColor = Xamarin.Forms.Color.Violet
                            };
                            // Because the lambda is async and this call is awaited inside the try,
                            // a failure to open the browser reaches the catch.
                            await Browser.OpenAsync("https://www.chargingoperator.example/terms-of-service", browserOptions);

                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });


                }
                return commandURL1;
            }
        }

        Xamarin.Forms.Command goToChargingTags;
        public Xamarin.Forms.Command GoToChargingTags
        {
            get
            {
                if (goToChargingTags == null)
                {
                    goToChargingTags = new Xamarin.Forms.Command(() =>
                    {
                        try
                        {
                            // If building or assigning the page throws, the reset below is skipped
                            // and IsBusy stays true.
                            IsBusy = true;
                            // Assigning Detail swaps out the current detail and its navigation
                            // stack instead of pushing onto it.
                            App.MasterDetailPage.Detail = new Xamarin.Forms.NavigationPage(new ChargerTags(false));
                            IsBusy = false;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return goToChargingTags;
            }
        }
    }
}
