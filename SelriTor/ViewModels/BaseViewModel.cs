/*
 * Base class for the app's view models. It derives from BindableObject, so each flag and message
 * property raises a change notification under its own name when set. It holds shared UI state
 * (busy indicators, popup visibility, alert and information text, empty-data flags) along with
 * helpers that compute a distance between coordinates and open a map, and commands that close
 * popups, open the menu or go back. GetDistanceFromZone takes the device's last known position and
 * a target given as strings, passes them to GetDistance, and converts the result to kilometres.
 */
using System;

using Xamarin.Forms;
using SelriTor.Views;
using SelriTor.Utility;
using System.Threading.Tasks;
using SelriTor.Resources;
using Xamarin.Essentials;
using SelriTor.APIServices;
using System.Globalization;

namespace SelriTor.ViewModels
{
    public class BaseViewModel : BindableObject
    {
        public BaseViewModel()
        {
        }

        /// <summary>
        /// Stores the navigation passed in by the derived class; the parameterless constructor
        /// leaves Navigation null.
        /// </summary>
        public BaseViewModel(INavigation navigation) : this()
        {
            Navigation = navigation;
        }

        public INavigation Navigation { get; protected set; }

        /// <summary>
        /// Only isTaskBusy gets the initializer; isBusy starts false.
        /// </summary>
        bool isBusy, isTaskBusy = true;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        public bool IsTaskBusy
        {
            get { return isTaskBusy; }
            set
            {

                isTaskBusy = value;
                OnPropertyChanged("IsTaskBusy");
            }
        }

        /// <summary>
        /// Like isTaskBusy, isTask and isClick start true; every other flag in this class starts
        /// false.
        /// </summary>
        bool isTask = true;
        public bool IsTask
        {
            get { return isTask; }
            set
            {
                isTask = value;
                OnPropertyChanged("IsTask");
            }
        }

        bool isClick = true;
        public bool IsClick
        {
            get { return isClick; }
            set
            {
                isClick = value;
                OnPropertyChanged("IsClick");
            }
        }

        bool isRefresh;
        public bool IsRefresh
        {
            get { return isRefresh; }
            set
            {
                isRefresh = value;
                OnPropertyChanged("IsRefresh");
            }
        }

        bool isMenu;
        public bool IsMenu
        {
            get { return isMenu; }
            set
            {
                isMenu = value;
                OnPropertyChanged("IsMenu");
            }
        }

        bool isBack;
        public bool IsBack
        {
            get { return isBack; }
            set
            {
                isBack = value;
                OnPropertyChanged("IsBack");
            }
        }

        bool showInformationPopup;
        public bool ShowInformationPopup
        {
            get { return showInformationPopup; }
            set
            {
                showInformationPopup = value;
                OnPropertyChanged("ShowInformationPopup");
            }
        }


        bool isSuccessPopupView;
        public bool IsSuccessPopupView
        {
            get { return isSuccessPopupView; }
            set
            {
                isSuccessPopupView = value;
                OnPropertyChanged("IsSuccessPopupView");
            }
        }

        string alertMessage;
        public string AlertMessage
        {
            get { return alertMessage; }
            set
            {
                alertMessage = value;
                OnPropertyChanged("AlertMessage");
            }
        }



        string infoTitle;
        public string InfoTitle
        {
            get { return infoTitle; }
            set
            {
                infoTitle = value;
                OnPropertyChanged("InfoTitle");
            }
        }

        string infoMessage;
        public string InfoMessage
        {
            get { return infoMessage; }
            set
            {
                infoMessage = value;
                OnPropertyChanged("InfoMessage");
            }
        }

        bool isAlertPopupView;
        public bool IsAlertPopupView
        {
            get { return isAlertPopupView; }
            set
            {
                isAlertPopupView = value;
                OnPropertyChanged("IsAlertPopupView");
            }
        }

        /// <summary>
        /// IsEmptyData and IsNotEmptyData have separate fields, so setting one does not change the
        /// other.
        /// </summary>
        bool isEmptyData;
        public bool IsEmptyData
        {
            get { return isEmptyData; }
            set
            {
                isEmptyData = value;
                OnPropertyChanged("IsEmptyData");
            }
        }
        bool isNotEmptyData;
        public bool IsNotEmptyData
        {
            get { return isNotEmptyData; }
            set
            {
                isNotEmptyData = value;
                OnPropertyChanged("IsNotEmptyData");
            }
        }
        bool isRemovePopup;
        public bool IsRemovePopup
        {
            get { return isRemovePopup; }
            set
            {
                isRemovePopup = value;
                OnPropertyChanged("IsRemovePopup");
            }
        }

        bool isErrorPopupView;
        public bool IsErrorPopupView
        {
            get { return isErrorPopupView; }
            set
            {
                isErrorPopupView = value;
                OnPropertyChanged("IsErrorPopupView");
            }
        }

        bool isDletePopupView;
        public bool IsDletePopupView
        {
            get { return isDletePopupView; }
            set
            {
                isDletePopupView = value;
                OnPropertyChanged("IsDletePopupView");
            }
        }
        bool isVisibleNoRecords;
        public bool IsVisibleNoRecords
        {
            get { return isVisibleNoRecords; }
            set
            {
                isVisibleNoRecords = value;
                OnPropertyChanged("IsVisibleNoRecords");
            }
        }

