/*
 * Loads the signed-in user's agreements, maps each into a MyAgreementModal row that carries action
 * commands, and drives the popups for changing car limits, sharing, editing or deleting shares,
 * changing the default card and terminating. The constructor posts FillAgreements to the main
 * thread. FillAgreements fetches and sorts the list, fills MyAggrement and the unfiltered
 * LocalMyAggrement copy that SearchData filters, then loads the saved cards. Row commands copy the
 * chosen agreement into shared fields such as AgreementDetailId, OldCarLimit, agreementmonths and
 * SelectedShareAgreement before opening a popup. The matching send command reads those fields,
 * posts and reloads, so the opening command must run first.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Utility.Constants;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    /// <summary>
    /// IsBusy, AlertMessage, IsErrorPopupView, IsSuccessPopupView and GetAgreeMentt are not
    /// declared in this class and are reached through the GuestParkingViewModel base. Every flow
    /// here reports its outcome the same way: it sets AlertMessage first and then raises either the
    /// error popup flag or the success popup flag.
    /// </summary>
    public class MyAgreementsViewModal : GuestParkingViewModel
    {
        #region private Property
        /// <summary>
        /// The card that UpdateDefaultCard sends. FillUserSavedCard writes only its CardID, while
        /// CheckCommand replaces the whole object with the tapped card, so after a tap it is the
        /// same instance as one of the entries in Cards.
        /// </summary>
        SavedCardModel _savedCardModel;
        /// <summary>
        /// Built once by the CheckCommand getter and handed to every card row, so all cards share
        /// one instance.
        /// </summary>
        Command _checkCommand;
        Command _addCard;
        List<SavedCardModel> _cards;
        /// <summary>
        /// Range of the termination date picker. The constructor and TerminatePopUp both set it to
        /// run from now to a thousand years ahead.
        /// </summary>
        DateTime maxSeletedTerminationDate;
        DateTime minSeletedTerminationDate;
        /// <summary>
        /// Start of the notice period for an ordinary termination. The end date sent to the backend
        /// is this date plus agreementmonths, or this date alone when agreementmonths is 0.
        /// </summary>
        DateTime seletedTerminationDate;
        /// <summary>
        /// Set by TerminatePopUp according to whether the notice period still fits before the
        /// agreement's end date.
        /// </summary>
        bool hideTerminalDate;
        bool isAgreementTerminate;
        bool isRentSpaceAgreementTerminate;

        /// <summary>
        /// Text date typed in the expand/reduce popup. Send checks it against Constants.DateFormat
        /// with ValidateToDate and converts it with GetToDate.
        /// </summary>
        string seletedDate;
        /// <summary>
        /// Holds the row's display ToDate from the moment the expand/reduce popup opens, and Send
        /// passes it on unchanged as OldtoDate.
        /// </summary>
        string oldSelectedDate;
        string newSelectedDate;
        /// <summary>
        /// Car limits are kept as text for binding. Send and ProcessForSubmittion convert them with
        /// Convert.ToInt32, and an empty old limit is sent as 0.
        /// </summary>
        string newCarLimit;
        string agreementName;
        string oldCarLimit;
        /// <summary>
        /// Share popup inputs used by both the add flow and the edit flow. ShareAgreement and
        /// EditSharedAgreement prefill ShareCarLimit, and only SendShareAgreement reads ShareEmail.
        /// </summary>
        string shareCarLimit;
        string shareEmail;
        string finalTerminationDate;

        /// <summary>
        /// Shows the yes/no decision box that sits between the termination popup and
        /// ProcessForSubmittion.
        /// </summary>
        bool isVisiableDecisionBox;
        /// <summary>
        /// A second busy flag placed around the action posts. It is separate from the IsBusy that
        /// FillAgreements drives, so a reload and a post each switch their own indicator.
        /// </summary>
        bool isBusy2;

        /// <summary>
        /// The list shown in the view. FillAgreements and BindData replace it as a whole instead of
        /// editing it in place, and it is set to null when the backend returns no agreements.
        /// </summary>
        ObservableCollection<MyAgreementModal> myAggrement;
        /// <summary>
        /// Unfiltered rows from the last successful load. SearchData always filters from this copy,
        /// so clearing the search brings every row back.
        /// </summary>
        List<MyAgreementModal> localMyAggrement;

        bool isVisiablePlus;
        bool isVisibleMinus;

        /// <summary>
        /// Only TerminateRentalSpaceAgreement sets this title.
        /// </summary>
        string alertTitle;
        /// <summary>
        /// Each of these flags shows one action popup, and CloseErrorPopupCmd clears all of them
        /// together.
        /// </summary>
        bool isVisiableReduceAgreement;
        bool isVisiableShareAgreement;
        bool isVisiableEditDefaultCard;
        bool isVisiableDeleteShareAgreement;
        bool isVisiableEditShareAgreement;

        /// <summary>
        /// The agreement that the open popup acts on. Every row command overwrites it and the send
        /// commands read it later, so only the row opened most recently is targeted.
        /// </summary>
        int AgreementDetailId;

        string AgreementStatus;

        /// <summary>
        /// Display texts for the termination popup, which TerminatePopUp fills from the chosen row.
        /// </summary>
        string terminateAgreeZone;
        string terminateAgreeCarLimit;
        string terminateAgreeEndDate;
        string terminateAgreeFinalDate;
        string terminateAgreeName;

        /// <summary>
        /// Notice period in months, parsed from the row's TerminationPeriod. It is 0 when the row
        /// has none.
        /// </summary>
        int agreementmonths;
        /// <summary>
        /// End date of the agreement being terminated. Null means the agreement has no end date,
        /// and then both termination-date checks are skipped.
        /// </summary>
        DateTime? agreementToDate;
        /// <summary>
        /// The date quoted in the rental termination message.
        /// </summary>
        DateTime selectedDate;

        #endregion
        #region Ctor
        public MyAgreementsViewModal()
            : base()
        {
            // TerminatePopUp sets the same range again each time it opens, so these values only
            // matter before the first termination popup.
            MinSeletedTerminationDate = DateTime.Now;
            // A far-future maximum leaves the termination picker with no practical upper bound.
            MaxSeletedTerminationDate = DateTime.Now.AddYears(1000);
            // An empty value skips the date parsing in the setter.
            SeletedDate = "";
            // Starts as an empty model so that UpdateDefaultCard can read CardID before any card
            // list has loaded. An empty CardID makes it ask the user to pick a card.
            _savedCardModel = new SavedCardModel();
            // Loading is posted to the main thread so the constructor returns first; errors are
            // logged and the busy flag is cleared.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    // FillAgreements sets IsBusy back to false as soon as its request returns. The
                    // indicator is therefore off during the card load and during GetAgreeMentt,
                    // even though this block switched it on first.
                    await FillAgreements();
                    // Runs only after the list and the saved cards have loaded. It is not declared
                    // in this class.
                    GetAgreeMentt();
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            });
        }

        #endregion
        #region Command
        /// <summary>
        /// FillUserSavedCard replaces this as a whole list. DeselectRadioButton walks it, so it
        /// must be loaded before any card's CheckCommand fires.
        /// </summary>
        public List<SavedCardModel> Cards
        {
            get
            {
                return _cards;
            }
            set
            {
                _cards = value;
                OnPropertyChanged("Cards");
            }
        }
        /// <summary>
        /// Fetches the user's saved cards and rebuilds Cards. The user id and role come from the
        /// JSON profile stored under "UserData", not from the SelriTorService fields. The default
        /// card shows the check mark, every other card shows the uncheck mark, and each card gets
        /// the shared CheckCommand. FillAgreements calls this after every successful list load.
        /// When offline, Cards keeps its old value and the error popup opens.
        /// </summary>
        public async Task FillUserSavedCard()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    ObservableCollection<SavedCardModel> saveCardCollection = new ObservableCollection<SavedCardModel>();
                    LoginResponse myProfile = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    List<GetUserCardResponse> data = await SelriTorService.AsyncRetriveSavedCard(new LoginRequestModal { LoginUserId = myProfile.data.id, LoginUserRoleId = myProfile.loginUserRoleId });
                    // A null response still produces an empty Cards list rather than a null one.
                    if (data != null)
                    {
                        // Cards keep the order in which the backend returned them.
                        foreach (GetUserCardResponse saveCard in data)
                        {
                            SavedCardModel card = new SavedCardModel();
                            card.CardImage = GetCardLogo(saveCard.PaymentMethod);
                            card.CardID = Convert.ToString(saveCard.Id);
                            card.CardNumber = saveCard.Usercard;
                            // True for every card except the default one.
                            card.IsVisibleDefault = !saveCard.IsDefault;
                            card.CardBussinessCategory = saveCard.PaymentMethod;
                            card.CardExpirationDate = string.Empty;
                            card.CardType = ResturnDefaultCardStatus(saveCard.IsDefault);
                            card.MyPrCardImageoperty = string.Empty;
                            // IsVisibleCheck and IsVisibleUnCheck are always opposite here, which
                            // is the same pairing DeselectRadioButton keeps when a card is tapped.
                            card.IsVisibleCheck = saveCard.IsDefault;
                            card.IsVisibleUnCheck = !saveCard.IsDefault;
                            card.CheckCommand = CheckCommand;
                            // Only the last card in the list decides the preselected CardID: a
                            // non-default card after the default one clears it back to empty.
                            _savedCardModel.CardID = saveCard.IsDefault ? Convert.ToString(saveCard.Id) : string.Empty;
                            saveCardCollection.Add(card);
                        }
                    }

                    Cards = new List<SavedCardModel>(saveCardCollection);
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
        /// Maps a payment method string to the image shown for a card, using exact, case-sensitive
        /// comparison. Four known strings have their own image. Anything else, including null or a
        /// name in different case, gets "creditcard".
        /// </summary>
        public string GetCardLogo(string paymentMethod)
        {
            string pr = string.Empty;
            if (paymentMethod == "Visa")
            {
                pr = "visaNew.png";

            }
            else if (paymentMethod == "MasterCard")
            {
                pr = "MasterCard";

            }
            else if (paymentMethod == "AmericanExpress")
            {
                pr = "AmericanExpress";
            }
            else if (paymentMethod == "Vipps")
            {
                pr = "vippsNew.png";
            }
            else
            {
                pr = "creditcard";
            }
            return pr;
        }
        public Command CheckCommand
        {
            get
            {
                if (_checkCommand == null)
                {
                    // The argument is the tapped SavedCardModel, passed by the card's binding.
                    _checkCommand = new Command((args) =>
                    {
                        try
                        {
                            SavedCardModel selectedSaveCard = args as SavedCardModel;
                            DeselectRadioButton(selectedSaveCard);
                            // The tapped card becomes the one UpdateDefaultCard sends. It must
                            // belong to Cards for the radio marks to stay consistent.
                            _savedCardModel = selectedSaveCard;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return _checkCommand;
            }
        }
        /// <summary>
        /// Marks one card checked and every other card unchecked, comparing by reference. If
        /// selectedCard is not an element of Cards, every card ends up unchecked.
        /// </summary>
        public void DeselectRadioButton(SavedCardModel selectedCard)
        {
            foreach (var savedCard in Cards)
            {
                if (savedCard == selectedCard)
                {
                    savedCard.IsVisibleCheck = true;
                    savedCard.IsVisibleUnCheck = false;
                }
                else
                {
                    savedCard.IsVisibleCheck = false;
                    savedCard.IsVisibleUnCheck = true;
                }
            }
        }
        /// <summary>
        /// Turns the default flag into the localized YES or No text that is shown as CardType.
        /// </summary>
        public string ResturnDefaultCardStatus(bool status)
        {
            string toDay = SelriTorResource.No;
            if (status == true)
            {
                toDay = SelriTorResource.YES;
            }
            else
            {
                toDay = SelriTorResource.No;
            }

            return toDay;
        }
        /// <summary>
        /// Gets or sets the maximum seleted termination date.
        /// </summary>
        /// <value>The maximum seleted termination date.</value>
        public DateTime MaxSeletedTerminationDate
        {
            get { return maxSeletedTerminationDate; }
            set
            {
                maxSeletedTerminationDate = value;
                OnPropertyChanged("MaxSeletedTerminationDate");
            }
        }
        /// <summary>
        /// Gets or sets the minimum seleted termination date.
        /// </summary>
        /// <value>The minimum seleted termination date.</value>
        public DateTime MinSeletedTerminationDate
        {
            get { return minSeletedTerminationDate; }
            set
            {
                minSeletedTerminationDate = value;
                OnPropertyChanged("MinSeletedTerminationDate");
            }
        }
        /// <summary>
        /// Gets or sets the seleted termination date.
        /// </summary>
        /// <value>The seleted termination date.</value>
        public DateTime SeletedTerminationDate
        {
            get { return seletedTerminationDate; }
            set
            {
                seletedTerminationDate = value;
                OnPropertyChanged("SeletedTerminationDate");
                // Setting the date also updates FinalTerminationDate, using the notice months
                // stored by TerminatePopUp. Set agreementmonths first, or the final date is
                // computed with the old month count.
                var finalTC = SeletedTerminationDate.AddMonths(agreementmonths);
                // FinalTerminationDate is display text only. ProcessForSubmittion recomputes the
                // end date from SeletedTerminationDate and agreementmonths rather than reading
                // this value.
                FinalTerminationDate = finalTC.ToString(Constants.DateFormat);
            }
        }
        /// <summary>
        /// Gets or sets the hide terminal date.
        /// </summary>
        /// <value>The hide terminal date.</value>
        public bool HideTerminalDate
        {
            get { return hideTerminalDate; }
            set
            {
                hideTerminalDate = value;
                OnPropertyChanged("HideTerminalDate");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is agreement terminate.
        /// </summary>
        /// <value><c>true</c> if this instance is agreement terminate; otherwise, <c>false</c>.</value>
        public bool IsAgreementTerminate
        {
            get { return isAgreementTerminate; }
            set
            {
                isAgreementTerminate = value;
                OnPropertyChanged("IsAgreementTerminate");
            }
        }

        public bool IsRentSpaceAgreementTerminate
        {
            get { return isRentSpaceAgreementTerminate; }
            set
            {
                isRentSpaceAgreementTerminate = value;
                OnPropertyChanged("IsRentSpaceAgreementTerminate");
            }
        }
        /// <summary>
        /// Gets or sets the seleted date.
        /// </summary>
        /// <value>The seleted date.</value>
        public string SeletedDate
        {
            get { return seletedDate; }
            set
            {
                seletedDate = value;
                try
                {
                    // Keeps only the part before the first space, so a value with a time such as
                    // "<date> 00:00:00" becomes the date in Constants.DateFormat. If parsing
                    // fails, the raw value is kept and the error is logged.
                    if (!string.IsNullOrEmpty(seletedDate))
                    {
                        if (seletedDate.Contains(" "))
                        {
                            string[] tempDate = seletedDate.Split(' ');
                            if (tempDate != null && tempDate.Length > 0)
                            {
                                // The first token is read with Convert.ToDateTime, which uses the
                                // device's current culture, and is then rewritten in
                                // Constants.DateFormat.
                                seletedDate = Convert.ToDateTime(tempDate[0]).ToString(Constants.DateFormat);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
                // The change is raised even when parsing failed, so the view then shows the raw
                // text.
                OnPropertyChanged("SeletedDate");
            }
        }
        public string OldSelectedDate
        {
            get { return oldSelectedDate; }
            set
            {
                oldSelectedDate = value;
                OnPropertyChanged("OldSelectedDate");
            }
        }
        public string NewSelectedDate
        {
            get { return newSelectedDate; }
            set
            {
                newSelectedDate = value;
                OnPropertyChanged("NewSelectedDate");
            }
        }
        public string NewCarLimit
        {
            get { return newCarLimit; }
            set
            {
                newCarLimit = value;
                OnPropertyChanged("NewCarLimit");
            }
        }
        public string AgreementName
        {
            get { return agreementName; }
            set
            {
                agreementName = value;
                OnPropertyChanged("AgreementName");
            }
        }
        public string OldCarLimit
        {
            get { return oldCarLimit; }
            set
            {
                oldCarLimit = value;
                OnPropertyChanged("OldCarLimit");
            }
        }
        public string ShareCarLimit
        {
            get { return shareCarLimit; }
            set
            {
                shareCarLimit = value;
                OnPropertyChanged("ShareCarLimit");
            }
        }
        public string ShareEmail
        {
            get { return shareEmail; }
            set
            {
                shareEmail = value;
                OnPropertyChanged("ShareEmail");
            }
        }

        /// <summary>
        /// Written both by the SeletedTerminationDate setter and by TerminatePopUp, so it shows
        /// whichever of them ran last.
        /// </summary>
        public string FinalTerminationDate
        {
            get { return finalTerminationDate; }
            set
            {
                finalTerminationDate = value;
                OnPropertyChanged("FinalTerminationDate");
            }
        }

        public bool IsVisiableDecisionBox
        {
            get { return isVisiableDecisionBox; }
            set
            {
                isVisiableDecisionBox = value;
                OnPropertyChanged("IsVisiableDecisionBox");
            }
        }

        /// <summary>
        /// The share, edit, delete and expand/reduce senders and ProcessForSubmittion set this back
        /// to false after their request returns, and again in their catch blocks.
        /// </summary>
        public bool IsBusy2
        {
            get { return isBusy2; }
            set
            {
                isBusy2 = value;
                OnPropertyChanged("IsBusy2");
            }
        }
        public ObservableCollection<MyAgreementModal> MyAggrement
        {
            get { return myAggrement; }
            set
            {
                myAggrement = value;
                OnPropertyChanged("MyAggrement");
            }
        }

        public List<MyAgreementModal> LocalMyAggrement
        {
            get { return localMyAggrement; }
            set
            {
                localMyAggrement = value;
                OnPropertyChanged("LocalMyAggrement");
            }
        }

        public bool IsVisiablePlus
        {
            get { return isVisiablePlus; }
            set
            {
                isVisiablePlus = value;
                OnPropertyChanged("IsVisiablePlus");
            }
        }

        public bool IsVisibleMinus
        {
            get { return isVisibleMinus; }
            set
            {
                isVisibleMinus = value;
                OnPropertyChanged("IsVisibleMinus");
            }
        }
        public string AlertTitle
        {
            get { return alertTitle; }
            set
            {
                alertTitle = value;
                OnPropertyChanged("AlertTitle");
            }
        }
        public bool IsVisiableReduceAgreement
        {
            get { return isVisiableReduceAgreement; }
            set
            {
                isVisiableReduceAgreement = value;
                OnPropertyChanged("IsVisiableReduceAgreement");
            }
        }
        public bool IsVisiableShareAgreement
        {
            get { return isVisiableShareAgreement; }
            set
            {
                isVisiableShareAgreement = value;
                OnPropertyChanged("IsVisiableShareAgreement");
            }
        }
        public bool IsVisiableEditDefaultCard
        {
            get { return isVisiableEditDefaultCard; }
            set
            {
                isVisiableEditDefaultCard = value;
                OnPropertyChanged("IsVisiableEditDefaultCard");
            }
        }
        public bool IsVisiableDeleteShareAgreement
        {
            get { return isVisiableDeleteShareAgreement; }
            set
            {
                isVisiableDeleteShareAgreement = value;
                OnPropertyChanged("IsVisiableDeleteShareAgreement");
            }
        }

        public bool IsVisiableEditShareAgreement
        {
            get { return isVisiableEditShareAgreement; }
            set
            {
                isVisiableEditShareAgreement = value;
                OnPropertyChanged("IsVisiableEditShareAgreement");
            }
        }

        public string TerminateAgreeZone
        {
            get { return terminateAgreeZone; }
            set
            {
                terminateAgreeZone = value;
                OnPropertyChanged("TerminateAgreeZone");
            }
        }

        public string TerminateAgreeCarLimit
        {
            get { return terminateAgreeCarLimit; }
            set
            {
                terminateAgreeCarLimit = value;
                OnPropertyChanged("TerminateAgreeCarLimit");
            }
        }

        public string TerminateAgreeEndDate
        {
            get { return terminateAgreeEndDate; }
            set
            {
                terminateAgreeEndDate = value;
                OnPropertyChanged("TerminateAgreeEndDate");
            }
        }

        public string TerminateAgreeFinalDate
        {
            get { return terminateAgreeFinalDate; }
            set
            {
                terminateAgreeFinalDate = value;
                OnPropertyChanged("TerminateAgreeFinalDate");
            }
        }

        public string TerminateAgreeName
        {
            get { return terminateAgreeName; }
            set
            {
                terminateAgreeName = value;
                OnPropertyChanged("TerminateAgreeName");
            }
        }

        /// <summary>
        /// Holds default(DateTime) until the first rental termination prompt is opened.
        /// </summary>
        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                selectedDate = value;
                OnPropertyChanged("SelectedDate");
            }
        }

        Command closeErrorPopupCmd;

        /// <summary>
        /// A new command is built on every read. Closing hides every action popup, including the
        /// rental termination prompt.
        /// </summary>
        public Command CloseErrorPopupCmd
        {
            get
            {
                // Every action popup flag and the error popup are cleared here. The termination
                // popup, the decision box and the success popup are left as they are.
                closeErrorPopupCmd = new Command(() =>
                    {
                        IsVisiableReduceAgreement = false;
                        IsVisiableShareAgreement = false;
                        IsErrorPopupView = false;
                        IsVisiableDeleteShareAgreement = false;
                        IsVisiableEditShareAgreement = false;
                        IsVisiableEditDefaultCard = false;
                        IsRentSpaceAgreementTerminate = false;
                    }
                );

                return closeErrorPopupCmd;
            }
        }

        Command updateDefaultCard;

        public Command UpdateDefaultCard
        {
            get
            {
                // Posts AgreementDetailId, which EditDefaultCard set, together with the chosen
                // card's id to UpdateDefaultCardForAgreement. The backend answers with a plain
                // bool.
                updateDefaultCard = new Command(async () =>
                {
                    try
                    {
                        if (Helper.IsNetworkAvailablity())
                        {
                            // An empty CardID means no card was selected, so nothing is sent and
                            // the user is asked to choose one.
                            if (!string.IsNullOrEmpty(_savedCardModel.CardID))
                            {
                                // The identity comes from the stored "UserData" profile, as in
                                // FillUserSavedCard, rather than from SelriTorService.loginUserId,
                                // which the share and expand/reduce senders use.
                                LoginResponse myProfile = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                                UserDashboardGeneralApiRequest request = new UserDashboardGeneralApiRequest
                                {
                                    UserRequest = new UserDashboardApiRequest
                                    {
                                        LoginUserId = myProfile.data.id,
                                        LoginUserRoleId = myProfile.loginUserRoleId
                                    },
                                    Id = AgreementDetailId,
                                    CardId = int.Parse(_savedCardModel.CardID)
                                };

                                var isSuccess = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, bool>("api/HomeAPI/UpdateDefaultCardForAgreement", request);

                                // On success the card popup closes. On failure it stays open while
                                // the error popup shows, so another card can be chosen.
                                if (isSuccess)
                                {
                                    IsSuccessPopupView = true;
                                    IsVisiableEditDefaultCard = false;
                                    AlertMessage = SelriTorResource.CardUpdateSuccess;
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.CardUpdateFailed;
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
                            AlertMessage = SelriTorResource.NoInternetAvailable;
                            IsErrorPopupView = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Helper.GlobalErrorTrashing(ex);
                    }
                });

                return updateDefaultCard;
            }
        }

        Command closeTerminatePopUp;

        public Command CloseTerminatePopUp
        {
            get
            {
                // Only hides the popup. agreementmonths, agreementToDate and the picker keep their
                // values until TerminatePopUp runs again.
                closeTerminatePopUp = new Command(() =>
                    {
                        IsAgreementTerminate = false;
                    }
                );

                return closeTerminatePopUp;
            }
        }

        Command viewMore;
        public Command ViewMore
        {
            get
            {
                if (viewMore == null)
                {
                    // FillAgreements builds rows collapsed when more than two agreements were
                    // loaded and expanded otherwise, so the first tap does the opposite of that
                    // starting state.
                    viewMore = new Command((args) =>
                    {
                        var selectedItem = args as MyAgreementModal;
                        // Toggles a row between collapsed (plus button, truncated) and expanded
                        // (minus button, wrapped).
                        if (selectedItem.PlusVisiable == true)
                        {
                            selectedItem.MinusVisible = true;
                            selectedItem.PlusVisiable = false;
                            selectedItem.TailTruncation = false;
                            selectedItem.WordWrap = true;
                        }
                        else
                        {
                            selectedItem.MinusVisible = false;
                            selectedItem.PlusVisiable = true;
                            selectedItem.TailTruncation = true;
                            selectedItem.WordWrap = false;
                        }
                    }

                        );
                }
                return viewMore;
            }
        }
        Command reduceAgreement;
        public Command ReduceAgreement
        {
            get
            {
                if (reduceAgreement == null)
                {
                    // Opens the expand/reduce popup for the tapped row. Shared rows and rows that
                    // already have a pending request are refused with an error message.
                    reduceAgreement = new Command((args) =>
                        {
                            try
                            {
                                // MiniMunDate is set to the current moment each time this popup or
                                // the share popup opens.
                                MiniMunDate = DateTime.Now;
                                var selectedItem = args as MyAgreementModal;
                                if (!string.IsNullOrEmpty(selectedItem.SharedBy))
                                {
                                    AlertMessage = SelriTorResource.CannotShareAgreement;
                                    IsErrorPopupView = true;
                                    return;
                                }

                                // Status 4 or 5 means an expand or reduce request has already been
                                // sent, so another one is refused.
                                if (selectedItem.AgreementStatusId == 4 || selectedItem.AgreementStatusId == 5)
                                {
                                    AlertMessage = SelriTorResource.MyAgreementExpandReduceSent;
                                    IsErrorPopupView = true;
                                    return;
                                }


                                // Collapses the row's text while the popup is open.
                                selectedItem.TailTruncation = true;
                                selectedItem.WordWrap = false;
                                AgreementDetailId = Convert.ToInt32(selectedItem.AgreementDetailId);
                                AgreementName = selectedItem.Agreement;
                                // NewCarLimit starts equal to OldCarLimit, so submitting without
                                // editing sends the unchanged limit. SeletedDate is not reset
                                // here, so a date typed for an earlier row still shows in the
                                // popup.
                                NewCarLimit = selectedItem.CarLimit;
                                OldCarLimit = selectedItem.CarLimit;
                                OldSelectedDate = selectedItem.ToDate;
                                IsVisiableReduceAgreement = true;
                            }
                            catch (Exception ex)
                            {
                                Helper.GlobalErrorTrashing(ex);
                            }
                        });


                }

                return reduceAgreement;
            }
        }

        Command deleteSharedAgreement;
        public Command DeleteSharedAgreement
        {
            get
            {
                if (deleteSharedAgreement == null)
                {
                    // First of two steps. It stores the share and shows the confirmation text;
                    // FinalDeleteSharedAgreement then performs the delete, and RemoveDecionBox
                    // cancels it.
                    deleteSharedAgreement = new Command((args) =>
                    {
                        try
                        {
                            AlertMessage = SelriTorResource.Areyousuredeletesharedagreement;
                            var selectedItem = args as ShareAgreement;
                            SelectedShareAgreement = selectedItem;
                            IsVisiableDeleteShareAgreement = true;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return deleteSharedAgreement;
            }
        }

        Command editSharedAgreement;
        public Command EditSharedAgreement
        {
            get
            {
                if (editSharedAgreement == null)
                {
                    // ShareCarLimit is prefilled with the share's current limit. SendEditAgreement
                    // later reads both this value and SelectedShareAgreement.
                    editSharedAgreement = new Command((args) =>
                    {
                        try
                        {
                            var selectedItem = args as ShareAgreement;
                            SelectedShareAgreement = selectedItem;
                            ShareCarLimit = selectedItem.carsLimit.ToString();
                            IsVisiableEditShareAgreement = true;
                        }
                        catch (Exception ex)
                        {
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return editSharedAgreement;
            }
        }

        Command finalDeleteSharedAgreement;
        public Command FinalDeleteSharedAgreement
        {
            get
            {
                if (finalDeleteSharedAgreement == null)
                {
                    // Closes the confirmation before posting, so a failure is reported only
                    // through the error popup. The request carries a one-element list that holds
                    // only the share id. Success reloads the list without showing a success popup.
                    finalDeleteSharedAgreement = new Command(async (args) =>
                    {
                        try
                        {
                            IsVisiableDeleteShareAgreement = false;

                            var request = new ShareAgreementRequest();
                            var userInput = new UserDashboardApiRequest()
                            {
                                LoginUserId = SelriTorService.loginUserId,
                                LoginUserRoleId = SelriTorService.loginUserRoleId
                            };

                            request.userDashboardApiRequest = userInput;

                            request.addAgreements = new List<ShareAgreementModel>()
                            {
                                new ShareAgreementModel()
                                {
                                    // Uses the share picked by DeleteSharedAgreement. The command
                                    // argument is ignored.
                                    id = selectedShareAgreement.id
                                }
                            };
                            IsBusy2 = true;
                            var res = await SelriTorService.DoPostAsync<ShareAgreementRequest, SuccessResponse>("api/HomeAPI/DeleteSharedAgreement", request);
                            IsBusy2 = false;
                            if (res.Success)
                            {

                                await FillAgreements();
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.MyAgreementProcessError;
                                IsErrorPopupView = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return finalDeleteSharedAgreement;
            }
        }

        Command shareAgreement;
        public Command ShareAgreement
        {
            get
            {
                if (shareAgreement == null)
                {
                    // Opens the add-share popup for the tapped row after the shared-row and status
                    // checks.
                    shareAgreement = new Command((args) =>
                        {
                            try
                            {
                                MiniMunDate = DateTime.Now;
                                var selectedItem = args as MyAgreementModal;
                                if (!string.IsNullOrEmpty(selectedItem.SharedBy))
                                {
                                    AlertMessage = SelriTorResource.CannotShareAgreement;
                                    IsErrorPopupView = true;
                                    return;
                                }
                                // Sharing is refused for status 1, for status 6 whose termination
                                // date is in the past, and for agreements whose end date has
                                // already passed.
                                if (selectedItem.AgreementStatusId == 1 || (selectedItem.AgreementStatusId == 6 && selectedItem.TerminateDate < DateTime.Now) || selectedItem.ToAPIDate < DateTime.Now)
                                {
                                    AlertMessage = SelriTorResource.CannotShareAgreement;
                                    IsErrorPopupView = true;
                                    return;
                                }
                                selectedItem.TailTruncation = true;
                                selectedItem.WordWrap = false;
                                AgreementDetailId = Convert.ToInt32(selectedItem.AgreementDetailId);
                                AgreementName = selectedItem.Agreement;
                                // The share limit is prefilled with the agreement's full car
                                // limit, which is the largest value SendShareAgreement accepts.
                                // ShareEmail is not cleared, so text typed for an earlier share
                                // remains.
                                ShareCarLimit = selectedItem.CarLimit;
                                IsVisiableShareAgreement = true;
                            }
                            catch (Exception ex)
                            {
                                Helper.GlobalErrorTrashing(ex);
                            }
                        });
                }
                return shareAgreement;
            }
        }

        Command editDefaultCard;
        public Command EditDefaultCard
        {
            get
            {
                if (editDefaultCard == null)
                {
                    // Records which agreement the card popup acts on. _savedCardModel is left as
                    // the last card load or tap set it, so the preselected card is not read from
                    // this row.
                    editDefaultCard = new Command((args) =>
                        {
                            try { 
                                var selectedItem = args as MyAgreementModal;
                            selectedItem.TailTruncation = true;
                            selectedItem.WordWrap = false;
                            AgreementDetailId = Convert.ToInt32(selectedItem.AgreementDetailId);
                            IsVisiableEditDefaultCard = true;
                            }
                            catch (Exception ex)
                            {
                                Helper.GlobalErrorTrashing(ex);
                            }
                        });


                }

                return editDefaultCard;
            }
        }

        DateTime miniMunDate;
        public DateTime MiniMunDate
        {
            get
            {
                return miniMunDate;
            }
            set
            {
                miniMunDate = value;
                OnPropertyChanged("MiniMunDate");
            }
        }


        ShareAgreement selectedShareAgreement;
        /// <summary>
        /// Set by DeleteSharedAgreement and EditSharedAgreement. FinalDeleteSharedAgreement and
        /// SendEditAgreement read it through the backing field.
        /// </summary>
        public ShareAgreement SelectedShareAgreement
        {
            get
            {
                return selectedShareAgreement;
            }
            set
            {

                selectedShareAgreement = value;

                OnPropertyChanged("SelectedShareAgreement");
            }

        }

        Command send;
        public Command Send
        {
            get
            {
                if (send == null)
                {
                    // Submits the expand/reduce popup. It validates the date text, builds an
                    // ExpandReduceMailModel from the fields ReduceAgreement filled, chooses the
                    // status by comparing the limits, posts, and on success closes the popup and
                    // reloads. Example: an old limit of 5 and a new limit of 7 sends the expanded
                    // status, while a new limit of 3 sends the reduce status.
                    send = new Command(async () =>
                    {
                        try
                        {
                            // An empty SeletedDate passes this check, and then no ToDate is sent.
                            // A date that fails to parse blocks the request.
                            if (!ValidateToDate())
                            {
                                AlertMessage = SelriTorResource.MyAgreementToDateError;
                                IsErrorPopupView = true;
                                return;
                            }
                            // The request pairs an ExpandReduceMailModel that describes the change
                            // with the user identity. ProcessForSubmittion builds the same pair
                            // for terminations.
                            var request = new AgreementStatusRequst();
                            var expandReduceMailModel = new ExpandReduceMailModel();

                            expandReduceMailModel.UserId = SelriTorService.loginUserId;
                            expandReduceMailModel.UserRoleId = SelriTorService.loginUserRoleId;
                            expandReduceMailModel.AgreementDetailId = AgreementDetailId;

                            if (!string.IsNullOrEmpty(OldCarLimit))
                            {
                                // A non-numeric limit makes Convert.ToInt32 throw a
                                // FormatException. The catch logs it, and the popup stays open
                                // with no message.
                                expandReduceMailModel.OldCarsLimit = Convert.ToInt32(OldCarLimit);
                            }
                            else
                            {
                                expandReduceMailModel.OldCarsLimit = 0;
                            }

                            // OldtoDate is sent in the display format it was copied in, while
                            // GetToDate rewrites ToDate as "MM/dd/yyyy".
                            expandReduceMailModel.OldtoDate = OldSelectedDate;

                            // If NewCarLimit is empty, CarsLimit keeps the model's default value.
                            if (!string.IsNullOrEmpty(NewCarLimit))
                            {
                                expandReduceMailModel.CarsLimit = Convert.ToInt32(NewCarLimit);
                            }

                            if (!string.IsNullOrWhiteSpace(SeletedDate))
                            {
                                expandReduceMailModel.ToDate = GetToDate();
                            }

                            // An equal car limit counts as a reduction. Because OldCarsLimit is
                            // always given a value a few lines up, the HasValue check below never
                            // changes the status.
                            if (expandReduceMailModel.CarsLimit > expandReduceMailModel.OldCarsLimit)
                            {
                                AlertMessage = SelriTorResource.AgreementExpended;
                                expandReduceMailModel.Status = Constants.AgreementExpandedStatus;
                            }
                            else
                            {
                                AlertMessage = SelriTorResource.AgreementReduce;
                                expandReduceMailModel.Status = Constants.AgreementReduceStatus;
                            }

                            if (!expandReduceMailModel.OldCarsLimit.HasValue)
                            {
                                expandReduceMailModel.Status = Constants.AgreementExpandedStatus;
                            }

                            // The identity comes from the SelriTorService login fields.
                            var userInput = new UserDashboardApiRequest();
                            userInput.LoginUserId = SelriTorService.loginUserId;
                            userInput.LoginUserRoleId = SelriTorService.loginUserRoleId;

                            request.ExpandReduceMailModel = expandReduceMailModel;
                            request.UserDashboardApiRequest = userInput;

                            IsBusy2 = true;
                            // Send and ProcessForSubmittion both post through
                            // AsyncExpandReduceAgreement, and their requests differ in Status. Its
                            // bool result selects the success path or the failure path.
                            var res = await SelriTorService.AsyncExpandReduceAgreement(request);
                            IsBusy2 = false;
                            // Both outcomes close the expand/reduce popup before the result is
                            // shown.
                            if (res)
                            {
                                // On success the expanded message is shown whichever status was
                                // sent, replacing the one chosen above.
                                AlertMessage = SelriTorResource.AgreementExpended;
                                IsVisiableReduceAgreement = false;
                                IsSuccessPopupView = true;
                                await FillAgreements();

                            }
                            else
                            {
                                IsVisiableReduceAgreement = false;
                                AlertMessage = SelriTorResource.MyAgreementProcessError;
                                IsErrorPopupView = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }

                    });
                }

                return send;
            }
        }

        Command sendShareAgreement;
        public Command SendShareAgreement
        {
            get
            {
                if (sendShareAgreement == null)
                {
                    // Submits the add-share popup for AgreementDetailId. The limit is required and
                    // capped at the agreement's own limit, the email is optional, and success
                    // shows a confirmation and reloads. Example: with an agreement limit of 4, a
                    // share limit of 5 is refused and 4 is accepted.
                    sendShareAgreement = new Command(async () =>
                        {
                            try
                            {
                                var request = new ShareAgreementRequest();
                                var userInput = new UserDashboardApiRequest()
                                {
                                    LoginUserId = SelriTorService.loginUserId,
                                    LoginUserRoleId = SelriTorService.loginUserRoleId
                                };

                                request.userDashboardApiRequest = userInput;

                                request.agreementDetailId = AgreementDetailId;

                                var shareAgreement = new ShareAgreementModel();

                                if (!string.IsNullOrEmpty(ShareCarLimit))
                                {
                                    // Non-numeric text throws a FormatException here. The catch
                                    // logs it and leaves the popup open.
                                    shareAgreement.carsLimit = Convert.ToInt32(ShareCarLimit);
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.MustHaveCarLimit;
                                    IsErrorPopupView = true;
                                    return;
                                }

                                // The share limit may not exceed the agreement's own car limit.
                                // FirstOrDefault assumes the agreement is still in MyAggrement,
                                // and the lookup fails if a search has filtered it out.
                                var maxsize = MyAggrement.Where(x => x.AgreementDetailId == AgreementDetailId).FirstOrDefault().CarLimit;

                                if (!string.IsNullOrEmpty(maxsize))
                                {
                                    // An agreement with an empty CarLimit skips the cap, so any
                                    // numeric share limit passes.
                                    if (shareAgreement.carsLimit > int.Parse(maxsize))
                                    {
                                        AlertMessage = SelriTorResource.CarLimitTooHigh;
                                        IsErrorPopupView = true;
                                        return;
                                    }

                                }
                                // Without an email, the model's email field keeps its default
                                // value.
                                if (!string.IsNullOrEmpty(ShareEmail))
                                {
                                    shareAgreement.email = ShareEmail;
                                }

                                // The share is tied to AgreementDetailId both on the request and
                                // on the share model.
                                shareAgreement.agreementDetailId = AgreementDetailId;

                                request.addAgreements = new List<ShareAgreementModel>() {
                            shareAgreement
                            };
                                IsBusy2 = true;
                                var res = await SelriTorService.DoPostAsync<ShareAgreementRequest, SuccessResponse>("api/HomeAPI/AddShareAgreement", request);
                                IsBusy2 = false;

                                if (res.Success)
                                {
                                    AlertMessage = SelriTorResource.ShareAgreementSuccess;
                                    IsVisiableShareAgreement = false;
                                    IsSuccessPopupView = true;
                                    await FillAgreements();
                                }
                                else
                                {
                                    IsVisiableShareAgreement = false;
                                    AlertMessage = SelriTorResource.MyAgreementProcessError;
                                    IsErrorPopupView = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                IsBusy2 = false;
                                Helper.GlobalErrorTrashing(ex);
                            }
                        });
                }
                return sendShareAgreement;
            }
        }

        Command sendEditAgreement;
        public Command SendEditAgreement
        {
            get
            {
                if (sendEditAgreement == null)
                {
                    // Submits the edit-share popup. It keeps the share's id and parent agreement,
                    // marks the share active, and applies the new limit with the same cap as
                    // SendShareAgreement. Success closes the popup and reloads without a success
                    // message.
                    sendEditAgreement = new Command(async () =>
                        {
                            try
                            {
                                var request = new ShareAgreementRequest();
                                var userInput = new UserDashboardApiRequest()
                                {
                                    LoginUserId = SelriTorService.loginUserId,
                                    LoginUserRoleId = SelriTorService.loginUserRoleId
                                };

                                request.userDashboardApiRequest = userInput;

                                // Only carsLimit comes from the popup. The email is not sent with
                                // an edit.
                                var shareAgreement = new ShareAgreementModel()
                                {
                                    id = selectedShareAgreement.id,
                                    agreementDetailId = selectedShareAgreement.agreementDetailId,
                                    isActive = true
                                };

                                if (!string.IsNullOrEmpty(ShareCarLimit))
                                {
                                    shareAgreement.carsLimit = Convert.ToInt32(ShareCarLimit);
                                }
                                else
                                {
                                    AlertMessage = SelriTorResource.MustHaveCarLimit;
                                    IsErrorPopupView = true;
                                    return;
                                }

                                // The limit is checked against the parent agreement the share
                                // belongs to, not against the shared entry.
                                var maxsize = MyAggrement.Where(x => x.AgreementDetailId == selectedShareAgreement.agreementDetailId).FirstOrDefault().CarLimit;

                                if (!string.IsNullOrEmpty(maxsize))
                                {
                                    if (shareAgreement.carsLimit > int.Parse(maxsize))
                                    {
                                        AlertMessage = SelriTorResource.CarLimitTooHigh;
                                        IsErrorPopupView = true;
                                        return;
                                    }

                                }

                                request.addAgreements = new List<ShareAgreementModel>() {
                            shareAgreement
                            };
                                IsBusy2 = true;
                                // Posted with the same request shape that AddShareAgreement and
                                // DeleteSharedAgreement use.
                                var res = await SelriTorService.DoPostAsync<ShareAgreementRequest, SuccessResponse>("api/HomeAPI/EditSharedAgreement", request);
                                IsBusy2 = false;
                                if (res.Success)
                                {
                                    IsVisiableEditShareAgreement = false;
                                    await FillAgreements();
                                }
                                else
                                {
                                    IsVisiableEditShareAgreement = false;
                                    AlertMessage = SelriTorResource.MyAgreementProcessError;
                                    IsErrorPopupView = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // In this flow an exception also closes the popup and shows the
                                // generic process error, in addition to being logged.
                                IsBusy2 = false;
                                IsVisiableEditShareAgreement = false;
                                AlertMessage = SelriTorResource.MyAgreementProcessError;
                                IsErrorPopupView = true;
                                Helper.GlobalErrorTrashing(ex);
                            }

                        });
                }
                return sendEditAgreement;
            }
        }
        Command sendTerminationEnd;

        public Command SendTerminationEnd {
            get {
                if (sendTerminationEnd == null) {
                    // First step of an ordinary termination. It checks the chosen date, then
                    // replaces the termination popup with the decision box.
                    sendTerminationEnd = new Command(async () => {

                        // The termination date plus the notice period must fall strictly before
                        // the agreement's end date; landing on the end date itself is rejected.
                        // Example: end 31/12, selection 30/09, 3 months gives 30/12, which is
                        // allowed.
                        if (agreementToDate.HasValue) {
                            // With agreementmonths at 0, as for a row without TerminationPeriod,
                            // the picked date itself must fall before the end date.
                            var addedDateFinal = SeletedTerminationDate.AddMonths(agreementmonths);
                            // ProcessForSubmittion repeats this check, so both places must change
                            // together.
                            if (((addedDateFinal) - (agreementToDate.Value)).TotalDays >= 0) {
                                AlertMessage = SelriTorResource.MyAgreementTerminationDateError;
                                IsErrorPopupView = true;
                                return;
                            }
                        }

                        // Reached when there is no end date or the check passed. CmdDecisionYes
                        // then submits, and CmdDecisionNo returns to the termination popup.
                        AlertMessage = SelriTorResource.MyAgreementTerminateAlert;
                        IsAgreementTerminate = false;
                        IsVisiableDecisionBox = true;
                    });
                }

                return sendTerminationEnd;
            }
        }


        Command removePopupCmd;

        public Command RemovePopupCmd {
            get {
                if (removePopupCmd == null) {
                    // Dismissing the success popup reloads the list, so each success triggers a
                    // second fetch.
                    removePopupCmd = new Command(async () => {
                        IsSuccessPopupView = false;
                        await FillAgreements();
                    });
                }

                return removePopupCmd;
            }
        }


        Command terminatePopUp;

        public Command TerminatePopUp {
            get {
                // Each call resets agreementmonths, agreementToDate and the picker range. Without
                // this, values from the last agreement opened would leak into this one's
                // termination checks.
                terminatePopUp = new Command((args) => {
                    try {
                        var selectedItem = args as MyAgreementModal;

                        // Shared agreements (SharedBy set) cannot be terminated by the person they
                        // were shared with.
                        if (!string.IsNullOrEmpty(selectedItem.SharedBy)) {
                            AlertMessage = SelriTorResource.CannotShareAgreement;
                            IsErrorPopupView = true;
                            return;
                        }
                        agreementmonths = 0;
                        agreementToDate = null;
                        HideTerminalDate = true;

                        // SeletedTerminationDate itself is not reset, so the picker opens on the
                        // date chosen for the previous agreement. FinalTerminationDate is
                        // recomputed only when the picker changes that date.
                        MinSeletedTerminationDate = DateTime.Now;
                        MaxSeletedTerminationDate = DateTime.Now.AddYears(1000);

                        // The popup title is Constants.AgreementTerminateTitle with the agreement
                        // name filled in.
                        TerminateAgreeName = string.Format(Constants.AgreementTerminateTitle, selectedItem.Agreement);
                        AgreementDetailId = Convert.ToInt32(selectedItem.AgreementDetailId);
                        AgreementName = selectedItem.Agreement;
                        NewCarLimit = selectedItem.CarLimit;
                        OldCarLimit = selectedItem.CarLimit;
                        TerminateAgreeZone = selectedItem.Zone;

                        if (string.IsNullOrEmpty(selectedItem.CarLimit)) {
                            // An empty car limit is shown as "0".
                            TerminateAgreeCarLimit = '0'.ToString();
                        } else {
                            TerminateAgreeCarLimit = selectedItem.CarLimit;
                        }

                        if (selectedItem.ToAPIDate.HasValue) {
                            // TerminateAgreeEndDate shows the end date in Constants.DateFormat.
                            // Rows without an end date show Constants.NoEndDate instead.
                            TerminateAgreeEndDate = selectedItem.ToAPIDate.Value.ToString(Constants.DateFormat);

                            var toTempDate = Convert.ToDateTime(selectedItem.ToAPIDate.ToString());

                            agreementToDate = toTempDate;

                            var todayTemp = DateTime.Now;

                            // TerminationPeriod is read as a count of months placed before the
                            // first 'T'. Example: "3T..." gives agreementmonths = 3, and today
                            // moves three months ahead for the comparison below.
                            if (!string.IsNullOrEmpty(selectedItem.TerminationPeriod)) {
                                //months
                                var temp = selectedItem.TerminationPeriod.Split('T');
                                if (temp != null && temp.Length > 0) {
                                    // A value without any 'T', such as "6", is taken whole as 6
                                    // months. A non-numeric prefix throws a FormatException, which
                                    // the catch logs, and the popup then stays closed.
                                    agreementmonths = Convert.ToInt32(temp[0]);
                                    todayTemp = todayTemp.AddMonths(agreementmonths);
                                }
                            }
                            // If the notice period reaches past the agreement's end date, the date
                            // picker is hidden and the final date stays at the existing ToDate.
                            // Otherwise the picker is shown and the item's ToDate is overwritten
                            // with today, which changes what the list row displays.
                            if (((toTempDate) - (todayTemp)).TotalDays < 0) {

                                // Example: with a 3-month notice and an end date two months away,
                                // today plus three months lies past the end date, so this branch
                                // runs.
                                HideTerminalDate = false;
                                FinalTerminationDate = selectedItem.ToDate;
                            } else {
                                HideTerminalDate = true;
                                // Example: with a 1-month notice and an end date a year away,
                                // today plus one month is still before the end date, so this
                                // branch runs.
                                selectedItem.ToDate = DateTime.Now.ToString(Constants.DateFormat);
                            }
                        } else {
                            // Without an end date, agreementToDate stays null, so neither
                            // SendTerminationEnd nor ProcessForSubmittion checks the date.
                            TerminateAgreeEndDate = Constants.NoEndDate;
                        }

                        // The popup is shown only after every field has been filled. An exception
                        // on the way keeps it closed.
                        IsAgreementTerminate = true;
                    } catch (Exception ex) {
                        Helper.GlobalErrorTrashing(ex);
                    }
                });

                return terminatePopUp;
            }
        }



        Command terminateRentalSpaceAgreement;
        public Command TerminateRentalSpaceAgreement {
            get {
                // A new Command is built on every get, so each binding read gets a fresh instance.
                // This command only shows the confirmation; TerminateRentalAgreement sends the
                // request.
                terminateRentalSpaceAgreement = new Command((args) => {
                    try {
                        var selectedItem = args as MyAgreementModal;

                        // Read once, so all four branches compare against the same moment.
                        var currantDate = DateTime.Now;

                        // Four branches pick the date shown in the termination prompt, all parsing
                        // "dd/MM/yyyy" with the invariant culture. First: the binding period is
                        // still in the future and either there is no end date or it ends before
                        // the end date, so the binding period's last day is used. Example: binding
                        // 01/06/2025, end 01/09/2025, today 01/03/2025 gives 01/06/2025.
                        if (!string.IsNullOrEmpty(selectedItem.BindingPeriod) && DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture) > currantDate && (string.IsNullOrEmpty(selectedItem.EndDate) || DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture) < DateTime.ParseExact(selectedItem.EndDate, "dd/MM/yyyy", CultureInfo.InvariantCulture))) {
                            SelectedDate = DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                        } else if (!string.IsNullOrEmpty(selectedItem.BindingPeriod) && DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture) > currantDate && !string.IsNullOrEmpty(selectedItem.EndDate) && DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture) > DateTime.ParseExact(selectedItem.EndDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)) {

                            // Second branch: the binding period is still in the future but ends
                            // after the end date, so the earlier end date is used. Example: a
                            // binding period ending in six months and an agreement ending in three
                            // gives the end date.
                            SelectedDate = DateTime.ParseExact(selectedItem.EndDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        } else if (selectedItem != null && (string.IsNullOrEmpty(selectedItem.BindingPeriod) || DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture) < currantDate) && (string.IsNullOrEmpty(selectedItem.EndDate) || selectedItem.RentalCurrentPeriod < DateTime.ParseExact(selectedItem.EndDate, "dd/MM/yyyy", CultureInfo.InvariantCulture))) {
                            // Third branch: there is no binding period or it has passed, and
                            // either there is no end date or the current period ends first, so the
                            // current rental period is used. Example: a binding period that has
                            // passed, a current period ending next month and no end date gives the
                            // current period. A null RentalCurrentPeriod with no end date gives
                            // default(DateTime).
                            SelectedDate = selectedItem.RentalCurrentPeriod ?? new DateTime();

                        } else if (selectedItem != null && (string.IsNullOrEmpty(selectedItem.BindingPeriod) || DateTime.ParseExact(selectedItem.BindingPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture) < currantDate) && !string.IsNullOrEmpty(selectedItem.EndDate) && selectedItem.RentalCurrentPeriod > DateTime.ParseExact(selectedItem.EndDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)) {
                            // Fourth branch: the binding period is over and the current period
                            // runs past the end date, so the end date is used. FillAgreements
                            // leaves every row's EndDate empty, so for the rows it builds only the
                            // first and third branches can match.
                            SelectedDate = DateTime.ParseExact(selectedItem.EndDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }

                        // If no branch matches, for example when the binding period ends exactly
                        // now, SelectedDate keeps the value from the previous prompt.
                        AgreementDetailId = selectedItem.AgreementDetailId;

                        AlertTitle = SelriTorResource.Areyousuredeleteagreement;
                        // The message quotes the date as "dd/MM/yyyy", the same format the
                        // branches parsed.
                        AlertMessage = string.Format(SelriTorResource.TerminateMessage, SelectedDate.ToString("dd/MM/yyyy"));
                        IsRentSpaceAgreementTerminate = true;

                    } catch (Exception ex) {
                        Helper.GlobalErrorTrashing(ex);
                    }
                });

                return terminateRentalSpaceAgreement;
            }
        }

        Command terminateRentalAgreement;
        public Command TerminateRentalAgreement {
            get {
                // Posts AgreementDetailId, which TerminateRentalSpaceAgreement set, using the
                // identity from the stored profile. The list is not reloaded here; dismissing the
                // success popup through RemovePopupCmd reloads it.
                terminateRentalAgreement = new Command(async (args) => {

                    try {

                        LoginResponse myProfile = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                        UserDashboardGeneralApiRequest request = new UserDashboardGeneralApiRequest {
                            UserRequest = new UserDashboardApiRequest {
                                LoginUserId = myProfile.data.id,
                                LoginUserRoleId = myProfile.loginUserRoleId
                            },
                            Id = AgreementDetailId
                        };

                        var isSuccess = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, bool>("api/HomeAPI/TerminateRentalAgreement", request);
                        if (isSuccess) {

                            IsSuccessPopupView = true;
                            AlertMessage = SelriTorResource.AgreementTerminateSuccess;

                        } else {
                            AlertMessage = SelriTorResource.AgreementTerminateFailed;
                            IsErrorPopupView = true;
                        }

                        // The rental prompt closes whether or not the backend call succeeded.
                        IsRentSpaceAgreementTerminate = false;

                    } catch (Exception ex) {
                        Helper.GlobalErrorTrashing(ex);
                    }
                });

                return terminateRentalAgreement;
            }
        }
        /// <summary>
        /// async void: callers cannot await this method, and any exception after the first await is
        /// handled only by the catch inside it. Dates are sent to the backend as "MM/dd/yyyy", not
        /// in the display format.
        /// </summary>
        private async void ProcessForSubmittion()
        {
            try
            {
                var request = new AgreementStatusRequst();
                var expandReduceMailModel = new ExpandReduceMailModel();

                if (agreementToDate.HasValue)
                {
                    var addedDateFinal = SeletedTerminationDate.AddMonths(agreementmonths);
                    if (((addedDateFinal) - (agreementToDate.Value)).TotalDays >= 0)
                    {
                        AlertMessage = "Final termination Date should be less than to date";
                        IsErrorPopupView = true;
                        return;
                    }
                }


                // The identity comes from the SelriTorService login fields, as in Send.
                expandReduceMailModel.UserId = SelriTorService.loginUserId;
                expandReduceMailModel.UserRoleId = SelriTorService.loginUserRoleId;
                expandReduceMailModel.AgreementDetailId = AgreementDetailId;

                if (!string.IsNullOrEmpty(OldCarLimit))
                {
                    expandReduceMailModel.OldCarsLimit = Convert.ToInt32(OldCarLimit);
                }
                else
                {
                    expandReduceMailModel.OldCarsLimit = 0;
                }


                // TerminatePopUp copied the row's limit into both the old and the new limit, so
                // the same value is sent twice. An empty limit becomes 0 on both.
                if (!string.IsNullOrEmpty(NewCarLimit))
                {
                    expandReduceMailModel.CarsLimit = Convert.ToInt32(NewCarLimit);
                }
                else
                {
                    expandReduceMailModel.CarsLimit = 0;
                }

                if (agreementToDate.HasValue)
                {
                    // agreementToDate.ToString() uses the current culture and includes a time
                    // part, unlike the display-format OldtoDate that Send posts.
                    expandReduceMailModel.OldtoDate = agreementToDate.ToString();
                }

                // When there is no notice period, the selected date itself is sent as the end
                // date.
                if (agreementmonths != 0)
                {
                    // Example: a notice period of 2 months and a picked date on the 15th gives the
                    // 15th two months later, written month first.
                    expandReduceMailModel.ToDate = SeletedTerminationDate.AddMonths(agreementmonths).ToString("MM/dd/yyyy");

                }
                else
                {
                    expandReduceMailModel.ToDate = SeletedTerminationDate.ToString("MM/dd/yyyy");
                }

                // Unlike in Send, the status here does not depend on the car limits.
                expandReduceMailModel.Status = Constants.AgreementTerminatedStatus;


                var userInput = new UserDashboardApiRequest();
                userInput.LoginUserId = SelriTorService.loginUserId;
                userInput.LoginUserRoleId = SelriTorService.loginUserRoleId;

                request.ExpandReduceMailModel = expandReduceMailModel;
                request.UserDashboardApiRequest = userInput;

                IsBusy2 = true;
                var res = await SelriTorService.AsyncExpandReduceAgreement(request);
                IsBusy2 = false;

                if (res)
                {
                    // CmdDecisionYes closed the termination popups before this ran. Here only the
                    // expand/reduce flag is cleared, and the expanded message is shown.
                    AlertMessage = SelriTorResource.AgreementExpended;
                    IsVisiableReduceAgreement = false;
                    IsSuccessPopupView = true;
                    await FillAgreements();

                }
                else
                {
                    AlertMessage = SelriTorResource.MyAgreementProcessError;
                    IsVisiableReduceAgreement = false;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                IsBusy2 = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        Command cmdDecisionNo;
        Command cmdDecisionYes;
        Command removeDecionBox;

        /// <summary>
        /// Fetches the agreements from GetAgreementdetails and builds one row per agreement with
        /// its display texts, flags and commands. It then publishes the rows to MyAggrement and
        /// LocalMyAggrement and reloads the saved cards. An exception while mapping any single row
        /// abandons the whole load, and the previous list stays in place.
        /// </summary>
        public async Task FillAgreements()
        {
            try
            {

                // The identity here comes from Helper.LoginUserId and Helper.LoginUserRoleId, a
                // third source besides the stored profile and SelriTorService.
                var request = new LoginRequestModal()
                {
                    LoginUserId = Helper.LoginUserId,
                    LoginUserRoleId = Helper.LoginUserRoleId
                };
                // IsBusy covers only the request, not the mapping or the card load.
                IsBusy = true;
                var data = await SelriTorService.DoPostAsync<LoginRequestModal, List<MyAgreementResponseModal>>("api/HomeAPI/GetAgreementdetails", request);
                IsBusy = false;
                if (data != null && data.Count > 0)
                {
                    // Sorted by zone, then agreement name; BindData keeps this order when
                    // filtering.
                    data = data.OrderBy(x => x.ZoneName).ThenBy(x => x.AgreementName).ToList();

                    // Rows go into a new collection that is assigned once, so the view gets a
                    // single change instead of one per row.
                    var tempAgreement = new ObservableCollection<MyAgreementModal>();

                    // Available spots are the car limit minus the active parkings, with a floor of
                    // 0. Example: a limit of 5 with 2 active parkings gives "3", with 7 it gives
                    // "0", and a null limit also gives "0". When the agreement has a parent with a
                    // positive parent limit, the number is placed inside AvailableSpotsText.
                    foreach (var res in data)
                    {
                        // ZoneTypeList is read as comma-separated integers after trailing commas
                        // are trimmed. An empty or non-numeric entry makes int.Parse throw, which
                        // ends the whole load in the catch. Spots are shown only for a private or
                        // household zone type with a positive limit.
                        var currnetParkingCount = res.ActiveParking != null ? res.ActiveParking.Count() : 0;
                        // Other mapping rules in the initializer: a description equal to the name
                        // is blanked, and ToDate is formatted only when FromDate is also set.
                        // Missing day times show as "00:00" to "23:59", and AgreementId 14 with a
                        // price shows FinalAmount. Rows start collapsed when more than two
                        // agreements were loaded. Rows with AgreementId 14 get
                        // TerminateRentalSpaceAgreement; all others get TerminatePopUp.
                        var currnetParkingCountParent = res.ActiveParentParking != null ? res.ActiveParentParking.Count() : 0;

                        // IsHideTerminateButton set here is always overwritten by the status check
                        // further down.
                        var obj = new MyAgreementModal
                        {
                            IsHideTerminateButton = !(res.AgreementId == 6),
                            AgrrementId = Convert.ToString(res.AgreementId),
                            Agreement = res.AgreementName,
                            Description = res.Description == res.AgreementName ? string.Empty : res.Description ?? string.Empty,
                            AgreementDetailId = res.AgreementDetailId,
                            AgreementStatusId = res.AgreementStatusId,
                            CarLimit = Convert.ToString(res.CarsLimit),
                            ParentCarLimit = Convert.ToString(res.ParentCarsLimit),
                            ShowAvailableParking = res.ZoneTypeList.TrimEnd(',').Split(',').Any(x => int.Parse(x) == (int)ZoneType.Private || int.Parse(x) == (int)ZoneType.HouseHold) && res.CarsLimit != null && res.CarsLimit > 0,
                            ShowAvailableParkingParent = res.ZoneTypeList.TrimEnd(',').Split(',').Any(x => int.Parse(x) == (int)ZoneType.Private || int.Parse(x) == (int)ZoneType.HouseHold) && res.ParentCarsLimit != null && res.ParentCarsLimit > 0,
                            AvailableParking = res.HasParentAgreement && res.ParentCarsLimit > 0 ? string.Format(SelriTorResource.AvailableSpotsText, (Convert.ToString(res.CarsLimit - currnetParkingCount >= 0 ? res.CarsLimit - currnetParkingCount : 0))) : (Convert.ToString(res.CarsLimit - currnetParkingCount >= 0 ? res.CarsLimit - currnetParkingCount : 0)),
                            AvailableParkingParent = string.Format(SelriTorResource.AvailableSpotsTextParent, Convert.ToString(res.ParentCarsLimit - currnetParkingCountParent >= 0 ? res.ParentCarsLimit - currnetParkingCountParent : 0)),
                            Zone = res.ZoneName,
                            FromDate = res.FromDate != null && res.FromDate != DateTime.MinValue && !string.IsNullOrEmpty(Convert.ToString(res.FromDate)) ? Convert.ToDateTime(res.FromDate).ToString(Constants.DateFormat) : string.Empty,
                            Status = Convert.ToString(res.AgreementStatusId),
                            ToDate = res.FromDate != null && res.ToDate != null && res.ToDate != DateTime.MinValue && !string.IsNullOrEmpty(Convert.ToString(res.ToDate)) ? Convert.ToDateTime(res.ToDate).ToString(Constants.DateFormat) : string.Empty,
                            NoEnddate = res.NoEndDate == null ? string.Empty : res.NoEndDate,
                            FromTime = res.FromTime == null ? string.Empty : res.FromTime,
                            ToTime = res.ToTime == null ? string.Empty : res.ToTime,
                            ValidForMonday = res.Monday.GetValueOrDefault(),
                            FromTimeOfDayMonday = res.FromTimeOfDayMonday,
                            FromTimeOfDayStringMonday = res.FromTimeOfDayMonday.HasValue ? res.FromTimeOfDayMonday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDayMonday = res.ToTimeOfDayMonday,
                            ToTimeOfDayStringMonday = res.ToTimeOfDayMonday.HasValue ? res.ToTimeOfDayMonday.Value.ToString("HH:mm") : "23:59",
                            ValidForTuesday = res.Tuesday.GetValueOrDefault(),
                            FromTimeOfDayTuesday = res.FromTimeOfDayTuesday,
                            FromTimeOfDayStringTuesday = res.FromTimeOfDayTuesday.HasValue ? res.FromTimeOfDayTuesday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDayTuesday = res.ToTimeOfDayTuesday,
                            ToTimeOfDayStringTuesday = res.ToTimeOfDayTuesday.HasValue ? res.ToTimeOfDayTuesday.Value.ToString("HH:mm") : "23:59",
                            ValidForWednesday = res.Wednesday.GetValueOrDefault(),
                            FromTimeOfDayWednesday = res.FromTimeOfDayWednesday,
                            FromTimeOfDayStringWednesday = res.FromTimeOfDayWednesday.HasValue ? res.FromTimeOfDayWednesday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDayWednesday = res.ToTimeOfDayWednesday,
                            ToTimeOfDayStringWednesday = res.ToTimeOfDayWednesday.HasValue ? res.ToTimeOfDayWednesday.Value.ToString("HH:mm") : "23:59",
                            ValidForThursday = res.Thursday.GetValueOrDefault(),
                            FromTimeOfDayThursday = res.FromTimeOfDayThursday,
                            FromTimeOfDayStringThursday = res.FromTimeOfDayThursday.HasValue ? res.FromTimeOfDayThursday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDayThursday = res.ToTimeOfDayThursday,
                            ToTimeOfDayStringThursday = res.ToTimeOfDayThursday.HasValue ? res.ToTimeOfDayThursday.Value.ToString("HH:mm") : "23:59",
                            ValidForFriday = res.Friday.GetValueOrDefault(),
                            FromTimeOfDayFriday = res.FromTimeOfDayFriday,
                            FromTimeOfDayStringFriday = res.FromTimeOfDayFriday.HasValue ? res.FromTimeOfDayFriday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDayFriday = res.ToTimeOfDayFriday,
                            ToTimeOfDayStringFriday = res.ToTimeOfDayFriday.HasValue ? res.ToTimeOfDayFriday.Value.ToString("HH:mm") : "23:59",
                            ValidForSaturday = res.Saturday.GetValueOrDefault(),
                            FromTimeOfDaySaturday = res.FromTimeOfDaySaturday,
                            FromTimeOfDayStringSaturday = res.FromTimeOfDaySaturday.HasValue ? res.FromTimeOfDaySaturday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDaySaturday = res.ToTimeOfDaySaturday,
                            ToTimeOfDayStringSaturday = res.ToTimeOfDaySaturday.HasValue ? res.ToTimeOfDaySaturday.Value.ToString("HH:mm") : "23:59",
                            ValidForSunday = res.Sunday.GetValueOrDefault(),
                            FromTimeOfDaySunday = res.FromTimeOfDaySunday,
                            FromTimeOfDayStringSunday = res.FromTimeOfDaySunday.HasValue ? res.FromTimeOfDaySunday.Value.ToString("HH:mm") : "00:00",
                            ToTimeOfDaySunday = res.ToTimeOfDaySunday,
                            ToTimeOfDayStringSunday = res.ToTimeOfDaySunday.HasValue ? res.ToTimeOfDaySunday.Value.ToString("HH:mm") : "23:59",
                            ShowValidDays = (res.Is24hr7d != "true" && (res.Monday.GetValueOrDefault() || res.Tuesday.GetValueOrDefault() || res.Wednesday.GetValueOrDefault() || res.Thursday.GetValueOrDefault() || res.Friday.GetValueOrDefault() || res.Saturday.GetValueOrDefault() || res.Sunday.GetValueOrDefault() || res.FromTime != null || res.ToTime != null)),
                            TerminationPeriod = res.TerminationPeriod == null ? string.Empty : res.TerminationPeriod,
                            OperateTime = res.Is24hr7d == null ? string.Empty : res.Is24hr7d == "true" ? SelriTorResource.YesText : SelriTorResource.No,
                            TotalPrice = !res.Price.HasValue ? 0 : res.AgreementId == 14 ? res.FinalAmount : res.Price,
                            CreatedBy = res.CreatedBy == null ? string.Empty : res.CreatedBy,
                            ExpandReduce = ReduceAgreement,
                            ShareAgreement = ShareAgreement,
                            EditDefaultCard = EditDefaultCard,
                            ViewMoreCommand = ViewMore,
                            TerminateAgreement = res.AgreementId == 14 ? TerminateRentalSpaceAgreement : TerminatePopUp,
                            TailTruncation = data.Count > 2,
                            MinusVisible = !(data.Count > 2),
                            PlusVisiable = data.Count > 2,
                            WordWrap = !(data.Count > 2),
                            ToAPIDate = res.ToDate,
                            TerminateDate = res.TerminationDate,
                            ActiveParking = res.ActiveParking,
                            ActiveParentParking = res.ActiveParentParking,
                            ShowActiveParking = res.ActiveParking != null && res.ActiveParking.Count > 0,
                            SharedBy = res.SharedBy,
                            ShowActions = string.IsNullOrEmpty(res.SharedBy),
                            IsShared = !string.IsNullOrEmpty(res.SharedBy),
                            BorderColor = res.PaymentStatusId == 8 ? "#FF0000" : "transparent",
                            SharedAgreements = res.SharedAgreements != null ? res.SharedAgreements.Select(x => new ShareAgreement { agreementDetailId = x.agreementDetailId, carsLimit = x.carsLimit, createdDate = x.createdDate, email = x.email, id = x.id, isActive = x.isActive, modifiedDate = x.modifiedDate, status = x.status, userRoleId = x.userRoleId, DeleteSharedAgreement = DeleteSharedAgreement, FinalDeleteSharedAgreement = FinalDeleteSharedAgreement, EditSharedAgreement = EditSharedAgreement, SendEditAgreement = SendEditAgreement }).ToList() : null,
                            ShowSharedAgreements = res.SharedAgreements != null && res.SharedAgreements.Count > 0,
                            BindingPeriod = res.BindingPeriod ?? string.Empty,
                            EndDate = string.Empty,
                            StartDate = string.Empty,
                            DefaultCard = res.DefaultCard ?? string.Empty,
                            AutomaticRenewal = res.AutomaticRenewal
                        };

                        // For AgreementId 14 rows, CurrentPeriod is parsed as "dd/MM/yyyy" into
                        // RentalCurrentPeriod. A value that fails to parse is ignored, which
                        // leaves RentalCurrentPeriod unset for the branches in
                        // TerminateRentalSpaceAgreement.
                        if (res.AgreementId == 14)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(res.CurrentPeriod))
                                {
                                    obj.RentalCurrentPeriod = DateTime.ParseExact(res.CurrentPeriod, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                }
                            }
                            catch (Exception) { }

                            // The period text is the count followed by the name from
                            // SelriTorService.GetPeriodName, whose flag is set when FixedPeriodId
                            // is above 1. Example: FixedPeriodId 3 gives "3 " followed by that
                            // name.
                            obj.CurrentPeriod = res.FixedPeriodId + " " + SelriTorService.GetPeriodName(res.FixedPeriodName, res.FixedPeriodId > 1);
                            // The renewal text quotes the raw CurrentPeriod string, not the parsed
                            // date.
                            obj.AutomaticRenewalYesNo = res.AutomaticRenewal ? SelriTorResource.YES + ", " + SelriTorResource.RenewsOnDate + " " + res.CurrentPeriod : SelriTorResource.No;

                        }
                        else
                        {
                            obj.CurrentPeriod = string.Empty;
                            obj.AutomaticRenewalYesNo = string.Empty;
                        }

                        // Valid days are listed only for agreements not marked as "true" for
                        // Is24hr7d.
                        if (res.Is24hr7d != "true")
                        {
                            obj.ValidDays = GetValidDays(res);
                        }
                        else
                        {
                            obj.ValidDays = string.Empty;
                        }

                        obj.IsSharable = res.IsSharable;
                        // Changing the default card is offered only on AgreementId 14 rows.
                        obj.ShowDefaultCardEdit = res.AgreementId == 14;

                        // AgrrementId is compared as text against the constants. Exactly one of
                        // the two price flags is set to true, and the other keeps its default.
                        if (obj.AgrrementId == Constants.AgrrementIdThree || obj.AgrrementId == Constants.AgrrementIdFour || obj.AgrrementId == Constants.AgrrementIdNine)
                        {
                            obj.IsAgreementFinalPrice = true;
                        }
                        else
                        {
                            obj.IsAgreementFinalPrice1 = true;
                        }

                        // Tests AgreementId against 14, like the other rental checks.
                        if (res.AgreementStatusId == 6 || (res.AgreementId == 14 && res.TerminationDate != null))
                        {
                            obj.IsHideTerminateButton = false;
                        }
                        else
                        {
                            obj.IsHideTerminateButton = true;
                        }

                        // Rows that cannot be shared get neither button. Rows that can be shared
                        // get the share button, and also the edit button unless their AgreementId
                        // is 14, in which case the edit flag keeps its default.
                        if (!res.IsSharable)
                        {
                            obj.ShowAgreementEditButton = false;
                            obj.ShowAgreementShareButton = false;
                        }
                        else
                        {
                            if (res.AgreementId != 14)
                            {
                                obj.ShowAgreementEditButton = true;
                            }
                            obj.ShowAgreementShareButton = true;
                        }

                        obj.ShowAvailableParkingLabel = obj.ShowAvailableParking || obj.ShowAvailableParkingParent;


                        tempAgreement.Add(obj);
                    }

                    MyAggrement = tempAgreement;

                    // The unfiltered copy that SearchData filters from; a refresh replaces it.
                    LocalMyAggrement = MyAggrement.ToList();

                    // Cards are reloaded after each successful list load, so a reload started by
                    // any sender also refreshes the card choices.
                    await FillUserSavedCard();
                }
                else
                {
                    // When there are no agreements, the list is cleared but LocalMyAggrement and
                    // Cards keep their old values.
                    MyAggrement = null;
                }

            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }

        }

        /// <summary>
        /// Lists the flagged days as localized names in order from Sunday to Saturday. Example:
        /// Monday and Friday true and the rest false or null gives the Monday and Friday names
        /// joined by ", ".
        /// </summary>
        public string GetValidDays(MyAgreementResponseModal res)
        {

            var days = new List<string>();

            // No flagged days is treated the same as every day, and the method returns the "All"
            // text.
            if (!res.Sunday.GetValueOrDefault() && !res.Monday.GetValueOrDefault() && !res.Tuesday.GetValueOrDefault() && !res.Wednesday.GetValueOrDefault() && !res.Thursday.GetValueOrDefault() && !res.Friday.GetValueOrDefault() && !res.Saturday.GetValueOrDefault())
            {
                days.Add(SelriTorResource.Sunday);
                days.Add(SelriTorResource.Monday);
                days.Add(SelriTorResource.Tuesday);
                days.Add(SelriTorResource.Wednesday);
                days.Add(SelriTorResource.Thursday);
                days.Add(SelriTorResource.Friday);
                days.Add(SelriTorResource.Saturday);
            }
            else
            {
                if (res.Sunday.HasValue)
                {
                    if (res.Sunday.Value) { days.Add(SelriTorResource.Sunday); }
                }
                if (res.Monday.HasValue)
                {
                    if (res.Monday.Value) { days.Add(SelriTorResource.Monday); }
                }
                if (res.Tuesday.HasValue)
                {
                    if (res.Tuesday.Value) { days.Add(SelriTorResource.Tuesday); }
                }
                if (res.Wednesday.HasValue)
                {
                    if (res.Wednesday.Value) { days.Add(SelriTorResource.Wednesday); }
                }
                if (res.Thursday.HasValue)
                {
                    if (res.Thursday.Value) { days.Add(SelriTorResource.Thursday); }
                }
                if (res.Friday.HasValue)
                {
                    if (res.Friday.Value) { days.Add(SelriTorResource.Friday); }
                }
                if (res.Saturday.HasValue)
                {
                    if (res.Saturday.Value) { days.Add(SelriTorResource.Saturday); }
                }
            }

            // Seven or zero days collapse into "All"; otherwise the names are joined in order,
            // Sunday first.
            if (days.Count == 7 || days.Count == 0)
            {
                return SelriTorResource.All;
            }
            else
            {
                return string.Join(", ", days);
            }
        }

        public Command CmdDecisionNo
        {
            get
            {
                if (cmdDecisionNo == null)
                {
                    cmdDecisionNo = new Command(() =>
                        {
                            IsVisiableDecisionBox = false;
                            // Going back from the confirmation reopens the termination popup with
                            // its values unchanged.
                            IsAgreementTerminate = true;
                        }
                        );
                }

                return cmdDecisionNo;
            }
        }

        public Command CmdDecisionYes
        {
            get
            {
                if (cmdDecisionYes == null) {
                    cmdDecisionYes = new Command(async () => {
                        try {
                            IsVisiableDecisionBox = false;
                            IsAgreementTerminate = false;
                            // Not awaited. The popups close at once and the request keeps running
                            // in the background, so the catch below never sees its failures.
                            ProcessForSubmittion();
                        } catch (Exception ex) {
                            IsBusy2 = false;
                            Helper.GlobalErrorTrashing(ex);
                        }


                    });
                }
                return cmdDecisionYes;
            }
        }

        public Command RemoveDecionBox
        {
            get
            {
                if (removeDecionBox == null)
                {
                    // Cancels either confirmation, the termination decision box or the
                    // delete-share box. Unlike CmdDecisionNo, it does not reopen the termination
                    // popup.
                    removeDecionBox = new Command(() =>
                        {
                            IsVisiableDecisionBox = false;
                            IsVisiableDeleteShareAgreement = false;
                        }
                        );
                }

                return removeDecionBox;
            }
        }
        #endregion

        #region GeneralMethods
        /// <summary>
        /// Searches the data.
        /// </summary>
        /// <param name="SearchText">The search text.</param>
        public void SearchData(string SearchText)
        {
            // Filters from LocalMyAggrement, so a new search never narrows a list that is already
            // filtered. With no loaded rows nothing changes, and blank text restores every row.
            // Example: "park" matches any row whose zone or agreement name contains "Park" in any
            // case.
            try
            {
                if (LocalMyAggrement != null && LocalMyAggrement.Count > 0)
                {
                    if (string.IsNullOrWhiteSpace(SearchText))
                    {
                        BindData(LocalMyAggrement);
                    }
                    else
                    {
                        List<MyAgreementModal> templocalMyAggrement = new List<MyAgreementModal>();
                        // Case-insensitive match on zone or agreement name; a null Zone or
                        // Agreement throws and is logged.
                        templocalMyAggrement.AddRange((from agreemnt in LocalMyAggrement
                                                       where agreemnt.Zone.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) > -1 || agreemnt.Agreement.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) > -1
                                                       select agreemnt).ToList());
                        BindData(templocalMyAggrement);
                    }
                }

            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
        public void BindData(List<MyAgreementModal> localMyAggrement)
        {
            // Builds a new collection sorted by Zone and then Agreement with the default string
            // comparer. The rows are the same objects held in LocalMyAggrement, so per-row state
            // such as expanded text survives a search.
            MyAggrement = new ObservableCollection<MyAgreementModal>((from sortedList in localMyAggrement orderby sortedList.Zone, sortedList.Agreement select sortedList).ToList());
        }

        /// <summary>
        /// Returns true for an empty date or one that parses as Constants.DateFormat, and false
        /// only on a FormatException.
        /// </summary>
        private bool ValidateToDate()
        {
            try
            {
                // An empty date counts as valid, because Send then leaves ToDate out.
                if (string.IsNullOrEmpty(SeletedDate))
                {
                    return true;
                }

                if (!string.IsNullOrEmpty(SeletedDate))
                {
                    // ParseExact uses the invariant culture, so the text must match
                    // Constants.DateFormat exactly, separators included. It does not fall back to
                    // the current culture as the SeletedDate setter does.
                    var zeroTime = DateTime.ParseExact(SeletedDate, Constants.DateFormat, CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(zeroTime.ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Turns the display-format date into the "MM/dd/yyyy" form the backend receives. Call it
        /// only after ValidateToDate has passed, because a bad date throws here.
        /// </summary>
        private string GetToDate()
        {
            // Example: the seventh day of the third month becomes "03/07/" followed by the
            // four-digit year.
            var zeroTime = DateTime.ParseExact(SeletedDate, Constants.DateFormat, CultureInfo.InvariantCulture);
            return zeroTime.ToString("MM/dd/yyyy");
        }

        #endregion
    }
}
