/*
 * Shows the signed-in user's vehicles, lets them filter by plate, and drives add, edit and delete
 * through bindable commands and popup flags. Loading posts the user and role ids to the vehicle
 * endpoint and maps each result into a MyVehicleModal that carries the edit and delete commands.
 * It then publishes a plate-sorted VehicleList plus a LocalVehicleList copy that SearchData
 * filters from. Deletion takes two steps: DeleteVehiclle stores the chosen vehicle in MyVehicleVM
 * and opens the decision box, then CmdDecisionYes deletes by that vehicle's id and reloads the
 * list. Exceptions go to Helper.GlobalErrorTrashing, while outcomes shown to the user go through
 * AlertMessage and the success or error popup flag.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    public class MyVehicleViewModal : BaseViewModel
    {
        #region Fields       
        /// <summary>
        /// Backing fields for the commands. Each is built on the first read of its property and
        /// reused after that, except loadItemCommand, which is rebuilt on every read.
        /// </summary>
        Command removePopupCmd;
        Command loadItemCommand;
        Command cmdDecisionNo;
        Command removeDecionBox;
        Command deleteVehiclle;
        Command edVehicle;
        Command closeErrorPopupCmd;
        Command addVehicle;
        Command cmdDecisionYes;
        /// <summary>
        /// Holds the vehicle picked by the last edit or delete tap. CmdDecisionYes reads its Id, so
        /// DeleteVehiclle has to set it before the confirmation is answered.
        /// </summary>
        public MyVehicleModal MyVehicleVM { get; set; }
        string alertMessage1;
        bool isVisiableDecisionBox;
        /// <summary>
        /// The constructor sets this to each new instance, so it holds the most recently created
        /// view model.
        /// </summary>
        public static MyVehicleViewModal MyVehicleView;
        #endregion

        #region ctor
        /// <summary>
        /// Busy flag for the delete request only. It is kept apart from IsBusy, which FillVehicles
        /// sets and clears during the reload that follows a delete.
        /// </summary>
        bool isBusy2;        
        public MyVehicleViewModal()
        {
            try
            {
                MyVehicleView = this;
                // The load runs on a thread-pool task and is not awaited, so the constructor
                // returns before any vehicles arrive. FillVehicles catches its own exceptions, so
                // this catch only sees a failure to start the task.
                Task.Run(async () => await FillVehicles());
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calls the delete service and reports the outcome through AlertMessage. There is no
        /// try/catch here, so an exception from the service reaches the caller; for CmdDecisionYes
        /// that is its own catch.
        /// </summary>
        public async Task DeleteVehicleByID(int VehicleId)
        {
            SuccessResponse success = await SelriTorService.AsyncDeletevehicle(VehicleId);
            // A null response is treated like an unsuccessful one. All three outcomes raise
            // IsSuccessPopupView, and only the message text differs.
            if (success != null)
            {
                if (success.Success)
                {
                    AlertMessage = SelriTorResource.DeletebyIdSuccMsg;
                    IsSuccessPopupView = true;
                }
                else
                {
                    AlertMessage = SelriTorResource.DeletebyIdFailMsg;
                    IsSuccessPopupView = true;
                }
            }
            else
            {
                AlertMessage = SelriTorResource.DeletebyIdFailMsg;
                IsSuccessPopupView = true;
            }
        }
        /// <summary>
        /// Loads vehicles for Helper.LoginUserId and Helper.LoginUserRoleId and replaces
        /// VehicleList and LocalVehicleList. Without a network it only shows the no-internet error
        /// popup and leaves the lists and busy flags untouched.
        /// </summary>
        public async Task FillVehicles()
        {
            try
            {
                if (Helper.IsNetworkAvailablity() != false)
                {
                    LoginRequestModal requestModal = new LoginRequestModal();
                    requestModal.LoginUserId = Helper.LoginUserId;
                    requestModal.LoginUserRoleId = Helper.LoginUserRoleId;
                    IsBusy = true;
                    var myVehicleList = await SelriTorService.DoPostAsync<LoginRequestModal, List<GetVehicleResponseModal>>("api/HomeAPI/Vehicle", requestModal);
                    // IsBusy is reset here on the success path; the catch below clears it
                    // when the request throws.
                    IsBusy = false;
                    if (myVehicleList != null)
                    {
                        List<MyVehicleModal> list = new List<MyVehicleModal>();
                        foreach (var obj in myVehicleList)
                        {
                            MyVehicleModal myVehicleModal = new MyVehicleModal
                            {
                                Id = Convert.ToString(obj.Id),
                                Comment = obj.Comment,
                                PlateNo = obj.PlateNumber,
                                EditVehicle = this.EdVehicle,
                                Delete = this.DeleteVehiclle
                            };
                            // DMVInfo mapping: "error" leaves the property at its default,
                            // "notfound" becomes the localized DMVNotFound text, and any other
                            // value such as "abc" is copied unchanged.
                            if (obj.DMVInfo != "error" && obj.DMVInfo != "notfound")
                            {
                                myVehicleModal.DMVInfo = obj.DMVInfo;
                            }
                            if (obj.DMVInfo == "notfound")
                            {
                                myVehicleModal.DMVInfo = SelriTorResource.DMVNotFound;
                            }
                            list.Add(myVehicleModal);
                        }
                        // The list is sorted by plate before it is published, and LocalVehicleList
                        // copies that sorted order. A later blank search therefore restores the
                        // list the user first saw.
                        VehicleList = new System.Collections.ObjectModel.ObservableCollection<MyVehicleModal>(list.OrderBy(x => Convert.ToString(x.PlateNo)).ToList());
                        LocalVehicleList = VehicleList.ToList();
                    }
                    else
                    {
                        // A null result clears the visible list but leaves LocalVehicleList
                        // holding the previous load, so SearchData still filters the older data.
                        VehicleList = null;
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
                // Both busy flags are cleared here, so a failure during the reload after a delete
                // leaves neither spinner on.
                IsBusy = false;
                IsBusy2 = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }
        /// <summary>
        /// Filters from LocalVehicleList rather than VehicleList, so each search starts over from
        /// the full set instead of narrowing the last result. Nothing happens while
        /// LocalVehicleList is null or empty.
        /// </summary>
        public void SearchData(string SearchText)
        {
            try
            {
                if (LocalVehicleList != null && LocalVehicleList.Count > 0)
                {
                    if (string.IsNullOrWhiteSpace(SearchText))
                    {
                        BindData(LocalVehicleList);
                    }
                    else
                    {
                        List<MyVehicleModal> ls = new List<MyVehicleModal>();
                        // Case-insensitive substring match on PlateNo: searching "ab" keeps
                        // "XAB12" and "ab9" but drops "XY1". A vehicle with a null PlateNo throws
                        // here, which lands in the catch and leaves VehicleList as it was.
                        ls.AddRange(LocalVehicleList.Where(agreemnt => agreemnt.PlateNo.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) > -1).ToList());
                        BindData(ls);
                    }
                }
            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
        }
        /// <summary>
        /// Replaces VehicleList with a new collection sorted by PlateNo instead of changing the
        /// existing one, so bindings see one property change.
        /// </summary>
        public void BindData(List<MyVehicleModal> myVehicleModals)
        {
            VehicleList = new System.Collections.ObjectModel.ObservableCollection<MyVehicleModal>(myVehicleModals.OrderBy(x => x.PlateNo));
        }
        #endregion

        #region Commands
        /// <summary>
        /// Hides the popup that DeleteVehicleByID opens after a delete attempt.
        /// </summary>
        public Command RemovePopupCmd
        {
            get
            {
                if (removePopupCmd == null)
                {
                    removePopupCmd = new Command(() =>
                    {
                        IsSuccessPopupView = false;
                    });
                }
                return removePopupCmd;
            }
        }
        /// <summary>
        /// Runs the same load as FillVehicles, with two differences. LocalVehicleList gets the
        /// unsorted list, so a blank search afterwards sorts it through BindData. The catch resets
        /// only IsBusy.
        /// </summary>
        public Command LoadItemCommand
        {
            get
            {
                loadItemCommand = new Command(async () =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity() != false)
                        {
                            LoginRequestModal requestModal = new LoginRequestModal();
                            requestModal.LoginUserId = Helper.LoginUserId;
                            requestModal.LoginUserRoleId = Helper.LoginUserRoleId;
                            IsBusy = true;
                            var myVehicleList = await SelriTorService.DoPostAsync<LoginRequestModal, List<GetVehicleResponseModal>>("api/HomeAPI/Vehicle", requestModal);
                            IsBusy = false;
                            if (myVehicleList != null)
                            {
                                List<MyVehicleModal> list = new List<MyVehicleModal>();
                                foreach (var obj in myVehicleList)
                                {
                                    MyVehicleModal myVehicleModal = new MyVehicleModal
                                    {
                                        Id = Convert.ToString(obj.Id),
                                        Comment = obj.Comment,
                                        PlateNo = obj.PlateNumber,
                                        EditVehicle = this.EdVehicle,
                                        Delete = this.DeleteVehiclle
                                    };
                                    if (obj.DMVInfo != "error" && obj.DMVInfo != "notfound")
                                    {
                                        myVehicleModal.DMVInfo = obj.DMVInfo;
                                    }
                                    if (obj.DMVInfo == "notfound")
                                    {
                                        myVehicleModal.DMVInfo = SelriTorResource.DMVNotFound;
                                    }
                                    list.Add(myVehicleModal);
                                }
                                VehicleList = new System.Collections.ObjectModel.ObservableCollection<MyVehicleModal>(list.OrderBy(x => Convert.ToString(x.PlateNo)).ToList());
                                LocalVehicleList = list;
                            }
                            else
                            {
                                VehicleList = null;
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
                        Helper.GlobalErrorTrashing(ex);
                    }
                });
                return loadItemCommand;
            }
        }
        /// <summary>
        /// Answering no only closes the decision box. MyVehicleVM keeps the chosen vehicle until
        /// the next edit or delete tap.
        /// </summary>
        public Command CmdDecisionNo
        {
            get
            {
                if (cmdDecisionNo == null)
                {
                    cmdDecisionNo = new Command(() =>
                    {
                        IsVisiableDecisionBox = false;
                    });
                }
                return cmdDecisionNo;
            }
        }
        /// <summary>
        /// Same effect as CmdDecisionNo.
        /// </summary>
        public Command RemoveDecionBox
        {
            get
            {
                if (removeDecionBox == null)
                {
                    removeDecionBox = new Command(() =>
                    {
                        IsVisiableDecisionBox = false;
                    });
                }
                return removeDecionBox;
            }
        }
        /// <summary>
        /// Set as Delete on each MyVehicleModal and takes the tapped vehicle as its parameter. It
        /// only asks for confirmation. A parameter that is not a MyVehicleModal leaves MyVehicleVM
        /// null.
        /// </summary>
        public Command DeleteVehiclle
        {
            get
            {
                if (deleteVehiclle == null)
                {
                    deleteVehiclle = new Command((args) =>
                    {
                        try
                        {
                            MyVehicleVM = args as MyVehicleModal;
                            AlertMessage = SelriTorResource.DeleteMsg;
                            IsVisiableDecisionBox = true;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return deleteVehiclle;
            }
        }
        /// <summary>
        /// Stores the tapped vehicle and opens the AddVehicle page with it. This is the same page
        /// that the AddVehicle command opens empty for a new entry.
        /// </summary>
        public Command EdVehicle
        {
            get
            {
                if (edVehicle == null)
                {
                    edVehicle = new Command(async (args) =>
                    {
                        try
                        {
                            MyVehicleVM = args as MyVehicleModal;
                            await App.MasterDetailPage.Detail.Navigation.PushAsync(new AddVehicle(MyVehicleVM));
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return edVehicle;
            }
        }
        /// <summary>
        /// Hides the error popup raised by the no-internet and failure paths.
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
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return closeErrorPopupCmd;
            }
        }
        public Command AddVehicle
        {
            get
            {
                if (addVehicle == null)
                {
                    addVehicle = new Command(async () =>
                    {
                        try
                        {
                            await App.MasterDetailPage.Detail.Navigation.PushAsync(new AddVehicle());
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return addVehicle;
            }
        }
        /// <summary>
        /// Runs after the user confirms deletion. Id is a string, so Convert.ToInt32 turns "42"
        /// into 42. A non-numeric Id throws a FormatException, and a null MyVehicleVM throws on the
        /// Id read; both end in the catch, which clears IsBusy2.
        /// </summary>
        public Command CmdDecisionYes
        {
            get
            {
                if (cmdDecisionYes == null)
                {
                    cmdDecisionYes = new Command(async () =>
                    {
                        try
                        {
                            if (MyVehicleVM.Id != null)
                            {
                                IsVisiableDecisionBox = false;
                                // IsBusy2 covers only the delete call. FillVehicles then runs
                                // under its own IsBusy flag, and the list is reloaded whether the
                                // delete succeeded or not.
                                IsBusy2 = true;
                                await DeleteVehicleByID(Convert.ToInt32(MyVehicleVM.Id));
                                IsBusy2 = false;
                                await FillVehicles();
                            }
                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return cmdDecisionYes;
            }
        }

        public string AlertMessage1
        {
            get { return alertMessage1; }
            set
            {
                alertMessage1 = value;
                OnPropertyChanged("AlertMessage1");
            }
        }

        /// <summary>
        /// Shows or hides the delete confirmation box. DeleteVehiclle opens it, and CmdDecisionNo,
        /// RemoveDecionBox and CmdDecisionYes close it.
        /// </summary>
        public bool IsVisiableDecisionBox
        {
            get { return isVisiableDecisionBox; }
            set
            {
                isVisiableDecisionBox = value;
                OnPropertyChanged("IsVisiableDecisionBox");
            }
        }
        #endregion


        #region Properties
        public bool IsBusy2
        {
            get { return isBusy2; }
            set
            {
                isBusy2 = value;
                OnPropertyChanged("IsBusy2");
            }
        }
        public int MyProperty { get; set; }

        System.Collections.ObjectModel.ObservableCollection<MyVehicleModal> vehicleList;
        /// <summary>
        /// Collection bound to the view. This class only ever replaces it whole and sets it to null
        /// when the service returns null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MyVehicleModal> VehicleList
        {
            get { return vehicleList; }
            set
            {
                vehicleList = value;
                OnPropertyChanged("VehicleList");
            }
        }

        List<MyVehicleModal> localVehicleList;
        /// <summary>
        /// Source list for SearchData. Only a non-null load result replaces it.
        /// </summary>
        public List<MyVehicleModal> LocalVehicleList
        {
            get { return localVehicleList; }
            set
            {
                localVehicleList = value;
                OnPropertyChanged("LocalVehicleList");
            }
        }
        #endregion
    }
}