        bool isSendOTP;

        public bool IsSendOTP
        {
            get { return isSendOTP; }
            set
            {
                isSendOTP = value;
                OnPropertyChanged("IsSendOTP");
            }
        }

        /// <summary>
        /// Computes great-circle distance by the haversine formula. Degrees become radians, d3 is
        /// the haversine term, and 2·atan2(√d3, √(1−d3)) is the central angle, scaled by 6376500.0.
        /// Longitude comes before latitude in both pairs. For example, from (0,0) to latitude 1,
        /// longitude 0 the angle is about 0.0174533 radians, giving about 111291.
        /// </summary>
        public double GetDistance(double longitude, double latitude, double otherLongitude, double otherLatitude)
        {
            var d1 = latitude * (Math.PI / 180.0);
            var num1 = longitude * (Math.PI / 180.0);
            var d2 = otherLatitude * (Math.PI / 180.0);
            var num2 = otherLongitude * (Math.PI / 180.0) - num1;
            var d3 = Math.Pow(Math.Sin((d2 - d1) / 2.0), 2.0) + Math.Cos(d1) * Math.Cos(d2) * Math.Pow(Math.Sin(num2 / 2.0), 2.0);

            // Identical points give d3 = 0 and a result of 0.
            return 6376500.0 * (2.0 * Math.Atan2(Math.Sqrt(d3), Math.Sqrt(1.0 - d3)));

        }

        /// <summary>
        /// Returns the distance in kilometres from the device's last known location to the given
        /// point, or -1 when permission is refused, no location is cached, lat is null, or any step
        /// throws.
        /// </summary>
        public async Task<double> GetDistanceFromZone(string lat, string lng)
        {
            double distance = -1;
            try
            {
                // Permission is requested only when the current status is not already granted.
                var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

                if (status != PermissionStatus.Granted)
                {
                    status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                }
                if (status == PermissionStatus.Granted)
                {
                    Location location;
                    // Uses the cached last known position, which can be null, instead of
                    // requesting a new fix.
                    location = await Geolocation.GetLastKnownLocationAsync();

                    if (location != null && lat != null)
                    {
                        // Coordinates are parsed with the invariant culture, allowing a decimal point
                        // and a leading sign. Any other character throws, and the catch returns -1.
                        var distanceInMeters = GetDistance(location.Longitude, location.Latitude, Double.Parse(lng, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo), Double.Parse(lat, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo));

                        // Metres are divided by 1000 and rounded to one decimal, so 111291 becomes
                        // 111.3.
                        distance = Math.Round(distanceInMeters/1000.0, 1);
                        
                        Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                    }
                }
            }
            catch (FeatureNotSupportedException)
            {
                distance = -1;
                // Handle not supported on device exception
            }
            catch (FeatureNotEnabledException)
            {
                distance = -1;
                // Handle not enabled on device exception
            }
            catch (PermissionException)
            {
                distance = -1;
                // Handle permission exception
            }
            catch (Exception)
            {
              
                distance = -1;
                // Unable to get location
            }

            return distance;
        }

        /// <summary>
        /// Does nothing when either coordinate is null or empty; otherwise it opens a map search
        /// URL with the strings inserted as given, without parsing or encoding them.
        /// </summary>
        public async Task OpenMapAsync(string latitude, string longitude)
        {
            if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
                return;

            await Launcher.OpenAsync(new Uri($"https://www.google.com/maps/search/?api=1&query={latitude},{longitude}"));

            
        }

        private Command closeAllPopupCmd;
        public Command CloseAllPopupCmd
        {
            get
            {
                // Hides the success, delete, alert and error popups, and leaves
                // ShowInformationPopup and IsRemovePopup as they are.
                return closeAllPopupCmd ??
                           (closeAllPopupCmd = new Command(() =>
                           {
                               IsSuccessPopupView = false;
                               IsDletePopupView = false;
                               IsAlertPopupView = false;
                               IsErrorPopupView = false;
                           }));
            }
        }

        private Command menuCmd;
        public Command MenuCmd
        {
            get
            {
                // Opens the master-detail menu on the main thread; when App.MasterDetailPage is
                // null the command does nothing.
                return menuCmd ??
                           (menuCmd = new Command(() =>
                           {
                               
                               if (App.MasterDetailPage != null)
                               {

                                   Device.BeginInvokeOnMainThread(() =>
                                   {
                                       App.MasterDetailPage.IsPresented = true;
                                   });
                                 
                               }
                           }));
            }
        }


        /// <summary>
        /// Unlike the other commands, a new Command is created on every read; it pops the top page
        /// from the application main page's navigation stack.
        /// </summary>
        public Command BackPageCommand
        {
            get
            {
                return new Command(() =>
                {
                    try
                    {
                        Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
                    }
                    catch (Exception ex)
                    {
                        Helper.GlobalErrorTrashing(ex);
                    }
                });
            }
        }

    }
}
