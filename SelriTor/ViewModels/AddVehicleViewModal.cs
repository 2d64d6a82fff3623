/*
 * Backs a page that adds a new vehicle, or edits an existing one, for the logged-in user, choosing
 * between the two by whether an Id is held. The parameterless constructor sets up an empty add
 * form. The other constructor copies an existing vehicle's id, plate and comment and switches the
 * title to the update text. AddVehicle posts the form to the add or edit endpoint and turns the
 * reply into a success, existing-vehicle or generic error popup, and closing the success popup
 * pushes the vehicle list page. GetDMVInfo separately looks up a plate and fills DMVInfo for
 * display.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using SelriTor.Models;
using SelriTor.APIServices;
using SelriTor.Utility;
using SelriTor.APIServices.APIModels;
using SelriTor.Views;
using SelriTor.Resources;
using Constants = SelriTor.Utility.Constants;

namespace SelriTor.ViewModels
{
    public class AddVehicleViewModal : BaseViewModel
    {

        #region Constructor(s)

        public AddVehicleViewModal()
        {
            Id = string.Empty;
            LicensePlate = string.Empty;
            Comment = string.Empty;
            PageName = SelriTorResource.AddVehicle;
        }

        /// <summary>
        /// Sets the id field directly; unless that value is empty or "0", it later routes
        /// AddVehicle to the edit endpoint.
        /// </summary>
        public AddVehicleViewModal(MyVehicleModal MyVehicleVM)
        {
            id = MyVehicleVM.Id;
            LicensePlate = MyVehicleVM.PlateNo;
            Comment = MyVehicleVM.Comment;
            PageName = SelriTorResource.UpdateVehicle;
        }
        #endregion

        #region Properties
        string id;
        public string Id
        {
            set
            {
                id = value;
                this.OnPropertyChanged(nameof(Id));
            }
            get { return id; }
        }

        string pageName;
        public string PageName
        {
            set
            {
                pageName = value;
                this.OnPropertyChanged(nameof(PageName));
            }
            get { return pageName; }
        }

        string licensePlate;
        public string LicensePlate
        {
            set
            {
                licensePlate = value;
                this.OnPropertyChanged(nameof(LicensePlate));
            }
            get { return licensePlate; }
        }

        /// <summary>
        /// Filled only by GetDMVInfo; it stays null until a lookup returns.
        /// </summary>
        string dMVInfo;
        public string DMVInfo
        {
            set
            {
                dMVInfo = value;
                this.OnPropertyChanged(nameof(DMVInfo));
            }
            get { return dMVInfo; }
        }

        string comment;
        public string Comment
        {
            set
            {
                comment = value;
                this.OnPropertyChanged(nameof(Comment));
            }
            get { return comment; }
        }

        #endregion

        #region ICommand
        Command addVehicle;

        public Command AddVehicle
        {
            get
            {
                // An empty plate stops before any request and shows EnterPlateNumber. Otherwise
                // the request carries the plate, the numeric Id, the comment, and the logged-in
                // user's id and role.
                return addVehicle ?? (addVehicle = new Command(async () =>
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(LicensePlate))
                        {

                            AddVehicleRequest AddVehicleRequest = new AddVehicleRequest();
                            AddVehicleRequest.PlateNumber = LicensePlate;
                            // An empty Id becomes 0; any other value is parsed with
                            // Convert.ToInt32, so a non-numeric Id throws and lands in the catch
                            // below.
                            AddVehicleRequest.Id = string.IsNullOrEmpty(Id) ? 0 : Convert.ToInt32(Id);
                            AddVehicleRequest.Comment = comment;
                            AddVehicleRequest.userDashboardApiRequest = new UserDashboardApiRequest();
                            AddVehicleRequest.userDashboardApiRequest.LoginUserId = Helper.LoginUserId;
                            AddVehicleRequest.userDashboardApiRequest.LoginUserRoleId = Helper.LoginUserRoleId;
                            IsBusy = true;
                            // An empty Id or "0" means a new vehicle and goes to AddVehicle; any
                            // other Id goes to EditVehicle. For example, Id "42" posts to
                            // api/HomeAPI/EditVehicle with Id 42.
                            if (string.IsNullOrEmpty(Id) || Id == "0")
                            {
                                AddVehicleRequest response = await SelriTorService.DoPostAsync<AddVehicleRequest, AddVehicleRequest>("api/HomeAPI/AddVehicle", AddVehicleRequest);
                                IsBusy = false;
                                // Success is recognised only when response.Message exactly matches
                                // the shared constant; any other reply, including null, is treated
                                // as a failure.
                                if (response != null && response.Message == Constants.Constants.vehicleAddedSucessfully)
                                {
                                    AlertMessage = SelriTorResource.AddVehicleSuccMsg;
                                    IsSuccessPopupView = true;
                                    return;
                                }
                                else
                                {
                                    // When the first error equals VehicleAlreadyexists, the
                                    // separate existing-vehicle popup is shown instead of the
                                    // generic one.
                                    if (response != null && response.errors[0] == Constants.Constants.VehicleAlreadyexists)
                                    {
                                        IsErrorPopupViewExistingVehicle = true;
                                        return;
                                    }
                                    else
                                    {
                                        AlertMessage = SelriTorResource.VehicleNotAdded;
                                        IsErrorPopupView = true;
                                        return;
                                    }

                                }
                            }
                            else
                            {
                                // The edit path has no existing-vehicle branch: any reply other
                                // than the update success message shows VehicleNotAdded.
                                AddVehicleRequest response = await SelriTorService.DoPostAsync<AddVehicleRequest, AddVehicleRequest>("api/HomeAPI/EditVehicle", AddVehicleRequest);
                                IsBusy = false;
                                if (response != null && response.Message == Constants.Constants.vehicleUpdatedSucessfully)
                                {
                                    AlertMessage = SelriTorResource.UpdateVehicleSucess;
                                    IsSuccessPopupView = true;
                                    return;
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.VehicleNotAdded;
                                    IsErrorPopupView = true;
                                }
                                return;
                            }

                        }
                        else
                        {
                            AlertMessage = SelriTorResource.EnterPlateNumber;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        bool isErrorPopupViewExistingVehicle;
        public bool IsErrorPopupViewExistingVehicle
        {
            set
            {
                isErrorPopupViewExistingVehicle = value;
                this.OnPropertyChanged(nameof(IsErrorPopupViewExistingVehicle));
            }
            get
            {
                return isErrorPopupViewExistingVehicle;
            }
        }

        Command instrcutionCommand;
        public Command InstrcutionCommand
        {
            get
            {
                // IsBusy is raised while the instruction page is pushed onto the detail page's
                // navigation stack, and it is reset in the catch if the push fails.
                return instrcutionCommand ?? (instrcutionCommand = new Command(async (object args) =>
                {
                    try
                    {
                        IsBusy = true;
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new Views.Instruction(3, 4));
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }
        #endregion

        /// <summary>
        /// Posts the plate and reads a string reply. "notfound" shows DMVNotFound, "error" leaves
        /// DMVInfo unchanged, and any other text is shown as it is. Callers cannot await this
        /// method, so DMVInfo updates whenever the reply arrives.
        /// </summary>
        public async void GetDMVInfo(string LicensePlate)
        {
            string response = await SelriTorService.DoPostAsync<string, string>("api/HomeAPI/CheckDMVForLicense", LicensePlate);
            if (response != "error" && response != "notfound")
            {
                DMVInfo = response;
            }
            if (response == "notfound")
            {
                DMVInfo = SelriTorResource.DMVNotFound;

            }
        }


        Command closeErrorPopupCmd;
        public Command CloseErrorPopupCmd
        {
            get
            {
                // Hides both error popups at once, whichever one is open.
                return closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
                {
                    IsErrorPopupView = false;
                    IsErrorPopupViewExistingVehicle = false;
                }));
            }
        }

        Command removePopupCmd;
        public Command RemovePopupCmd
        {
            get
            {
                // After a successful add or edit, hides the success popup and pushes a new
                // MyVehicles page onto the detail page's navigation stack.
                return removePopupCmd ?? (removePopupCmd = new Command(async () =>
                {
                    try
                    {
                        IsSuccessPopupView = false;
                        IsBusy = true;
                        await App.MasterDetailPage.Detail.Navigation.PushAsync(new MyVehicles());
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

    }
}
