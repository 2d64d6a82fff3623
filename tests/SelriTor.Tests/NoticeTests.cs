/*
 * The test replaces LocalNotificationCenter.Current with a recording NotificationService and feeds
 * push payloads through the host in two app states. While the app is in front, the payload's title
 * and body become an alert and one vibration. After SendSleep they become a local notification and
 * no new alert appears. Tapping that notification shows it as an alert and removes it from the
 * tray.
 */
using System.Collections.Generic;
using Plugin.LocalNotification;
using SelriTor.Headless;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class NoticeTests : AppTest
    {
        [Fact]
        public void PushMessageShownAsAlertInFront_OrAsLocalNotificationAsleep_TappingItShowsItAgain()
        {
            var tray = new NotificationService();
            // The recording tray is installed before Start, so every notification the app posts
            // lands in it.
            LocalNotificationCenter.Current = tray;
            Helper.AddPreferencesData("LangSelection", "en-US");
            Start();
            Shown<LoginPage>();

            // A push message while the app is in front: an alert.
            var vibrations = Vibration.Count;
            // The vibration count read just before this is a baseline, so only the one added
            // vibration is asserted.
            Host.ReceivePush(new Dictionary<string, object> { ["title_loc_args"] = "Parking", ["body_loc_args"] = "Your parking ends in 10 minutes" });
            Wait(() => Host.Alerts.Count == 1);
            Assert.Equal(("Parking", "Your parking ends in 10 minutes"), (Host.Alerts[0].Title, Host.Alerts[0].Message));
            Assert.Equal(vibrations + 1, Vibration.Count);

            // One while it sleeps: a local notification.
            Application.Current.SendSleep();
            Host.ReceivePush(new Dictionary<string, object> { ["title_loc_args"] = "Charging", ["body_loc_args"] = "Your car is charged" });
            // Queued work is flushed before the tray is read, instead of waiting on a condition.
            Host.RunPending();
            var notice = Assert.Single(tray.Shown);
            Assert.Equal(("Charging", "Your car is charged"), (notice.Title, notice.Description));
            // The alert count stays at one, so the push received while asleep added no alert.
            Assert.Single(Host.Alerts);

            tray.Tap(notice);
            Wait(() => Host.Alerts.Count == 2);
            Assert.Equal(("Charging", "Your car is charged"), (Host.Alerts[1].Title, Host.Alerts[1].Message));
            Assert.Empty(tray.Shown);
        }
    }
}
