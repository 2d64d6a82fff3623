/*
 * Tests the notification settings page against the backend store: one test checks that stored
 * values are shown and that ticking or unticking a checkbox updates the user's record in the
 * store; the other stops the backend after login and checks that the page stays open and a change
 * shows the update error.
 */
using System;
using SelriTor.Resources;
using SelriTor.ViewModels;
using SelriTor.Views;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class NotificationTests : AppTest
    {
        [Fact]
        public void TheSettingsAreReadAndAChangeIsStored()
        {
            var ola = Store.UserOfEmail("ola.nordmann@example.com");
            // Set before the page opens, so the email checkbox must start unchecked from the
            // stored value.
            ola.AllowEmail = false;
            var page = OpenFromMenu<NotificationSettings>(ola.Email, ola.Password);
            var vm = (NotificationSettingsViewModal)page.BindingContext;
            Wait(() => vm.AllowNotification && vm.HasMobileNotification);
            Assert.False(page.FindByName<CheckBox>("EmailNotify").IsChecked);
            // The loaded values tick a checkbox, which sends them back once; that lands before the user's change.
            Headless.Host.RunUntil(() => false, TimeSpan.FromSeconds(1));

            page.FindByName<CheckBox>("EmailNotify").IsChecked = true;
            Wait(() => ola.AllowEmail);
            page.FindByName<CheckBox>("MobileNotify").IsChecked = false;
            Wait(() => !ola.AllowNotification);
            // Unticking the mobile box must not undo the earlier email change.
            Assert.True(ola.AllowEmail);
            Assert.False(vm.IsErrorPopupView);
        }

        [Fact]
        public void WithTheServiceDown_ThePageStaysOpen_AndAChangeShowsItFailed()
        {
            LogIn("ola.nordmann@example.com", "Parking123!");
            // Stopped after logging in, so only the settings calls fail.
            StopBackend();
            var page = TapMenu<NotificationSettings>();
            // Gives the failed load a second to run; the page must still be the current one
            // afterwards.
            Headless.Host.RunUntil(() => false, TimeSpan.FromSeconds(1));
            Assert.Same(page, Headless.Host.CurrentPage);

            var vm = (NotificationSettingsViewModal)page.BindingContext;
            page.FindByName<CheckBox>("EmailNotify").IsChecked = true;
            Wait(() => vm.IsErrorPopupView);
            Assert.Equal(SelriTorResource.SettingUpdateError, vm.AlertMessage);
        }
    }
}
