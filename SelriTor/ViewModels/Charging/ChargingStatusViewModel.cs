/*
 * Drives the screen for a running charging session by polling the server and mirroring the
 * returned status into bindable properties. The constructor schedules a first load on the main
 * thread and then starts a repeating Device timer. Each tick calls Timeloop, which queues
 * GetChargingStatus again, and the app-wide App.StopCheckingCharging flag ends the polling once
 * the server reports the session as completed. GetChargingStatus builds its request from the
 * stored login data and uses localIsBusy to keep calls from overlapping, and the first load also
 * builds a price chart when market pricing is in use. Commands let the user stop the session,
 * refresh by hand, open a receipt in the browser or move to the session history page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Charging;
using SelriTor.Utility;
using SelriTor.Utility.Constants;
using SelriTor.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.ViewModels.Charging
{
    public class ChargingStatusViewModel : BaseViewModel
    {
        #region Private Fields
        private string icon;
        private string plugTypeName;
        private string kWCapacity;
        private string chargingIcon;
        private string title;
        private decimal totalPrice;
        private bool twoBtnLayout;
        private bool chargerStop;
        private bool showLoadButton;
        /// <summary>
        /// Re-entrancy guard for GetChargingStatus, kept apart from IsBusy because
        /// StopChargingSession sets IsBusy to true before it calls GetChargingStatus, so a check on
        /// IsBusy would make that refresh do nothing. It is cleared when a call finishes or throws.
        /// </summary>
        private bool localIsBusy;
        private decimal currentChargePercentage;
        private decimal currentChargingKw;
        private decimal chargedKWH;
        /// <summary>
        /// Replaced as a whole by BuildPriceChart rather than edited in place, so the PriceData
        /// setter's change notification makes the view pick up the new chart.
        /// </summary>
        private PlotModel _priceData;
        private bool _isMarketPrice;
        private Command stopChargingSession;
        private Command refreshStatusCommand;
        private Command closeErrorPopupCmd;
        private Command printAllReceipt;
        private Command moveToSessionPage;
        #endregion
        #region Public Properties
        /// <summary>
        /// Latest non-null response from the server, and null until the first successful load.
        /// PrintAllReceipt and MoveToSessionPage read SessionId and Hash from it.
        /// </summary>
        public ChargingStatusModel SessionStatus { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// The outer catch only sees exceptions thrown while scheduling the work. Anything thrown
        /// inside the async body is handled by the inner catch, because BeginInvokeOnMainThread
        /// does not surface it here.
        /// </summary>
        public ChargingStatusViewModel()
        {
            try
            {
                Device.BeginInvokeOnMainThread(
                async () =>
                    {
                        try
                        {
                            // Cleared before the first load so that a completed flag left by an
                            // earlier session does not stop the new timer on its first tick.
                            App.StopCheckingCharging = false;
                            this.ChargerStop = false;
                            this.ShowLoadButton = false;
                            // Awaited so the timer starts only after the first load has finished.
                            // If that load finds the session completed, StopCheckingCharging is
                            // already true and the first tick stops the timer.
                            await GetChargingStatus(true);
                            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.RefreshTimeInMilisecond),
                                    () =>
                                    {
                                        // Returning false from the StartTimer callback ends the
                                        // timer for good. GetChargingStatus sets this flag when
                                        // CompletedCharging comes back true.
                                        if (App.StopCheckingCharging)
                                            return false;
                                        return Timeloop();
                                    });
                        }
                        catch (System.Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                        }
                    });
            }
            catch (System.Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }
        #endregion
        #region Timer
        /// <summary>
        /// Queues a status fetch on the main thread and returns at once, so a slow request does not
        /// hold up the timer. Fetches that would overlap a running one are dropped by the
        /// localIsBusy check in GetChargingStatus.
        /// </summary>
        public bool Timeloop()
        {
            Device.BeginInvokeOnMainThread(
              async () =>
              {
                  try
                  {
                      await GetChargingStatus();
                  }
                  catch (System.Exception e)
                  {
                      Helper.GlobalErrorTrashing(e);
                  }
              });

            return true;// True = Repeat again, False = Stop the timer
        }
        #endregion
        #region Load API Data
        /// <summary>
        /// Fetches the session status and copies it into the bound properties, and only the
        /// constructor passes firstLoad as true to build the price chart. The guard gives four
        /// cases: with the network up and no call running, the request runs. With the network up
        /// and a call already in flight, it returns without doing anything. With the network down
        /// and no call running, it shows the no-internet popup. With the network down while a call
        /// is running, it returns silently.
        /// </summary>
        public async Task GetChargingStatus(bool firstLoad=false)
        {
            try
            {
                if (Helper.IsNetworkAvailablity() && !localIsBusy)
                {
                    IsBusy = true;
                    localIsBusy = true;
                    ShowLoadButton = true;
                    // The stored "UserData" JSON supplies the user id and role id sent with every
                    // status and stop request.
                    var user = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    UserDashboardApiRequest obj = new UserDashboardApiRequest();
                    obj.LoginUserId = user.data.id;
                    obj.LoginUserRoleId = user.loginUserRoleId;
                    var model = await SelriTorService.DoPostAsync<UserDashboardApiRequest, ChargingStatusModel>("api/Charging/GetChargingSessionStatus", obj);

                    // A null response leaves all properties as they were and only clears the busy
                    // flags below.
                    if (model != null)
                    {
                        this.SessionStatus = model;
                        // Each field is copied only when the server sent a value, so an omitted
                        // field keeps what the screen showed before instead of blanking it.
                        if (!string.IsNullOrEmpty(model.PlugTypeIcon))
                        {
                            this.Icon = model.PlugTypeIcon;
                        }
                        if (!string.IsNullOrEmpty(model.PlugTypeName))
                        {
                            this.PlugTypeName = model.PlugTypeName;
                        }
                        if (!string.IsNullOrEmpty(model.KWCapacity))
                        {
                            // Adds the unit for display, so "22" becomes "22 kW".
                            this.KWCapacity = model.KWCapacity + " kW";
                        }
                        if (!string.IsNullOrEmpty(model.ChargerCode))
                        {
                            this.Title = model.ChargerCode;
                        }
                        if (model.CurrentEstimatedPrice.HasValue)
                        {
                            this.TotalPrice = model.CurrentEstimatedPrice.GetValueOrDefault();
                        }
                        if (model.CarBatteryPercentage.HasValue)
                        {
                            this.CurrentChargePercentage = model.CarBatteryPercentage.GetValueOrDefault();
                        }
                        if (model.ChargedEnergyKwh.HasValue)
                        {
                            this.ChargedKWH = model.ChargedEnergyKwh.GetValueOrDefault();
                        }
                        if (model.CurrentChargingKw.HasValue)
                        {
                            this.CurrentChargingKw = model.CurrentChargingKw.GetValueOrDefault();
                        }
                        // The chart is built once per view model. Later polls update IsMarketPrice
                        // but keep the first chart.
                        if (firstLoad && model.UseMarketPrice)
                        {
                            BuildPriceChart(model.PowerMarketPrices, 0);
                        }
                        this.IsMarketPrice = model.UseMarketPrice;
                        // Completion switches to the two-button layout and sets the app-wide flag,
                        // which makes the next timer tick return false and stop polling.
                        if (model.CompletedCharging)
                        {
                            TwoBtnLayout = true;
                            App.StopCheckingCharging = true;
                            ChargerStop = true;
                            // The setter raises PropertyChanged on every assignment, so this check
                            // avoids a notification on each poll when the icon has not changed.
                            if (this.ChargingIcon != "stopped_charging.png")
                            {
                                this.ChargingIcon = "stopped_charging.png";
                            }
                        }
                        else
                        {
                            this.TwoBtnLayout = false;
                            // Reset on every poll while charging, so polling goes on until the
                            // server reports completion.
                            App.StopCheckingCharging = false;
                            this.ChargerStop = false;
                            if (this.ChargingIcon != "currently_charging.gif")
                            {
                                this.ChargingIcon = "currently_charging.gif";
                            }
                        }
                    }
                    this.IsBusy = false;
                    this.localIsBusy = false;
                    this.ShowLoadButton = false;
                }
                else if (!localIsBusy)
                {
                    this.AlertMessage = Resources.SelriTorResource.NoInternetAvailable;
                    this.IsErrorPopupView = true;
                    return;
                }
            }
            catch (System.Exception ex)
            {
                // Clears both busy flags so that localIsBusy does not block the next tick or
                // manual refresh.
                Helper.GlobalErrorTrashing(ex);
                IsBusy = false;
                localIsBusy = false;
            }
        }
        /// <summary>
        /// Builds a line chart of market prices over time and publishes it through PriceData. The
        /// x-axis steps come from the gaps between the first, second and fourth entries, so the
        /// list needs at least four items. With fewer items, or a null list, an exception is
        /// thrown, the catch reports it and PriceData keeps its previous chart.
        /// </summary>
        public void BuildPriceChart(List<PowerMarketPricesModel> PowerPrices, decimal Surcharge)
        {
            try
            {
                var newModel = new PlotModel
                {
                    Title = Resources.SelriTorResource.NOKprkWh,
                    TitleColor = OxyColor.FromRgb(36, 206, 163),
                    Background = OxyColors.Transparent,
                    Legends = { new OxyPlot.Legends.Legend { LegendBorderThickness = 0, LegendMargin = 0 } },
                    PlotAreaBorderColor = OxyColors.Transparent,
                    IsLegendVisible = false
                };
                // Sorting here means FirstOrDefault and LastOrDefault below give the earliest and
                // latest times.
                PowerPrices = PowerPrices.OrderBy(x => x.FromTime).ToList();
                var LineSer = new LineSeries
                {
                    ItemsSource = PowerPrices.Select(x => new DataPoint(DateTimeAxis.ToDouble(x.FromTime), Convert.ToDouble(x.PriceNOK))),
                    MarkerType = MarkerType.None,
                    Color = OxyColor.FromRgb(36, 206, 163),
                    StrokeThickness = 2,
                };
                var xAxis = new DateTimeAxis
                {
                    Position = AxisPosition.Bottom,
                    Minimum = DateTimeAxis.ToDouble(PowerPrices.OrderBy(x => x.FromTime).Select(x => x.FromTime).FirstOrDefault()),
                    Maximum = DateTimeAxis.ToDouble(PowerPrices.OrderByDescending(x => x.FromTime).Select(x => x.FromTime).FirstOrDefault()),
                    StringFormat = "HH:mm",
                    Angle = -45,
                    MinimumMajorStep = DateTimeAxis.ToDouble(PowerPrices.Skip(3).FirstOrDefault().FromTime) - DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime),
                    MajorStep = DateTimeAxis.ToDouble(PowerPrices.Skip(1).FirstOrDefault().FromTime) - DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime),
                    AbsoluteMinimum = DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime),
                    AbsoluteMaximum = DateTimeAxis.ToDouble(PowerPrices.LastOrDefault().FromTime),
                    MinimumPadding = 0,
                    MaximumPadding = 0,
                    IntervalLength = 24,
                    MinorStep = DateTimeAxis.ToDouble(PowerPrices.Skip(1).FirstOrDefault().FromTime) - DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime),
                    MinimumMinorStep = DateTimeAxis.ToDouble(PowerPrices.Skip(1).FirstOrDefault().FromTime) - DateTimeAxis.ToDouble(PowerPrices.FirstOrDefault().FromTime),
                };
                // Highest price in the list, used below to size the y-axis.
                double Maximum = Convert.ToDouble(PowerPrices.OrderByDescending(x => x.PriceNOK).Select(x => x.PriceNOK).FirstOrDefault());
                // The y-axis runs from 0 to the highest price plus 10 percent, rounded up to a
                // whole number. Labels are every 1 for a peak up to 8 and every 2 above that. For
                // example, a peak of 7.3 gives steps of 1 and a top of ceil(8.03) = 9, while a
                // peak of 12 gives steps of 2 and a top of ceil(13.2) = 14.
                var yAxis = new LinearAxis
                {
                    Position = AxisPosition.Left,
                    MinimumPadding = 0.1,
                    MaximumPadding = 0.1,
                    AxislineStyle = LineStyle.None,
                    FontWeight = FontWeights.Bold,
                    TextColor = OxyColor.FromRgb(36, 206, 163),
                    MinimumMajorStep = 1,
                    MajorStep = Maximum <= 8 ? 1 : 2,
                    Minimum = 0,
                    AbsoluteMaximum = Math.Ceiling(Maximum * 1.1),
                    Maximum = Math.Ceiling(Maximum * 1.1)
                };
                newModel.Axes.Add(xAxis);
                newModel.Axes.Add(yAxis);
                newModel.Series.Add(LineSer);

                // Assigning a new model rather than changing the old one lets the setter's
                // notification refresh the view.
                PriceData = newModel;
            }
            catch (System.Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
        #endregion
        #region IBind Properties
        /// <summary>
        /// Like the other properties in this region, the setter raises PropertyChanged on every
        /// assignment, even when the value has not changed.
        /// </summary>
        public PlotModel PriceData
        {
            get
            {
                return _priceData;
            }
            set
            {
                _priceData = value;
                OnPropertyChanged("PriceData");
            }
        }
        public bool IsMarketPrice
        {
            get
            {
                return _isMarketPrice;
            }
            set
            {
                _isMarketPrice = value;
                OnPropertyChanged("IsMarketPrice");
            }
        }
        public string Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }
        public string PlugTypeName
        {
            get
            {
                return plugTypeName;
            }
            set
            {
                plugTypeName = value;
                OnPropertyChanged("PlugTypeName");
            }
        }
        public string KWCapacity
        {
            get
            {
                return kWCapacity;
            }
            set
            {
                kWCapacity = value;
                OnPropertyChanged("KWCapacity");
            }
        }
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }
        public decimal TotalPrice
        {
            get
            {
                return totalPrice;
            }
            set
            {
                totalPrice = value;
                OnPropertyChanged("TotalPrice");
            }
        }
        public decimal CurrentChargingKw
        {
            get
            {
                return currentChargingKw;
            }
            set
            {
                currentChargingKw = value;
                OnPropertyChanged("CurrentChargingKw");
            }
        }
        public decimal CurrentChargePercentage
        {
            get
            {
                return currentChargePercentage;
            }
            set
            {
                currentChargePercentage = value;
                OnPropertyChanged("CurrentChargePercentage");
            }
        }
        public decimal ChargedKWH
        {
            get
            {
                return chargedKWH;
            }
            set
            {
                chargedKWH = value;
                OnPropertyChanged("ChargedKWH");
            }
        }
        public string ChargingIcon
        {
            get
            {
                return chargingIcon;
            }
            set
            {
                chargingIcon = value;
                OnPropertyChanged("ChargingIcon");
            }
        }
        /// <summary>
        /// Set to true only when the last response reported the session as completed, and reset to
        /// false on each poll while charging.
        /// </summary>
        public bool TwoBtnLayout
        {
            get
            {
                return twoBtnLayout;
            }
            set
            {
                twoBtnLayout = value;
                OnPropertyChanged("TwoBtnLayout");
            }
        }
        /// <summary>
        /// True only while a status request is running; GetChargingStatus sets and clears it.
        /// </summary>
        public bool ShowLoadButton
        {
            get
            {
                return showLoadButton;
            }
            set
            {
                showLoadButton = value;
                OnPropertyChanged("ShowLoadButton");
            }
        }
        /// <summary>
        /// Mirrors CompletedCharging from the last response, so it is true once the session has
        /// ended.
        /// </summary>
        public bool ChargerStop
        {
            get
            {
                return chargerStop;
            }
            set
            {
                chargerStop = value;
                OnPropertyChanged("ChargerStop");
            }
        }
        #endregion
        #region IBind Commands
        /// <summary>
        /// Asks the server to stop the session, and the command is created once and cached in its
        /// field. On success it refreshes the status at once rather than waiting for the next tick,
        /// so completion and the end of polling show up without delay. On failure it shows the
        /// charger-stop error popup.
        /// </summary>
        public Command StopChargingSession
        {
            get
            {
                if (stopChargingSession == null)
                {
                    stopChargingSession = new Command(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            var user = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                            UserDashboardApiRequest obj = new UserDashboardApiRequest();
                            obj.LoginUserId = user.data.id;
                            obj.LoginUserRoleId = user.loginUserRoleId;
                            bool statusUpdated = await SelriTorService.Charging.StopChargingSession(obj);
                            if (statusUpdated)
                            {
                                await GetChargingStatus();
                            }
                            else
                            {
                                IsErrorPopupView = true;
                                AlertMessage = Resources.SelriTorResource.ChargerStopError;
                            }
                        }
                        catch (System.Exception)
                        {
                            // Only clears IsBusy; the exception is not passed to
                            // GlobalErrorTrashing.
                            IsBusy = false;
                        }
                    });
                }
                return stopChargingSession;
            }
        }
        /// <summary>
        /// Manual refresh that goes through the same localIsBusy guard as the timer, so a tap while
        /// a poll is running does nothing.
        /// </summary>
        public Command RefreshStatusCommand
        {
            get
            {
                if (refreshStatusCommand == null)
                {
                    refreshStatusCommand = new Command(async () =>
                    {
                        try
                        {
                            await GetChargingStatus();
                        }
                        catch (System.Exception e)
                        {
                            Helper.GlobalErrorTrashing(e);
                        }
                    });
                }
                return refreshStatusCommand;
            }
        }
        /// <summary>
        /// Hides the popup that GetChargingStatus and the other commands open through
        /// IsErrorPopupView.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get
            {
                if (closeErrorPopupCmd == null)
                {
                    closeErrorPopupCmd = new Command(() =>
                    {
                        try
                        {
                            IsErrorPopupView = false;
                        }
                        catch (System.Exception e)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(e);
                        }
                    });
                }
                return closeErrorPopupCmd;
            }
        }
        public Command PrintAllReceipt
        {
            get
            {
                if (printAllReceipt == null)
                {
                    printAllReceipt = new Command(async () =>
                      {

                          // The placeholders are filled with SessionId and Hash from the last
                          // status. Before any status has loaded, SessionStatus is null, so
                          // reading it inside the try throws and the catch writes the message to
                          // the console.
                          string url = SelriTorService.BaseAddress + "api/Charging/GetReceipt?Id={0}&Hash={1}";
                          if (Helper.IsNetworkAvailablity())
                          {
                              try
                              {
                                  // Browser.OpenAsync opens the receipt address outside the app's
                                  // own page stack.
                                  await Browser.OpenAsync(string.Format(url, SessionStatus.SessionId, SessionStatus.Hash));
                              }
                              catch (System.Exception ex)
                              {
                                  System.Console.WriteLine($"ERROR:" + ex.Message);
                              }
                          }
                          else
                          {
                              AlertMessage = Resources.SelriTorResource.NoInternetAvailable;
                              IsErrorPopupView = true;
                          }
                      });
                }
                return printAllReceipt;
            }
        }
        public Command MoveToSessionPage
        {
            get
            {
                if (moveToSessionPage == null)
                {
                    // Replaces the detail page of the app's master-detail page with a new
                    // navigation stack rooted at ParkingSessionHistory for the current session,
                    // which drops the status page's back stack. The network is checked first, and
                    // a null SessionStatus throws inside the try and is written to the console.
                    moveToSessionPage = new Command(() =>
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            try
                            {
                                App.MasterDetailPage.Detail = new NavigationPage(new ParkingSessionHistory(this.SessionStatus.SessionId));
                            }
                            catch (System.Exception ex)
                            {
                                System.Console.WriteLine($"ERROR:" + ex.Message);
                            }
                        }
                        else
                        {
                            AlertMessage = Resources.SelriTorResource.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    });
                }
                return moveToSessionPage;
            }
        }
        #endregion
    }
}
