using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FirstStartAsksForTheLanguage_ThenLoginOpensWithIt()
        {
            Start();
            Shown<Language>();

            Helper.AddPreferencesData("LangSelection", "nb-NO");
            Start();
            var login = Shown<LoginPage>();
            Assert.Contains("LOGG INN", Headless.Host.Describe(login).ToUpperInvariant());
        }
    }
}
