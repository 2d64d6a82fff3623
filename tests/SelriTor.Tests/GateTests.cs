/*
 * Exercises the gate screen, which lists the gates reachable through the user's agreements. On
 * Open, the backend sends an open command to every camera of the chosen gate. Each command
 * recorded in Store.GateCommands carries the camera and the role that asked. The failure theory
 * covers two cases: no network, and an agreement that lost access after the list was shown. In
 * both, nothing reaches Store.GateCommands, an error popup names the reason and the Open button is
 * enabled again.
 */
using System.Linq;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Essentials;
using Xunit;

namespace SelriTor.Tests
{
    public class GateTests : AppTest
    {
        const string RoleId = "0b6f3a52-8c1d-4e7a-9f20-3d4c5b6a7e81";

        /// <summary>Logs in through the login page and opens the gates from the menu, once they are listed.</summary>
        OpenGateViewModel OpenGates()
        {
            var vm = (OpenGateViewModel)OpenFromMenu<OpenGate>().BindingContext;
            // Gates stays null until the first load completes.
            Wait(() => vm.Gates != null);
            return vm;
        }

        [Fact]
        public void OpeningAGate_SendsTheOpenCommandToEachOfItsCameras()
        {
            var vm = OpenGates();
            var gate = Assert.Single(vm.Gates);
            Assert.Equal("Sentrum P-hus entrance", gate.agreementDescription);

            // The gate's Open button passes the gate itself.
            gate.command.Execute(gate);
            // Two commands are expected because the seeded gate has two cameras, 81 and 82,
            // checked in that order below.
            Wait(() => Store.GateCommands.Count == 2);

            Assert.Equal(new[] { 81, 82 }, Store.GateCommands.Select(c => c.CameraId));
            Assert.All(Store.GateCommands, c => Assert.Equal(RoleId, c.UserRoleId));
            // The button is re-enabled only after the request finishes, so the test waits for it.
            Wait(() => gate.IsOpenButtonEnabled);
            Assert.False(vm.IsErrorPopupView);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AGateThatCannotBeOpened_ShowsWhy(bool offline)
        {
            var vm = OpenGates();
            var gate = vm.Gates.Single();
            string expected;
            if (offline)
            {
                Connectivity.NetworkAccess = NetworkAccess.None;
                expected = SelriTorResource.NoInternetAvailable;
            }
            else
            {
                // The agreement that gives access to the gate ended after the list was shown.
                lock (Store)
                {
                    // The change is made under the Store's lock while the app is running, as the
                    // other tests here do for each mutation.
                    Store.Agreements.Single(a => a.Id == 101).StatusId = 6;
                }
                expected = SelriTorResource.OpenGateError;
            }
            try
            {
                gate.command.Execute(gate);
                Wait(() => vm.IsErrorPopupView);
            }
            finally
            {
                // Restored in finally so a failed wait does not leave later tests without a
                // network.
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }

            Assert.Equal(expected, vm.AlertMessage);
            Assert.Contains(expected, Headless.Host.Describe());
            Assert.Empty(Store.GateCommands);
            Assert.True(gate.IsOpenButtonEnabled);
        }
    }
}
