/*
 * The test walks the language pickers through their visual tree. All flattens a page's logical
 * children, Radio finds a radio button by the exact text of a label inside it, and Choose ticks
 * that button and runs the page's one command-bearing button. One test covers the first-start
 * picker and checks the login text and the stored preference. The other opens the dashboard picker
 * over a logged-in session, waits for the backend user record to change, then checks the
 * translated pages and the preference.
 */
using System.Collections.Generic;
using System.Linq;
using SelriTor.APIServices;
using SelriTor.Headless;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class LanguageTests : AppTest
    {
        [Fact]
        public void FirstStart_EachLanguageShowsTicked_ChoosingBokmal_OpensLoginInNorwegian()
        {
            Start();
            var page = Shown<Language>();
            // Bokmål is preselected; each language ticks on its own.
            Assert.Equal(new[] { false, true, false }, All(page).OfType<RadioButton>().Select(r => r.IsChecked));
            // The boolean arrays follow the depth-first order that All yields, so the middle entry
            // is the second radio button in the tree.
            Radio(page, "Norwegian Nynorsk").IsChecked = true;
            Assert.Equal(new[] { false, false, true }, All(page).OfType<RadioButton>().Select(r => r.IsChecked));

            Choose(page, "Norwegian Bokmål");
            Assert.True(Radio(page, "Norwegian Bokmål").IsChecked);
            var login = Shown<LoginPage>();
            Assert.Contains("LOGG INN", Host.Describe(login));
            // The choice is stored under "LangSelection", the key other tests seed before Start to
            // skip the picker.
            Assert.Equal("nb-NO", Helper.GetUserData("LangSelection"));
        }

        [Fact]
        public void ChangingTheLanguageFromTheSettings_ShowsTheMainPageInIt_AndTheBackendStoresIt()
        {
            // Seeding English first makes the English flag true at the check below, so the switch
            // to Bokmål has a real change to store.
            Helper.AddPreferencesData("LangSelection", "en-US");
            // Logging in through the service before Start means the start finds a session and
            // shows the parking history instead of login.
            Assert.True(SelriTorService.DoLoginIn("ola.nordmann@example.com", "Parking123!").Result.success);
            Start();
            Shown<ParkingSessionHistory>();
            // As the notification settings' language entry does.
            App.MasterDetailPage.Detail = new NavigationPage(new DashLangSelection());
            var page = Shown<DashLangSelection>();
            Assert.True(((DashLangViewModal)page.BindingContext).English);

            Choose(page, "Norwegian Bokmål");
            // The save may not have reached the store when the command returns, so the user record
            // is polled.
            Wait(() => Store.UserOfEmail("ola.nordmann@example.com").Language == "nb-NO");
            Assert.Contains("Økthistorikk", Host.Describe(Shown<ParkingSessionHistory>()));
            Assert.Contains("Velkommen Ola Nordmann", Host.Describe(App.MasterDetailPage.Flyout));
            Assert.Equal("nb-NO", Helper.GetUserData("LangSelection"));
        }

        /// <summary>Ticks the language whose label is shown, and taps Save.</summary>
        static void Choose(Page page, string language)
        {
            Radio(page, language).IsChecked = true;
            // Single throws unless exactly one button on the page has a Command, so Save is found
            // by that and not by its text.
            All(page).OfType<Button>().Single(b => b.Command != null).Command.Execute(null);
        }

        static RadioButton Radio(Page page, string language)
        {
            // Single throws unless exactly one radio button holds a label with this exact text.
            // The cast assumes each button's Content is an Element.
            return All(page).OfType<RadioButton>().Single(r => All((Element)r.Content).OfType<Label>().Any(l => l.Text == language));
        }

        static IEnumerable<Element> All(Element element)
        {
            // The element comes first, then each logical child's subtree in order, which gives a
            // depth-first pre-order walk.
            return new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(All));
        }
    }
}
