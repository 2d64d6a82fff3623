/*
 * Covers the charging flow from the side menu: zones and charger groups, a charger's card
 * selection page, and the reserve payment. It continues through the live status page with its
 * price chart, stopping, receipts and the sessions list. Other tests cover refusals when a charger
 * is not ready, the zone search, and charging tags. OpenCharging and ChooseCharger bring a test to
 * the card selection page for one charger, which the store already holds as a new charging
 * session, and Reserve presses Pay now. Changes the tests make to Store are done inside lock
 * (Store).
 */
using System;
using System.Linq;
using System.Net.Http;
using DataPoint = OxyPlot.DataPoint;
using IPlotModel = OxyPlot.IPlotModel;
using OxyPlot.Axes;
using OxyPlot.Series;
using SelriTor.Headless;
using SelriTor.Models.Charging;
using SelriTor.Resources;
using SelriTor.Server;
using SelriTor.ViewModels;
using SelriTor.ViewModels.Charging;
using SelriTor.Views;
using SelriTor.Views.Charging;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SelriTor.Tests
{
    public class ChargingTests : AppTest
    {
        /// <summary>Logs in (Ola unless told) and opens the charging entry of the side menu: the zones and their charger groups.</summary>
        ChargerGroupListViewModel OpenCharging(string email = "ola.nordmann@example.com", string password = "Parking123!")
        {
            // Waits for the zone list and the end of loading, so callers can read ChargerView at
            // once.
            var groups = (ChargerGroupListViewModel)OpenFromMenu<ChargerGroupList>(email, password).BindingContext;
            Wait(() => groups.ChargerView != null && !groups.IsBusy);
            return groups;
        }

        /// <summary>Chooses the zone, then the charger: the card selection page for its new charging session.</summary>
        CardSelectionPageViewModel ChooseCharger(ChargerGroupListViewModel groups, int chargerId)
        {
            // The test expects exactly one zone, and Single fails otherwise.
            var zone = groups.ChargerView.Single();
            zone.GoToChargerListPage.Execute(zone);
            var list = (ChargerListViewModel)Shown<ChargerList>().BindingContext;
            Wait(() => list.AllChargerList != null && !list.IsBusy);
            var charger = list.AllChargerList.Single(c => c.Id == chargerId);
            charger.GoToChargerStartPage.Execute(charger);
            var vm = Shown<CardSelectionPage>().viewModel;
            // Cards is awaited because it is filled after the page is shown.
            Wait(() => vm.Cards != null);
            return vm;
        }

        static void Reserve(CardSelectionPageViewModel vm)
        {
            // Clears any popup left from an earlier attempt first, so a later Wait on
            // IsErrorPopupView only succeeds on the popup this press raises.
            vm.IsErrorPopupView = false;
            vm.PayNowCommand.Execute(null);
        }

        [Fact]
        public void StartOnAMarketPricedCharger_FollowTheStatusAndChart_StopAndSeeTheSessionAndReceipt()
        {
            var groups = OpenCharging();
            Assert.Contains("Ladeparken", Host.Describe());
            var pay = ChooseCharger(groups, 603);
            Assert.Equal("LP-B1", pay.Title);
            // Choosing the charger has already created the session, before any payment.
            var session = Store.ChargingSessions.Single();
            Assert.Equal(603, session.ChargerId);

            // The charger is ready, but the card payment of the reserve stays unpaid until the provider takes it.
            Reserve(pay);
            Wait(() => pay.IsErrorPopupView);
            Assert.Equal(SelriTorResource.TransactionFailed, pay.AlertMessage);
            Assert.Null(session.Started);
            // The latest charging transaction naming this session is the reserve, for 500.
            var reserve = Store.Transactions.Last(t => t.IsCharging && t.Ids.Contains(session.Id));
            Assert.Equal(500m, reserve.Amount);
            // Once it is marked paid, the second press starts the session and opens the status
            // page.
            Store.MarkPaid(reserve.Id);
            Reserve(pay);
            var status = (ChargingStatusViewModel)Shown<ChargingStatus>().BindingContext;
            Assert.NotNull(session.Started);
            Wait(() => status.SessionStatus != null);
            var prices = status.SessionStatus.PowerMarketPrices;
            // The chart checks below count its points against these prices.
            Assert.True(prices.Count >= 4);

            // Half an hour on, the page's next poll shows what the charger reports.
            lock (Store)
                session.Started = session.Started.Value.AddMinutes(-30);
            // Moving Started half an hour back makes the session 30 minutes old. Each check of the
            // condition calls Host.Advance by one refresh interval and only compares its result
            // with zero, so the call runs before ChargedKWH is read. The wait ends once the polled
            // status reports more than 20 kWh.
            Wait(() => Host.Advance(TimeSpan.FromMilliseconds(Utility.Constants.Constants.RefreshTimeInMilisecond)) >= 0 && status.ChargedKWH > 20);
            Assert.Contains("LP-B1", Host.Describe());
            // The page shows the total in N2 format for the current culture, followed by NOK.
            Assert.Contains(status.TotalPrice.ToString("N2") + " NOK", Host.Describe());

            // The chart, drawn at the first load: the market prices of the session's hours on a time axis.
            var chart = status.PriceData;
            ((IPlotModel)chart).Update(true);
            // Update(true) on the IPlotModel makes OxyPlot compute the series' data ranges, which
            // MinX and MaxY read; without it they are not yet computed. The chart must hold
            // exactly one series, a line.
            var line = Assert.IsType<LineSeries>(Assert.Single(chart.Series));
            Assert.Equal(prices.Count, line.ItemsSource.Cast<DataPoint>().Count());
            // The line starts at the earliest price's start time, converted to OxyPlot's double
            // axis value, and its highest point is the highest NOK price.
            Assert.Equal(DateTimeAxis.ToDouble(prices.Min(p => p.FromTime)), line.MinX);
            Assert.Equal((double)prices.Max(p => p.PriceNOK), line.MaxY);
            Assert.IsType<DateTimeAxis>(chart.DefaultXAxis);

            // Stopping must show the two-button layout, record Finished, and set the app's flag to
            // stop checking.
            status.StopChargingSession.Execute(null);
            Wait(() => status.TwoBtnLayout);
            Assert.NotNull(session.Finished);
            Assert.True(App.StopCheckingCharging);
            Assert.Contains(SelriTorResource.PrintReceipts, Host.Describe());

            status.PrintAllReceipt.Execute(null);
            Wait(() => Browser.Opened.Count == 1);
            // The receipt is fetched from the address the app opened in the browser. It shows the
            // total with the invariant culture's dot and two decimals, unlike the page's N2.
            string receipt = new HttpClient().GetStringAsync(Browser.Opened[0]).GetAwaiter().GetResult();
            Assert.Contains("LP-B1", receipt);
            Assert.Contains(status.TotalPrice.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " NOK", receipt);

            // The charging sessions list (no menu entry or command opens it; shown as the app shows its pages):
            // the session's card opens on a tap.
            App.MasterDetailPage.Detail = new NavigationPage(new ChargingSessions());
            var sessions = (ChargingSessionsViewModel)Shown<ChargingSessions>().BindingContext;
            Wait(() => sessions.ChargeSession != null);
            var item = Assert.Single(sessions.ChargeSession);
            Assert.Equal("LP-B1", item.ChargerCode);
            // The last CollectionView on the page is taken as the sessions list. A card is built
            // from its item template and bound to the list's only item, as the list would do for a
            // row.
            var list = Descendants(Host.CurrentPage).OfType<CollectionView>().Last();
            var card = (View)list.ItemTemplate.CreateContent();
            card.BindingContext = list.ItemsSource.Cast<ChargerSessionViewModel>().Single();
            // Before the tap the card does not show the start date; after the first tap
            // recognizer's command runs, it does.
            Assert.DoesNotContain(item.StartDateString, Describe(card));
            var tap = Descendants(card).OfType<View>().SelectMany(v => v.GestureRecognizers).OfType<TapGestureRecognizer>().First();
            tap.Command.Execute(tap.CommandParameter);
            Assert.Contains(item.StartDateString, Describe(card));
        }

        static string Describe(View view)
        {
            // Host.Describe takes a page, so a lone view is wrapped in a new ContentPage to be
            // described.
            var page = new ContentPage { Content = view };
            return Host.Describe(page);
        }

        /// <summary>
        /// Each case makes the chosen charger unready: 602 needs no change to be unplugged, while
        /// 601 gets another user's running session or is switched off. The message is passed by
        /// name because attribute arguments must be constants and the resource strings are
        /// properties; it is read by reflection below.
        /// </summary>
        [Theory]
        [InlineData("unplugged", 602, nameof(SelriTorResource.ChargerConnectToCar))]
        [InlineData("busy", 601, nameof(SelriTorResource.ChargerBusy))]
        [InlineData("disabled", 601, nameof(SelriTorResource.ChargingError))]
        public void ChargerNotReady_ShowsTheCodesMessage_AndTakesNoPayment(string state, int chargerId, string message)
        {
            var pay = ChooseCharger(OpenCharging(), chargerId);
            // The price per kWh and the start fee, added up.
            Assert.Contains("Total price: 8.5 NOK", Host.Describe());
            var session = Store.ChargingSessions.Single();
            lock (Store)
            {
                // Meanwhile at the charger: another user starts on it, or it is switched off.
                if (state == "busy")
                    Store.ChargingSessions.Add(new ChargingSession { Id = Store.NextId(), UserRoleId = "2d8b5c74-ae3f-4a9c-b142-5f6e7d8c9a03", ChargerId = chargerId, Paid = true, Created = DateTime.Now, Started = DateTime.Now, Hash = "h" });
                if (state == "disabled")
                    Store.ChargingZones.Single().ChargerGroups.SelectMany(g => g.Chargers).Single(c => c.Id == chargerId).Enabled = false;
            }

            // The press must fail with the case's message, stay on the card selection page, create
            // no charging transaction and leave the session unstarted.
            Reserve(pay);
            Wait(() => pay.IsErrorPopupView);
            // GetValue(null) reads the static resource property named by the case.
            Assert.Equal(typeof(SelriTorResource).GetProperty(message).GetValue(null), pay.AlertMessage);
            Assert.IsType<CardSelectionPage>(Host.CurrentPage);
            Assert.DoesNotContain(Store.Transactions, t => t.IsCharging);
            Assert.Null(session.Started);
        }

        [Fact]
        public void ASearchClearedAgain_StaysClearedWhenTheListRefreshes()
        {
            var groups = OpenCharging();
            // The search box is looked up by its x:Name on the current page.
            var search = ((Page)Host.CurrentPage).FindByName<Entry>("SearchList");
            search.Text = "nowhere";
            // A term that matches no zone empties the list, and clearing it brings back the one
            // zone.
            Wait(() => groups.ChargerView.Count == 0);
            search.Text = "";
            Wait(() => groups.ChargerView.Count == 1);

            // The refresh must keep the cleared filter, so the list still holds its one zone.
            Run(groups.RefreshItemCommand);
            Wait(() => !groups.IsBusy);
            Assert.Single(groups.ChargerView);
        }

        [Fact]
        public void Tags_InfoFirst_ThenAddWithTheCheckedMistakes_AndRemove()
        {
            // Kari has no charging tag: the tags entry shows the tag info, which leads on to add one.
            OpenCharging("kari.admin@company.example", "Company123!").GoToChargingTags.Execute(null);
            // A user with no tags sees the tag info page first, and its own command then opens the
            // tags page.
            var info = (ChargerTagInfoViewModel)Shown<ChargerTagInfo>().BindingContext;
            info.GoToChargingTags.Execute(null);
            var page = Shown<ChargerTags>();
            var tags = (ChargerTagsViewModel)page.BindingContext;
            // NoData on screen shows the tag list loaded empty.
            Wait(() => Host.Describe().Contains(SelriTorResource.NoData));

            // Expanding opens the add form, where a description without a serial number must give
            // the missing-serial error.
            tags.ExpandCollapseSerial.Execute(null);
            tags.SerialDescription.Text = "Car";
            // The list loads in the background, and a tap while it loads is ignored: the user taps again.
            Wait(() => { tags.SaveTag.Execute(null); return tags.AddSerialError == SelriTorResource.ChargingTagErrorAddSerialNo; });
            Assert.Contains(SelriTorResource.ChargingTagErrorAddSerialNo, Host.Describe());

            // Ola's key ring tag, typed in lower case with a space.
            tags.SerialNumber.Text = "04a2 b3c4";
            tags.SerialDescription.Text = "Car";
            tags.SaveTag.Execute(null);
            // The typed serial matches the stored 04A2B3C4 once upper-cased and stripped of
            // spaces. It therefore counts as existing, and the store keeps its single tag.
            Wait(() => tags.AddSerialError == SelriTorResource.ChargingTagExistsError && !tags.LocalIsBusy);
            Assert.Single(Store.ChargingTags);

            tags.ExpandCollapseSerial.Execute(null);
            tags.ExpandCollapseSerial.Execute(null);
            // Spaces in the serial and around the description are removed on saving: 11 22 33 is
            // stored as 112233, with the comment Car.
            tags.SerialNumber.Text = "11 22 33";
            tags.SerialDescription.Text = " Car ";
            tags.SaveTag.Execute(null);
            Wait(() => tags.ChargerTags?.Count == 1 && !tags.LocalIsBusy);
            // The new tag is active, and it belongs to the user's first role, compared through
            // ToString.
            var added = Store.ChargingTags.Single(t => t.IdTag == "112233");
            Assert.True(added.Active);
            Assert.Equal("Car", added.Comment);
            Assert.Equal(Store.UserOfEmail("kari.admin@company.example").Roles[0].UserRoleId, added.UserRoleId.ToString());
            // A successful save collapses the add form again.
            Assert.False(tags.ExpandedSerial);
            var list = (StackLayout)page.FindByName("TagList");
            Wait(() => Host.Describe().Contains("112233"));

            // Removed through the card's Delete, confirmed in the decision box.
            var delete = Descendants(list.Children.Single()).OfType<View>().SelectMany(v => v.GestureRecognizers).OfType<TapGestureRecognizer>().Single();
            delete.Command.Execute(delete.CommandParameter);
            Assert.True(tags.DecisionBoxVisible);
            tags.CmdDecisionYes.Execute(null);
            Wait(() => tags.ChargerTags.Count == 0 && !tags.LocalIsBusy);
            // Deleting deactivates the tag rather than removing its record, and the other tag
            // stays active.
            Assert.False(added.Active);
            Assert.True(Store.ChargingTags.Single(t => t.IdTag == "04A2B3C4").Active);
        }
    }
}
