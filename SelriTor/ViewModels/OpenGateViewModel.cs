/*
 * Lists the user's gates and sends an open request for a chosen gate. The constructor starts
 * FillGates, which posts the user and role ids and keeps only gates that have a zone name and at
 * least one camera. It sorts those gates by zone name and attaches the shared OpenGate command to
 * each one. OpenGate disables that gate's button while it posts the gate's camera list with the
 * user ids. It then re-enables the button and shows an error popup if the server reports failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    public class OpenGateViewModel : GuestParkingViewModel
    {
        ObservableCollection<GetGatesResponse> gates;
        Command openGateLocal;
        List<GetGatesResponse> localGates;
        Command openGate;

        public OpenGateViewModel()
        {
            // FillGates is async void, so this task ends once the method reaches its first await,
            // and its errors stay inside its own catch.
            Task.Run(() => FillGates());
        }

        #region Fields
        public ObservableCollection<GetGatesResponse> Gates
        {
            get { return gates; }
            set
            {
                gates = value;
                OnPropertyChanged("Gates");
            }
        }
        public Command OpenGateLocal
        {
            get { return openGateLocal; }
            set
            {
                openGateLocal = value;
                OnPropertyChanged("OpenGateLocal");
            }
        }

        /// <summary>
        /// Unfiltered gate list. FillGates writes the backing field directly, so loading raises no
        /// LocalGates change notice.
        /// </summary>
        public List<GetGatesResponse> LocalGates
        {
            get { return localGates; }
            set
            {
                localGates = value;
                OnPropertyChanged("LocalGates");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// No network check is made here. A failed request ends in the catch, which clears IsBusy
        /// and leaves Gates as it was.
        /// </summary>
        public async void FillGates()
        {
            try
            {
                LoginRequestModal requestModal = new LoginRequestModal();
                requestModal.LoginUserId = Utility.Helper.LoginUserId;
                requestModal.LoginUserRoleId = Utility.Helper.LoginUserRoleId;
                IsBusy = true;
                List<GetGatesResponse> zones = await SelriTorService.DoPostAsync<LoginRequestModal, List<GetGatesResponse>>("api/HomeAPI/GetGates", requestModal);
                IsBusy = false;
                // A null or empty response sets Gates to null rather than to an empty collection.
                if (zones != null && zones.Count > 0)
                {
                    // Filter example: of gate A with two cameras, gate B with an empty camera list
                    // and gate C with a null zoneName, only A survives. Distinct runs after
                    // sorting and uses the default equality of GetGatesResponse.
                    zones = zones.Where(x => x != null && x.cameras != null && x.cameras.Count > 0 && x.zoneName != null).OrderBy(x => x.zoneName).Distinct().ToList();
                    foreach (var item in zones)
                    {
                        // Every gate gets the same OpenGate instance and starts enabled with all
                        // cameras marked active, so a reload resets any button left disabled.
                        item.command = OpenGate;
                        item.IsOpenButtonEnabled = true;

                        foreach (var camera in item.cameras)
                        {
                            camera.isActive= true;
                        }
                    }
                    Gates = new ObservableCollection<GetGatesResponse>(zones);
                    localGates = zones;
                }
                else
                {
                    Gates = null;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Utility.Helper.GlobalErrorTrashing(ex);
            }
        }
        /// <summary>
        /// Replaces Gates with the given list sorted by zone name. OrderBy leaves the list passed
        /// in unchanged.
        /// </summary>
        public void BindData(List<GetGatesResponse> localGates)
        {
            Gates = new ObservableCollection<GetGatesResponse>(localGates.OrderBy(x => x.zoneName));
        }
        public Command OpenGate
        {
            get
            {
                if (openGate == null)
                {
                    // The parameter is the gate whose button was pressed. Its IsOpenButtonEnabled
                    // is turned off for the duration of the request, so a button bound to it stays
                    // disabled while the request is pending.
                    openGate = new Command(async (args) =>
                    {
                        var data = args as GetGatesResponse;

                        try
                        {
                            if (Utility.Helper.IsNetworkAvailablity())
                            {
                                data.IsOpenButtonEnabled = false;
                                UserDashboardApiRequest userDashboardApiRequest = new UserDashboardApiRequest()
                                {
                                    LoginUserId = Utility.Helper.LoginUserId,
                                    LoginUserRoleId = Utility.Helper.LoginUserRoleId
                                };
                                OpenGateRequest openGateRequest = new OpenGateRequest()
                                {
                                    userDashboardApiRequest = userDashboardApiRequest,
                                    cameras = data.cameras,
                                };
                               

                                // The gate's whole camera list goes in one request. A null
                                // response throws on the success check below, and the catch
                                // re-enables the button.
                                CommonResponse commonResponse = await SelriTorService.DoPostAsync<OpenGateRequest, CommonResponse>("api/HomeAPI/OpenGate", openGateRequest);


                                data.IsOpenButtonEnabled = true;
                                // Only a false success value from the server shows OpenGateError.
                                // A successful open shows nothing.
                                if (!commonResponse.success)
                                {
                                    AlertMessage = SelriTorResource.OpenGateError;
                                    IsErrorPopupView = true;
                                }

                            }                           
                            else
                            {
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            IsErrorPopupView = true;
                            data.IsOpenButtonEnabled = true;
                            AlertMessage = SelriTorResource.DeletebyIdFailMsg;
                            Utility.Helper.GlobalErrorTrashing(ex);
                        }
                        finally
                        {
                            IsBusy = false; 
                        }
                    });
                }
                return openGate;
            }
        }
        #endregion
    }
}
