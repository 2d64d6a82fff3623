/*
 * Loads the signed-in user's email and push notification choices and writes changes back to the
 * service. The user and role ids come from the "UserData" JSON kept by Helper, which is read again
 * on each call. The constructor starts the load, the bound properties publish the results, and
 * UpdateSettings, shaped as a CheckedChanged handler, posts both current flags together.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;

namespace SelriTor.ViewModels
{
    public class NotificationSettingsViewModal : BaseViewModel
    {
        private bool _allowEmail;
        private bool _allowNotification;
        private bool _hasMobileNotification;

        #region ctor
        public NotificationSettingsViewModal()
        {
            // async void started from the constructor, so the object exists before the settings
            // arrive; its own catch logs a failure, and the choices stay unticked.
            GetNotificationInformation();
        }
        #endregion

        public async void GetNotificationInformation()
        {
            try
            {
                // If the stored value cannot be read into a LoginResponse with data, the property
                // reads below throw and the catch logs the exception.
                var user = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                LoginRequestModal requestModal = new LoginRequestModal();
                requestModal.LoginUserId = user.data.id;
                requestModal.LoginUserRoleId = user.loginUserRoleId;
                // Mobile notifications are hidden only for the one role id compared here and shown
                // for every other role. The flag is set before the request, so it holds even when
                // the request fails.
                if (user.data.roleId == "56578348-2c97-44b3-bb1b-831e7962b881")
                {
                    HasMobileNotification = false;
                }
                else
                {
                    HasMobileNotification = true;
                }
                // There is no network check or null check; a failed call or a null result ends in
                // the catch.
                var result = await SelriTorService.GetNotificationInformation(requestModal);
                AllowEmail = result.AllowEmail;
                AllowNotification = result.AllowNotification;
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }

        #region Properties
        public bool AllowEmail
        {
            get { return _allowEmail; }
            set
            {
                _allowEmail = value;
                OnPropertyChanged("AllowEmail");
            }
        }

        public bool AllowNotification
        {
            get { return _allowNotification; }
            set
            {
                _allowNotification = value;
                OnPropertyChanged("AllowNotification");
            }
        }

        public bool HasMobileNotification
        {
            get { return _hasMobileNotification; }
            set
            {
                _hasMobileNotification = value;
                OnPropertyChanged("HasMobileNotification");
            }
        }

        #endregion

        /// <summary>
        /// Ignores sender and e and sends whatever AllowEmail and AllowNotification hold at that
        /// moment, so every request carries both settings even when only one box changed. Success
        /// shows nothing; only failure and no network raise the error popup.
        /// </summary>
        public async void UpdateSettings(object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            
            // The request is built before the network check, from the same stored user data that
            // GetNotificationInformation reads.
            var user = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));

            NotificationUpdateRequest updateParams = new NotificationUpdateRequest
            {
                User = new UserDashboardApiRequest
                {
                    LoginUserId = user.data.id,
                    LoginUserRoleId = user.loginUserRoleId,
                },
                Settings = new NotificationSettingsModel
                {
                    AllowEmail = this.AllowEmail,
                    AllowNotification = this.AllowNotification
                }
            };

            if (Utility.Helper.IsNetworkAvailablity())
            {
                SuccessResponse response = null;
                try
                {
                    response = await SelriTorService.UpdateNotificationInformation(updateParams);
                }
                catch (Exception ex)
                {
                    // A request that fails shows the same popup as an unsuccessful one.
                    Helper.GlobalErrorTrashing(ex);
                }
                if (response == null || response.Success == false)
                {                  
                    AlertMessage = SelriTorResource.SettingUpdateError;
                    IsErrorPopupView = true;
                }
            }
            else
            {              
                AlertMessage = SelriTorResource.NoInternetAvailable;
                IsErrorPopupView = true;
            }
           

        }

    }
}
