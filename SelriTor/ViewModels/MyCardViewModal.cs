/*
 * Backs the saved-card screen. It loads the signed-in user's cards from the service, lets the user
 * add a card through a platform payment flow, delete a card or make one the default, and drives
 * the popups and busy flags the view binds to. FillUserSavedCard rebuilds Cards from the service
 * list and points each card's delete and set-as-default commands back at this instance. Deleting
 * and setting a default each take two steps: an item command stores the card and opens a
 * confirmation popup, then a Yes command sends an edit request built from the stored card. Adding
 * a card runs OpenNetsSdk; PaymentSucessHandler and PaymentFailedHandler from
 * IReturnPaymentHandler take the outcome, register the card and reload the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Dependency;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace SelriTor.ViewModels
{
    public class MyCardViewModal : BaseViewModel, IReturnPaymentHandler
    {
        #region public && Command Fields Deceleration
        /// <summary>
        /// Set by every constructor call, so it refers to the most recently created instance;
        /// ReturnSucessStatus reloads the cards through it rather than through this.
        /// </summary>
        public static MyCardViewModal myCardViewModal;
        /// <summary>
        /// Backs the default button's visibility; only ResturnDefaultCardStatus writes it.
        /// </summary>
        private bool isvisiableDefaultButton;
        /// <summary>
        /// AddCard reads it: while false, AddCard opens the agreement popup instead of starting the
        /// payment flow.
        /// </summary>
        private bool paymentAgreeCheckedStatus;
        private bool isVisiablePaymentAgreeMentPopUp;
        private bool isBusy2;
        private bool isVisibleDecisionPopUp;
        private string alertMessage1;
        private string defaultCardAlertMessage;
        private bool isDafaultCardPopUp;
        /// <summary>
        /// Card staged for deletion. DeleteCard stores it and CmdDecisionYes reads it. It is kept
        /// apart from SavecardModel, which holds the card staged to become the default.
        /// </summary>
        private SavedCardModel savecardmodal = new SavedCardModel();

        private ObservableCollection<SavedCardModel> cards;
        private Command closeErrorPopupCmd;
        private Command removePopupCmd;
        private Command addCard;
        private Command deleteCard;
        private Command setAsDefault;
        private Command loadItemCommand;
        private Command removeDecionBox;
        private Command cmdDecisionYes;
        private Command cmdDecisionNo;
        private Command removeCardpopup;
        private Command defaultCardNo;
        private Command defaultCardYes;


        #endregion

        #region Public Methods
        /// <summary>
        /// Publishes this instance through myCardViewModal and starts the first card load on a
        /// thread-pool task, so the constructor returns before the service reply arrives.
        /// </summary>
        public MyCardViewModal()
        {
            myCardViewModal = this;
            IsBusy = true;
            Task.Run(() =>
            {
                FillUserSavedCard();
            });
            IsBusy = false;
        }
        #endregion

        #region Variable Deceleration
        /// <summary>
        /// Card staged by SetAsDefault and read by DefaultCardYes. While it is null, DefaultCardYes
        /// sends nothing and leaves the default-card popup open.
        /// </summary>
        public SavedCardModel SavecardModel { get; set; }
        #endregion
        #region  Private Field Deceleration
        public bool IsvisiableDefaultButton
        {
            get { return isvisiableDefaultButton; }
            set
            {
                isvisiableDefaultButton = value;
                OnPropertyChanged("IsvisiableDefaultButton");
            }
        }

        public bool PaymentAgreeCheckedStatus
        {
            get { return paymentAgreeCheckedStatus; }
            set
            {
                paymentAgreeCheckedStatus = value;
                OnPropertyChanged("PaymentAgreeCheckedStatus");

            }
        }

        public bool IsVisiablePaymentAgreeMentPopUp
        {
            get { return isVisiablePaymentAgreeMentPopUp; }
            set
            {
                isVisiablePaymentAgreeMentPopUp = value;
                OnPropertyChanged("IsVisiablePaymentAgreeMentPopUp");
            }
        }

        /// <summary>
        /// Busy flag for card operations (add, delete, set default), kept apart from the base
        /// IsBusy that loading uses; the failure paths of these operations reset it.
        /// </summary>
        public bool IsBusy2
        {
            get
            {
                return isBusy2;
            }
            set
            {
                isBusy2 = value;

                OnPropertyChanged("IsBusy2");
            }
        }

        public string CardID { get; set; }

        public bool IsVisibleDecisionPopUp
        {
            get { return isVisibleDecisionPopUp; }
            set
            {
                isVisibleDecisionPopUp = value;
                OnPropertyChanged("IsVisibleDecisionPopUp");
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
        /// Id from the last successful AsyncGetTransactionId call on iOS; ReturnSucessStatus uses
        /// it when the handler passes an empty string.
        /// </summary>
        public string transactionId { get; set; }

        public string DefaultCardAlertMessage
        {
            get { return defaultCardAlertMessage; }
            set
            {
                defaultCardAlertMessage = value;
                OnPropertyChanged("DefaultCardAlertMessage");
            }
        }
        public bool IsDafaultCardPopUp
        {
            get { return isDafaultCardPopUp; }
            set
            {
                isDafaultCardPopUp = value;
                OnPropertyChanged("IsDafaultCardPopUp");
            }
        }
        #endregion
        /// <summary>
        /// FillUserSavedCard replaces it as a whole, which raises one change notification, while
        /// CmdDecisionYes removes single items in place. It stays null until a load returns at
        /// least one card.
        /// </summary>
        public ObservableCollection<SavedCardModel> Cards
        {
            get { return cards; }
            set
            {
                cards = value;
                OnPropertyChanged("Cards");
            }
        }
        /// <summary>
        /// Each command is created on first get and cached in its backing field, so the view gets
        /// the same instance on every read.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get
            {
                return closeErrorPopupCmd ??
                    (closeErrorPopupCmd = new Command(() =>
                    {
                        try
                        {
                            IsErrorPopupView = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }

        //To Remove PopUp View
        public Command RemovePopupCmd
        {
            get
            {
                return removePopupCmd ??
                    (removePopupCmd = new Command(() =>
                    {
                        try
                        {
                            // Closes the agreement, error and success popups together, so it works
                            // as the dismiss action for any of them.
                            IsVisiablePaymentAgreeMentPopUp = false;
                            IsErrorPopupView = false;
                            IsSuccessPopupView = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }

        /// <summary>
        /// Three outcomes: offline shows the no-internet error; online with the agreement unchecked
        /// opens the agreement popup; otherwise it sets IsBusy2 and runs OpenNetsSdk in the
        /// background. IsBusy2 stays true until OpenNetsSdk, ReturnSucessStatus or
        /// PaymentFailedHandler clears it.
        /// </summary>
        public Command AddCard
        {
            get
            {
                return addCard ??
                    (addCard = new Command(() =>
                    {
                        try
                        {

                            if (Helper.IsNetworkAvailablity())
                            {

                                if (PaymentAgreeCheckedStatus)
                                {
                                    IsBusy2 = true;
                                    // OpenNetsSdk is async void, so Task.Run only starts it. Its
                                    // exceptions are handled by its own catch, not by the try
                                    // around this call.
                                    Task.Run(() =>
                                    {
                                        OpenNetsSdk();
                                    });
                                }
                                else
                                {
                                    IsVisiablePaymentAgreeMentPopUp = true;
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
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));

            }
        }

        /// <summary>
        /// Only stages the deletion: it records the card passed as the command parameter and opens
        /// the confirmation popup, and CmdDecisionYes makes the service call. A parameter that is
        /// not a SavedCardModel stores null.
        /// </summary>
        public Command DeleteCard
        {

            get
            {
                return deleteCard ??
                    (deleteCard = new Command((args) =>
                    {
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                IsVisibleDecisionPopUp = true;
                                AlertMessage = SelriTorResource.DeleteCardMsg1;
                                AlertMessage1 = SelriTorResource.DeleteCardMsg2;
                                savecardmodal = args as SavedCardModel;

                            }
                            else
                            {
                                AlertMessage = SelriTorResource.NoInternetAvailable;
                                IsErrorPopupView = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }

        /// <summary>
        /// Stages a default change the way DeleteCard stages a deletion, but into SavecardModel and
        /// without a network check; DefaultCardYes makes that check.
        /// </summary>
        public Command SetAsDefault
        {
            get
            {
                return setAsDefault ??
                    (setAsDefault = new Command((args) =>
                    {
                        try
                        {
                            SavecardModel = args as SavedCardModel;
                            DefaultCardAlertMessage = SelriTorResource.SetDefaultCardMsg;
                            IsDafaultCardPopUp = true;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }

        /// <summary>
        /// FillUserSavedCard is async void and is not awaited here, so the list updates later, when
        /// the service replies, and its exceptions are handled inside it.
        /// </summary>
        public Command LoadItemCommand
        {
            get
            {
                return loadItemCommand ??
                    (loadItemCommand = new Command(() =>
                    {
                        try
                        {
                            IsBusy = true;
                            FillUserSavedCard();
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
        public Command RemoveDecionBox
        {

            get
            {
                return removeDecionBox ??
                    (removeDecionBox = new Command(() =>
                    {
                        try
                        {
                            IsVisibleDecisionPopUp = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }
        /// <summary>
        /// Deletes by deactivation: it sends an edit for the staged card with IsActive and
        /// IsDefault both false. The card leaves Cards only when the service returns a non-null
        /// response; the popup closes either way.
        /// </summary>
        public Command CmdDecisionYes
        {

            get
            {
                return cmdDecisionYes ??
                        (cmdDecisionYes = new Command(async () =>
                        {
                            try
                            {
                                // Read into a local before the await, so a later DeleteCard that
                                // replaces savecardmodal does not change which card is sent or
                                // removed here.
                                var cardDetail = savecardmodal;
                                EditUserCardDetailsRequestModal editUserCardDetailsRequestModal =
                                    new EditUserCardDetailsRequestModal();
                                editUserCardDetailsRequestModal.UserDetails = new UserDetails();
                                editUserCardDetailsRequestModal.UserDetails.LoginUserId = Helper.LoginUserId;
                                editUserCardDetailsRequestModal.UserDetails.LoginUserRoleId = Helper.LoginUserRoleId;
                                editUserCardDetailsRequestModal.UserCardDetails = new UserCardDetails();
                                // CardID holds the service id as a string, formatted by
                                // FillUserSavedCard, so "42" turns back into 42 here.
                                editUserCardDetailsRequestModal.UserCardDetails.Id = Convert.ToInt32(cardDetail.CardID);
                                editUserCardDetailsRequestModal.UserCardDetails.IsActive = false;
                                editUserCardDetailsRequestModal.UserCardDetails.IsDefault = false;
                                IsBusy2 = true;
                                var response = await SelriTorService.AsyncEditUserCardDetails(editUserCardDetailsRequestModal);
                                IsBusy2 = false;
                                if (response != null)
                                {
                                    Cards.Remove(cardDetail);
                                }
                                IsVisibleDecisionPopUp = false;

                            }
                            catch (Exception ex)
                            {
                                IsVisibleDecisionPopUp = false;
                                IsBusy2 = false;
                                Helper.GlobalErrorTrashing(ex);
                            }
                        }));
            }
        }
        /// <summary>
        /// Same effect as RemoveDecionBox: closes the delete confirmation and leaves the staged
        /// card as it is.
        /// </summary>
        public Command CmdDecisionNo
        {
            get
            {
                return cmdDecisionNo ??
                    (cmdDecisionNo = new Command(() =>
                    {
                        try
                        {
                            IsVisibleDecisionPopUp = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }

        public Command RemoveCardpopup
        {
            get
            {
                return removeCardpopup ??
                    (removeCardpopup = new Command(() =>
                    {
                    }));
            }
        }

        public Command DefaultCardNo
        {
            get
            {
                return defaultCardNo ??
                    (defaultCardNo = new Command(() =>
                    {
                        try
                        {
                            IsDafaultCardPopUp = false;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    }));
            }
        }
        /// <summary>
        /// Sends an edit with IsActive and IsDefault true for the staged card. On a non-null result
        /// it reloads the whole list rather than editing one item, so every card's label and button
        /// visibility are recomputed from the server's reply. Offline, it closes the confirmation
        /// first and then shows the no-internet error.
        /// </summary>
        public Command DefaultCardYes
        {
            get
            {
                return defaultCardYes ??
                (defaultCardYes = new Command(async () =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            var m = SavecardModel;
                            if (m != null)
                            {
                                EditUserCardDetailsRequestModal editUserCardDetailsRequestModal =
                                    new EditUserCardDetailsRequestModal();
                                editUserCardDetailsRequestModal.UserDetails = new UserDetails();
                                editUserCardDetailsRequestModal.UserDetails.LoginUserId = Helper.LoginUserId;
                                editUserCardDetailsRequestModal.UserDetails.LoginUserRoleId = Helper.LoginUserRoleId;
                                editUserCardDetailsRequestModal.UserCardDetails = new UserCardDetails();
                                editUserCardDetailsRequestModal.UserCardDetails.Id = Convert.ToInt32(m.CardID);
                                editUserCardDetailsRequestModal.UserCardDetails.IsActive = true;
                                editUserCardDetailsRequestModal.UserCardDetails.IsDefault = true;
                                IsBusy2 = true;

                                var result = await SelriTorService.AsyncEditUserCardDetails(editUserCardDetailsRequestModal);
                                IsBusy2 = false;
                                if (result != null)
                                {

                                    FillUserSavedCard();
                                }
                                IsDafaultCardPopUp = false;
                            }

                        }
                        else
                        {
                            IsDafaultCardPopUp = false;
                            AlertMessage = SelriTorResource.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        IsBusy2 = false;
                        IsDafaultCardPopUp = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        /// <summary>
        /// On iOS it first asks the service for a transaction id for the stored user, saves it in
        /// transactionId and opens the save-card activity with it. On other platforms it opens the
        /// activity with an empty id and makes no service call. When the activity opens, IsBusy2
        /// stays set; ReturnSucessStatus and PaymentFailedHandler are what clear it in this class.
        /// </summary>
        public async void OpenNetsSdk()
        {
            try
            {
            if (Device.RuntimePlatform == "iOS")
            {
                // The stored user JSON gives the role and user id. If it does not deserialize to
                // an object with a data part, the exception lands in the catch below, which clears
                // IsBusy2.
                var data = Helper.GetUserData("UserData");
                LoginResponse userData = JsonConvert.DeserializeObject<LoginResponse>(data);

                LoginRequestModal LoginRequestModal = new LoginRequestModal() { LoginUserRoleId = userData.loginUserRoleId ,LoginUserId = userData.data.id };
                var trans = await SelriTorService.AsyncGetTransactionId(LoginRequestModal);
                // A null or unsuccessful reply never opens the provider flow; it clears IsBusy2
                // and shows the card verification error instead.
                if (trans != null)
                {
                    if (trans.Success)
                    {
                        transactionId = trans.TransactionId;
                         DependencyService.Get<IPayment>().OpenSaveActivity(trans.TransactionId, "MyCardViewModal");
                    }
                }
                if (trans == null || !trans.Success)
                {
                    AlertMessage = SelriTorResource.UnabletoVerifyCard;
                    IsErrorPopupView = true;
                    IsBusy2 = false;
                }
            }
            else
            {
                DependencyService.Get<IPayment>().OpenSaveActivity("", "MyCardViewModal");
            }
            }
            catch (Exception ex)
            {
                IsBusy2 = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Registers the card for the given transaction id. The argument is used unless it is
        /// exactly the empty string; a null argument is not empty and is passed through as is. On a
        /// successful response it reloads the list and shows the success popup; a null or
        /// unsuccessful response shows the verification error. IsBusy2 is cleared in each branch,
        /// including the catch.
        /// </summary>
        public async void ReturnSucessStatus(string transactionID)
        {
            try
            {
                ReisterCardResponse reisterCardResponse;
                var payment = new RegisterCard();
                if (transactionID != "")
                {
                    reisterCardResponse = await payment.RegisterSaveCard(transactionID);
                }
                else
                {
                    reisterCardResponse = await payment.RegisterSaveCard(transactionId);
                }

                if (reisterCardResponse != null && reisterCardResponse.success)
                {
                    // Goes through the static instance, so the reload targets the most recently
                    // constructed view model, which is this one unless another was created since.
                    myCardViewModal.FillUserSavedCard();
                    IsBusy2 = false;
                    IsSuccessPopupView = true;
                    AlertMessage = SelriTorResource.CardSavedSucessfully;
                }
                else
                {
                    AlertMessage = SelriTorResource.UnabletoVerifyCard;
                    IsErrorPopupView = true;
                    IsBusy2 = false;
                }

            }
            catch(Exception ex)
            {
                IsBusy2 = false;
                Helper.GlobalErrorTrashing(ex);  
            }
        }

        //This is a Return Property Which is Use For Changing the Switch Button Status According To API Response
        public string ResturnDefaultCardStatus(bool status)
        {
            string cardStatus = SelriTorResource.No;

            // Besides returning the YES or No label, it sets IsvisiableDefaultButton, one property
            // for the whole view model. FillUserSavedCard calls it once per card, so the value
            // left afterwards belongs to the last card in the reply; each card's own button
            // visibility comes from IsVisibleDefault.
            if (status)
            {
                IsvisiableDefaultButton = false;
                cardStatus = SelriTorResource.YES;
            }
            else
            {
                IsvisiableDefaultButton = true;
                cardStatus = SelriTorResource.No;
            }
            return cardStatus;
        }

        //This Method is Use For Filling The Saved Card Collection
        public async void FillUserSavedCard()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    List<SavedCardModel> saveCardCollection = new List<SavedCardModel>();

                    // Same stored-user lookup as OpenNetsSdk; a missing or malformed entry throws
                    // into the catch below.
                    var data = Helper.GetUserData("UserData");
                    LoginResponse userData = JsonConvert.DeserializeObject<LoginResponse>(data);
                    LoginRequestModal loginRequestModal = new LoginRequestModal()
                    { LoginUserId = userData.data.id, LoginUserRoleId = userData.loginUserRoleId };

                    var saveCardResponse = await SelriTorService.AsyncRetriveSavedCard(loginRequestModal);
                    if (saveCardResponse != null)
                    {
                        if (saveCardResponse.Count > 0)
                        {
                            foreach (var lstValue in saveCardResponse)
                            {
                                SavedCardModel savecardmodel = new SavedCardModel();
                                // The numeric Id becomes a string (42 becomes "42");
                                // CmdDecisionYes and DefaultCardYes convert it back with
                                // Convert.ToInt32.
                                savecardmodel.CardID = Convert.ToString(lstValue.Id);
                                savecardmodel.CardNumber = lstValue.Usercard;
                                // Reading DeleteCard and SetAsDefault here creates them if needed,
                                // so every card shares the same two command instances, which
                                // expect the card as their parameter.
                                savecardmodel.DeleteCommand = DeleteCard;
                                // Inverse of IsDefault: the set-as-default button shows only on
                                // cards that are not already the default.
                                savecardmodel.IsVisibleDefault = !lstValue.IsDefault;
                                savecardmodel.SetAsDefaultCommand = SetAsDefault;
                                savecardmodel.CardBussinessCategory = lstValue.PaymentMethod;
                                savecardmodel.CardExpirationDate = string.Empty;
                                // Returns SelriTorResource.YES for the default card and
                                // SelriTorResource.No otherwise; the sort below reads this label.
                                savecardmodel.CardType = ResturnDefaultCardStatus(lstValue.IsDefault);
                                savecardmodel.MyPrCardImageoperty = string.Empty;
                                saveCardCollection.Add(savecardmodel);
                            }
                            // Sorts on the label text from ResturnDefaultCardStatus, so the
                            // default card comes first only while SelriTorResource.YES resolves to
                            // exactly "YES"; a localized or renamed resource leaves the list in
                            // service order. OrderByDescending is stable, so non-default cards
                            // keep the order the service returned.
                            saveCardCollection =
                                saveCardCollection.OrderByDescending(x => x.CardType == "YES").ToList();
                            // Assigning a new collection, rather than editing the old one, raises
                            // a single Cards change for the whole list.
                            Cards = new ObservableCollection<SavedCardModel>(saveCardCollection);

                        }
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
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Starts ReturnSucessStatus without awaiting it (it is async void), so this returns before
        /// the card is registered.
        /// </summary>
        public void PaymentSucessHandler(string transactionId)
        {
            ReturnSucessStatus(transactionId);
        }

        /// <summary>
        /// Shows the same verification error as a failed registration and clears the IsBusy2 flag
        /// that AddCard set.
        /// </summary>
        public void PaymentFailedHandler()
        {
            AlertMessage = SelriTorResource.UnabletoVerifyCard;
            IsErrorPopupView = true;
            IsBusy2 = false;
        }

        public void SuccessfulPayment(string transactionId)
        {
        }
    }
}
