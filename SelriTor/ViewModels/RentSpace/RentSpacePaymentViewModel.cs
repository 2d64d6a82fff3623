/*
 * Runs the payment screen for renting one or more spaces of a single product. The constructor
 * works out a VAT-inclusive unit price and a total, then loads the user's saved cards in the
 * background. The user picks a card through CheckCommand, which keeps it in _savedCardModel and
 * redraws the radio state of every card in Cards. The user must also turn on AcceptPrivacy before
 * PayNowCommand sends the payment. Adding a card goes through the platform IPayment service, and
 * its success callback registers the card and reloads Cards, while failures surface through
 * AlertMessage and IsErrorPopupView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Dependency;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;

using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

using System.Windows.Input;
using MvvmHelpers.Commands;
using Newtonsoft.Json;



namespace SelriTor.ViewModels.RentSpace
{
    /// <summary>
    /// The parameterized constructor publishes the newly built object through the static Instance
    /// property, so code holding no reference can still reach the current screen.
    /// </summary>
    public class RentSpacePaymentViewModel : BaseViewModel
    {
        #region Private Variables

        /// <summary>
        /// Static, so the transaction id fetched by AddCard on iOS outlives the instance;
        /// ReturnSuccessStatus falls back to it when its caller passes an empty id.
        /// </summary>
        private static string _transactionID;
        /// <summary>
        /// The card payment will use; only its CardID is read. It starts as an empty model, gets
        /// the default card's id while cards load, and is replaced by whatever CheckCommand
        /// receives.
        /// </summary>
        private SavedCardModel _savedCardModel;

        private int rentSpaceCount;
        private decimal totalAmount;
        private decimal priceIncludeVat;

        /// <summary>
        /// Separate from the inherited IsBusy: network work here toggles LocalIsBusy, while
        /// GoBackAsync only checks IsBusy.
        /// </summary>
        private bool _localIsBusy;
        private bool _paymentSuccess;
        private bool _acceptPrivacy;

        private ICommand _backCommand;
        private ICommand _payNowCommand;
        private ICommand _removePaymentPopupCmd;

        private Command _checkCommand;
        private Command _addCard;

        private Command _togglePrivacy;

        private RentingSpaceProduct productSelected;
        private ObservableCollection<SavedCardModel> _cards;
        private Command closeErrorPopupCmd;

        #endregion Private Variables
        /// <summary>
        /// Default Constructor
        /// </summary>
        public RentSpacePaymentViewModel()
        {
        }

        /// <summary>
        /// Rounds the unit price to two decimals before multiplying by the count, using
        /// Math.Round's default round-half-to-even. For example, a unit price of 10.125 becomes
        /// 10.12, and 4 spaces give 40.48 rather than 40.50.
        /// </summary>
        public RentSpacePaymentViewModel(RentingSpaceProduct product, int NoOfRentSpace)
        {
            Instance = this;
            // Starting with an empty model means PayAmountForProductAsync can read CardID before
            // any card has loaded; the empty id then yields the "select card" message.
            _savedCardModel = new SavedCardModel();
            RentSpaceCount = NoOfRentSpace;

            // Must be assigned before the price line below, which reads ProductSelected; a null
            // product fails there.
            ProductSelected = product;
            AcceptPrivacy = false;

            PriceIncludeVat = Math.Round(ProductSelected.Price + ((ProductSelected.VAT / 100) * ProductSelected.Price), 2);
            TotalAmount = PriceIncludeVat * RentSpaceCount;

            //Assiging Commands
            PayNowCommand = new AsyncCommand(PayAmountForProductAsync);
            // Closing the success popup is done by navigating to the agreements page, see
            // HandleProductPaymentSuccessAsync.
            RemovePaymentPopupCmd = new AsyncCommand(HandleProductPaymentSuccessAsync);

            BackCommand = new AsyncCommand(GoBackAsync);
            // Preset here, and set again to the same text when a payment succeeds.
            AlertMessage = SelriTorResource.PaymentSucessFull;

            //Task.Run
            Task.Run(() => FillUserSavedCard());
        }
        public RentingSpaceProduct ProductSelected
        {
            get { return productSelected; }
            set
            {
                productSelected = value;
                OnPropertyChanged("ProductSelected");
            }
        }
        public int RentSpaceCount
        {
            get
            {
                return rentSpaceCount;
            }
            set
            {
                rentSpaceCount = value;
                OnPropertyChanged("RentSpaceCount");
            }
        }

        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        public bool PaymentSuccess
        {
            get
            {
                return _paymentSuccess;
            }
            set
            {
                _paymentSuccess = value;
                OnPropertyChanged("PaymentSuccess");
            }
        }
        public decimal PriceIncludeVat
        {
            get
            {
                return priceIncludeVat;
            }

            set
            {
                priceIncludeVat = value;
                OnPropertyChanged("PriceIncludeVat");
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return _backCommand;
            }
            set
            {
                _backCommand = value;
                OnPropertyChanged("BackCommand");
            }
        }

        public ICommand PayNowCommand
        {
            get
            {
                return _payNowCommand;
            }
            set
            {
                _payNowCommand = value;
                OnPropertyChanged("PayNowCommand");
            }
        }

        public bool LocalIsBusy
        {
            get
            {
                return _localIsBusy;
            }
            set
            {
                _localIsBusy = value;
                OnPropertyChanged("LocalIsBusy");
            }
        }

        public bool AcceptPrivacy
        {
            get
            {
                return _acceptPrivacy;
            }
            set
            {
                _acceptPrivacy = value;
                OnPropertyChanged("AcceptPrivacy");
            }
        }

        /// <summary>
        /// Pops the current page off the detail navigation stack, doing nothing while the inherited
        /// IsBusy is set; errors go to the global handler.
        /// </summary>
        public async Task GoBackAsync()
        {
            try
            {
                if (IsBusy == true)
                    return;



                await App.MasterDetailPage.Detail.Navigation.PopAsync();


                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);

        }
        }

        public ObservableCollection<SavedCardModel> Cards
        {
            get { return _cards; }
            set
            {
                _cards = value;
                OnPropertyChanged("Cards");
            }
        }

        /// <summary>
        /// Set only by the parameterized constructor; the default constructor leaves it unchanged.
        /// </summary>
        public static RentSpacePaymentViewModel Instance { get; private set; }

        /// <summary>
        /// Command method for addcard event.
        /// </summary>
        public Command AddCard
        {
            // Built once and cached. On iOS it first asks the server for a transaction id for the
            // logged-in user, stores it in _transactionID and hands it to IPayment; other
            // platforms open the save screen with an empty id. The second argument passes this
            // view model's name as text. If the transaction request returns null or unsuccessful,
            // nothing further happens and no message is shown.
            get
            {
                if (_addCard == null)
                {
                    _addCard = new Command(async () =>


                    {
                        try
                        {
                            if (Helper.IsNetworkAvailablity())
                            {
                                if (Device.RuntimePlatform == "iOS")
                                {
                                    // The user comes from the stored "UserData" JSON; if it is
                                    // missing or malformed the exception is caught below.
                                    LoginResponse response = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));

                                    LoginRequestModal loginRequestModal = new LoginRequestModal();
                                    loginRequestModal.LoginUserRoleId = response.loginUserRoleId;
                                    loginRequestModal.LoginUserId = response.data.id;
                                    LocalIsBusy = true;
                                    GetTransactionIdResponse transactionIdResponse = await SelriTorService.AsyncGetTransactionId(loginRequestModal);
                                        // Busy is cleared as soon as the request returns, before
                                        // its result is checked.
                                        LocalIsBusy = false;
                                    if (transactionIdResponse != null)
                                    {
                                        if (transactionIdResponse.Success)
                                        {
                                            _transactionID = transactionIdResponse.TransactionId;
                                            DependencyService.Get<IPayment>().OpenSaveActivity(transactionIdResponse.TransactionId, "RentSpacePaymentViewModel");
                                        }
                                    }
                                }
                                else
                                {
                                    DependencyService.Get<IPayment>().OpenSaveActivity("", "RentSpacePaymentViewModel");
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
                            LocalIsBusy = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return _addCard;
            }
        }

        public Command TogglePrivacy
        {

            get
            {
                // Flips the flag that PayAmountForProductAsync requires to be true before it will
                // pay.
                return _togglePrivacy ?? (_togglePrivacy = new Command(async () =>


                {
                    try
                    {
                        AcceptPrivacy = !AcceptPrivacy;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }

        }

        #region Save Card Logic

        /// <summary>
        /// Autofill UserSaveCars
        /// </summary>
        /// <returns></returns>   
        public async Task FillUserSavedCard()
        {
            // Replaces Cards with a freshly built collection, so selection visuals are rebuilt
            // from the server's default flags and any earlier pick is dropped. A null result
            // leaves Cards as an empty collection. When offline, Cards is left unchanged and only
            // the error popup is shown.
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    LocalIsBusy = true;

                    ObservableCollection<SavedCardModel> saveCardCollection = new ObservableCollection<SavedCardModel>();
                    LoginResponse response = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    List<GetUserCardResponse> result = await SelriTorService.AsyncRetriveSavedCard(new LoginRequestModal { LoginUserId = response.data.id, LoginUserRoleId = response.loginUserRoleId });

                    //service method solved we will get the requirement list of card details.

                    if (result != null)
                    {
                        foreach (GetUserCardResponse item in result)
                        {
                            SavedCardModel savedCardModel = new SavedCardModel();
                            savedCardModel.CardImage = GetCardLogo(item.PaymentMethod);
                            savedCardModel.CardID = Convert.ToString(item.Id);
                            savedCardModel.CardNumber = item.Usercard;
                            // Shown only on cards that are not already the default.
                            savedCardModel.IsVisibleDefault = !item.IsDefault;
                            savedCardModel.CardBussinessCategory = item.PaymentMethod;
                            savedCardModel.CardExpirationDate = string.Empty;
                            savedCardModel.CardType = ResturnDefaultCardStatus(item.IsDefault);
                            savedCardModel.MyPrCardImageoperty = string.Empty;
                            savedCardModel.IsVisibleCheck = item.IsDefault;
                            savedCardModel.IsVisibleUnCheck = !item.IsDefault;
                            // Every card shares the single cached CheckCommand, which receives the
                            // tapped card as its argument.
                            savedCardModel.CheckCommand = CheckCommand;
                            if (item.IsDefault)
                            {
                                // Only the id is copied into _savedCardModel, not the card
                                // instance. If several cards are flagged default, the last one in
                                // the list wins.
                                _savedCardModel.CardID = Convert.ToString(item.Id);
                            }
                            saveCardCollection.Add(savedCardModel);
                        }
                    }

                    Cards = saveCardCollection;

                    LocalIsBusy = false;
                }
                else
                {
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        /// <summary>
        /// Maps the default flag to the localized YES or No text shown as the card type.
        /// </summary>
        public string ResturnDefaultCardStatus(bool status)
        {
            string strStatus = SelriTorResource.No;

            if (status == true)
            {
                strStatus = SelriTorResource.YES;
            }
            else
            {
                strStatus = SelriTorResource.No;
            }

            return strStatus;
        }

        /// <summary>
        /// Exact, case-sensitive matches on the payment method; unknown or null methods fall back
        /// to "creditcard". Some results carry a ".png" extension and others do not.
        /// </summary>
        public string GetCardLogo(string paymentMethod)
        {
            string logo = string.Empty;
            if (paymentMethod == "Visa")
            {
                logo = "visaNew.png";
            }
            else if (paymentMethod == "MasterCard")
            {
                logo = "MasterCard";
            }
            else if (paymentMethod == "AmericanExpress")
            {
                logo = "AmericanExpress";
            }
            else if (paymentMethod == "Vipps")
            {
                logo = "vippsNew.png";
            }
            else
            {
                logo = "creditcard";
            }
            return logo;
        }


        /// <summary>
        /// Command method for check event.
        /// </summary>
        public Command CheckCommand
        {
            get
            {
                // The argument is expected to be a SavedCardModel. Anything else becomes null
                // after the cast, which leaves every card unchecked and _savedCardModel set to
                // null.
                return _checkCommand ?? (_checkCommand = new Command((args) =>
                {
                    try
                    {

                        SavedCardModel savedCardModel = args as SavedCardModel;
                        DeselectRadioButton(savedCardModel);
                        _savedCardModel = savedCardModel;
                    }
                    catch (Exception ex)
                    {
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));
            }
        }

        /// <summary>
        /// Compares by reference, so selectedCard must be one of the instances currently in Cards,
        /// and Cards must already be loaded. The chosen card shows its check and every other card
        /// shows its uncheck.
        /// </summary>
        public void DeselectRadioButton(SavedCardModel selectedCard)
        {
            foreach (SavedCardModel item in Cards)
            {

                // Select Required Item
                if (item == selectedCard)
                {
                    item.IsVisibleCheck = true;
                    item.IsVisibleUnCheck = false;
                    continue;
                }
                else
                {
                    item.IsVisibleCheck = false;
                    item.IsVisibleUnCheck = true;
                }


            }



        }



        /// <summary>
        /// Starts card registration on a thread-pool thread and returns without waiting for it. The
        /// busy flag is therefore set and cleared around queuing the work, not around the
        /// registration itself.
        /// </summary>
        public void PaymentSucessHandler(string transactionID)
        {

            LocalIsBusy = true;

            Task.Run(() => ReturnSuccessStatus(transactionID));


            LocalIsBusy = false;

        }
        /// <summary>
        /// Shows the "unable to verify card" error and clears busy.
        /// </summary>
        public void PaymentFailedHandler()
        {
            AlertMessage = SelriTorResource.UnabletoVerifyCard;
            IsErrorPopupView = true;
            LocalIsBusy = false;
        }

        /// <summary>
        /// Registers the saved card with the given transaction id. Only an exact empty string falls
        /// back to the static _transactionID from AddCard, so a null id is passed through as is. On
        /// success the cards are reloaded so the new one appears; otherwise the "unable to verify
        /// card" popup is shown.
        /// </summary>
        public async void ReturnSuccessStatus(string transactionID)
        {
            try
            {
                RegisterCard registerCard = new RegisterCard();
                ReisterCardResponse responseObject;
                if (transactionID != "")
                {
                    responseObject = await registerCard.RegisterSaveCard(transactionID);

                }
                else
                {
                    responseObject = await registerCard.RegisterSaveCard(_transactionID);
                }



                // A null response throws here and is handled by the catch below.
                if (responseObject.success)
                {

                    await FillUserSavedCard();
                }
                else
                {
                    LocalIsBusy = false;

                    AlertMessage = SelriTorResource.UnabletoVerifyCard;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;

                Helper.GlobalErrorTrashing(ex);
            }
        }
        #endregion

        public Command CloseErrorPopupCmd
        {
            get
            {
                // Hides the error popup that validation and network failures show.
                return closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(() =>
                {
                    try
                    {
                        IsErrorPopupView = false;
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
        /// Checks network, then privacy acceptance, then that a card id is selected; each failure
        /// sets its own message and shows the error popup. The request pays for the single
        /// agreement of ProductSelected, is flagged only as a product payment and reserves
        /// TotalAmount from the constructor.
        /// </summary>
        public async Task PayAmountForProductAsync()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    if (AcceptPrivacy)
                    {
                        if (!string.IsNullOrEmpty(_savedCardModel.CardID))
                        {
                            NetsPayRequest netsPayRequest = new NetsPayRequest();

                            netsPayRequest.ParkingIDs = new List<int>() { ProductSelected.AgreementDetailId };

                            // A non-numeric card id throws a FormatException, which the catch
                            // below hands to the global handler.
                            netsPayRequest.CardID = Convert.ToInt32(_savedCardModel.CardID);

                            netsPayRequest.WaitCapture = false;
                            netsPayRequest.IsBooking = false;
                            netsPayRequest.IsParking = false;
                            netsPayRequest.IsCharging = false;
                            netsPayRequest.IsProduct = true;
                            netsPayRequest.ReservePrice = TotalAmount;

                            LocalIsBusy = true;

                            SuccessResponse response = await SelriTorService.AsyncPayNow(netsPayRequest);
                            LocalIsBusy = false;
                            // A null response counts as a failed transaction.
                            if (response != null && response.Success)
                            {
                                // Show Success Popup.
                                IsRemovePopup = true;
                                // Shows the success popup, which stays up until
                                // RemovePaymentPopupCmd runs.
                                PaymentSuccess = true;
                                AlertMessage = SelriTorResource.PaymentSucessFull;
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.TransactionFailed;
                                IsErrorPopupView = true;
                            }
                        }
                        else
                        {
                            AlertMessage = SelriTorResource.Selectcard;
                            IsErrorPopupView = true;
                        }
                    }
                    else
                    {
                        AlertMessage = SelriTorResource.AccpetTermConditionValidationMsg;
                        IsErrorPopupView = true;
                    }
                }
                else
                {
                    LocalIsBusy = false;
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        #region  Terms and conditions link

        private Command commandURL1;
        /// <summary>
        /// Opens the terms page in the system-preferred browser with a visible title; failures go
        /// to the global handler.
        /// </summary>
        public Command CommandURL1
        {
            get
            {
                if (commandURL1 == null)
                    commandURL1 = new Command(async () =>


                    {
                        try
                        {
                            string URL = "https://www.parkingterms.example/terms-of-service";

                            var options = new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Show,
                                PreferredToolbarColor = Color.AliceBlue,
                                PreferredControlColor = Color.Violet
                            };
                            await Browser.OpenAsync(URL, options);
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });

                return commandURL1;
            }
        }
        #endregion

        #region Product Payment Success Popup

        /// <summary>
        /// Hides the success popup first, then pushes the agreements page onto the detail stack,
        /// leaving this payment page beneath it.
        /// </summary>
        public async Task HandleProductPaymentSuccessAsync()
        {
            try
            {
                this.PaymentSuccess = false;
                await App.MasterDetailPage.Detail.Navigation.PushAsync(new MyAgreements());
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
            ;
        }
        /// <summary>
        /// Assigned in the constructor to HandleProductPaymentSuccessAsync.
        /// </summary>
        public ICommand RemovePaymentPopupCmd
        {
            get
            {
                return _removePaymentPopupCmd;
            }
            set
            {
                _removePaymentPopupCmd = value;
                OnPropertyChanged("RemovePaymentPopupCmd");
            }
        }
        #endregion
    }
}
