/*
 * Two view models for the handicap card screens. HandicapInfoViewModel offers commands that open a
 * fixed web page in the system browser and that switch the master-detail Detail to the add-card
 * page. ViewCardViewModel loads the signed-in user's card in the background when it is
 * constructed, then maps the card's numeric status and validity date to display text and colors.
 * It also exposes commands to edit the license plate and to delete the card behind a yes/no
 * decision box. Each server call identifies the user by SelriTorService.loginUserId and
 * loginUserRoleId and sets IsBusy and LocalIsBusy while it runs.
 */
using System;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility;
using SelriTor.Views.Handicap;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.ViewModels.Handicap
{
    /// <summary>
    /// Backs the handicap information page and holds no state other than its two cached commands.
    /// </summary>
    public class HandicapInfoViewModel : BaseViewModel
    {
        Command commandURL1;
        public HandicapInfoViewModel()
        {
        }

        public Command CommandURL1
        {
            // The command is created on first read and cached in the field, so bindings get the
            // same Command instance every time.
            get => commandURL1 ?? (commandURL1 = new Command(async () =>
            {
                try
                {
                    string uri = "https://www.parking-terms.example/terms-of-service";
                    // With SystemPreferred, Xamarin.Essentials uses the platform's in-app browser
                    // where one exists; if opening fails, the exception goes to
                    // Helper.GlobalErrorTrashing.
                    await Browser.OpenAsync(uri, new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show,
                        PreferredToolbarColor = Color.AliceBlue,
                        PreferredControlColor = Color.Violet,
                    });
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command goToAddCard;
        public Command GoToAddCard
        {
            get => goToAddCard ?? (goToAddCard = new Command(async () =>
            {
                try
                {

                    IsBusy = true;
                    // Replacing Detail with a new NavigationPage starts a fresh navigation stack
                    // for AddCard instead of pushing onto the current stack.
                    App.MasterDetailPage.Detail = new NavigationPage(new AddCard());
                    IsBusy = false;

                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
    }

    /// <summary>
    /// Backs the card view page. ShowCard, EditingLicense and IsVisiableDecisionBox decide which
    /// parts of the page are visible, and each setter raises its own change notification by name.
    /// </summary>
    public class ViewCardViewModel : BaseViewModel
    {
        bool isVisiableDecisionBox;
        public bool IsVisiableDecisionBox
        {
            get { return isVisiableDecisionBox; }
            set { isVisiableDecisionBox = value; OnPropertyChanged("IsVisiableDecisionBox"); }
        }

        bool localIsBusy;
        public bool LocalIsBusy
        {
            get { return localIsBusy; }
            set { localIsBusy = value; OnPropertyChanged("LocalIsBusy"); }
        }


        bool showCard;
        public bool ShowCard
        {
            get { return showCard; }
            set { showCard = value; OnPropertyChanged("ShowCard"); }
        }


        bool editingLicense;
        public bool EditingLicense
        {
            get { return editingLicense; }
            set { editingLicense = value; OnPropertyChanged("EditingLicense"); }
        }

        /// <summary>
        /// Starts empty and changes only when the server returns real vehicle text or "notfound".
        /// An "error" value leaves it as it was.
        /// </summary>
        string dMVInfo = string.Empty;
        public string DMVInfo
        {
            get { return dMVInfo; }
            set { dMVInfo = value; OnPropertyChanged("DMVInfo"); }
        }

        /// <summary>
        /// Gray at rest. EditLicensePlate switches it to the highlight color, and a successful save
        /// switches it back.
        /// </summary>
        string licenseBorderColor = "#CECECE";
        public string LicenseBorderColor
        {
            get { return licenseBorderColor; }
            set { licenseBorderColor = value; OnPropertyChanged("LicenseBorderColor"); }
        }

        HandicapCardModel cardModel;
        public HandicapCardModel CardModel
        {
            get { return cardModel; }
            set { cardModel = value; OnPropertyChanged("CardModel"); }
        }

        public static LoginResponse LoginResponse { get; set; }

        /// <summary>
        /// Loading runs on a thread-pool thread so the constructor returns at once, and the page
        /// receives the results through property change notifications.
        /// </summary>
        public ViewCardViewModel()
        {
            try
            {
                _ = Task.Run(() =>
                  {
                      Run();
                  });
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }

        /// <summary>
        /// Fetches the card, fills the display fields and clears both busy flags on every path,
        /// including when the request throws.
        /// </summary>
        public async void Run()
        {
            try
            {
                LocalIsBusy = true;
                IsBusy = true;
                UserDashboardApiRequest apiRequest = new UserDashboardApiRequest
                {
                    LoginUserId = SelriTorService.loginUserId,
                    LoginUserRoleId = SelriTorService.loginUserRoleId
                };
                // A null result means the user has no card, and the card area is then hidden
                // through ShowCard.
                HandicapCardModel handicapCardModel = await SelriTorService.DoPostAsync<UserDashboardApiRequest, HandicapCardModel>("api/HandicapCard/GetCardForUser", apiRequest).ConfigureAwait (true);

                if (handicapCardModel is null)
                {
                    ShowCard = false;
                }
                else
                {
                    ShowCard = true;
                    CardModel = handicapCardModel;
                    // Maps the server's status code to localized text and a card color. A status
                    // other than 1, 2 or 3 keeps whatever StatusName and CardColor came in the
                    // response. Status 1 (awaiting approval) uses the same color as 3 (approved).
                    switch (CardModel.Status)
                    {
                        case 3:
                            CardModel.StatusName = SelriTor.Resources.SelriTorResource.HandicapCardStatusApproved;
                            CardModel.CardColor = "#24CEA3";
                            break;
                        case 2:
                            CardModel.StatusName = SelriTor.Resources.SelriTorResource.HandicapCardStatusRejected;
                            CardModel.CardColor = "#CE3524";
                            break;
                        case 1:
                            CardModel.StatusName = SelriTor.Resources.SelriTorResource.HandicapCardStatusAwaitingApproval;
                            CardModel.CardColor = "#24CEA3";
                            break;
                    }


                    // A card whose ValidTo is now or already past gets the same color as a
                    // rejected card. For example, a ValidTo of 09:00 checked at exactly 09:00
                    // counts as expired.
                    if (DateTime.Now >= CardModel.ValidTo)
                    {
                        CardModel.ValidToColor = "#CE3524";
                    }
                    else
                    {
                        CardModel.ValidToColor = "#24CEA3";
                    }
                    // The card's own fields raise no change, so the page rereads them once they are set.
                    OnPropertyChanged("CardModel");
                    // "error" and "notfound" are markers, not vehicle text: "error" is not shown,
                    // and "notfound" becomes the localized not-found message.
                    if (CardModel.DMVInfo != "error" && CardModel.DMVInfo != "notfound")
                    {
                        DMVInfo = CardModel.DMVInfo;
                    }
                    if (CardModel.DMVInfo == "notfound")
                    {
                        DMVInfo = SelriTor.Resources.SelriTorResource.DMVNotFound;
                    }
                }


                IsBusy = false;
                LocalIsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                LocalIsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        Command addCard;
        /// <summary>
        /// Returns to the handicap information page by replacing Detail.
        /// </summary>
        public Command AddCard
        {
            get => addCard ?? (addCard = new Command(async () =>
            {
                try
                {
                    App.MasterDetailPage.Detail = new NavigationPage(new HandicapInfo());
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command deleteCard;
        public Command DeleteCard
        {
            // Only opens the confirmation box. CmdDecisionYes sends the delete request, and
            // RemoveDecionBox cancels it.
            get => deleteCard ?? (deleteCard = new Command(async () =>
            {
                try
                {
                    IsVisiableDecisionBox = true;
                    AlertMessage = SelriTor.Resources.SelriTorResource.DeleteHcCard;
                }
                catch (Exception ex)
                {
                    LocalIsBusy = false;
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command editLicensePlate;
        public Command EditLicensePlate
        {
            // Switches the page into edit mode and highlights the license border. Nothing is sent
            // until SaveLicensePlate runs.
            get => editLicensePlate ?? (editLicensePlate = new Command(async () =>
            {
                try
                {
                    EditingLicense = true;
                    LicenseBorderColor = "#24CEA3";
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }


        Command saveLicensePlate;
        public Command SaveLicensePlate
        {
            get => saveLicensePlate ?? (saveLicensePlate = new Command(async () =>
            {
                try
                {
                    LocalIsBusy = true;
                    IsBusy = true;
                    // The request carries the user identity plus the current CardModel instance,
                    // with whatever values it holds at that moment.
                    EditCardModel editCardModel = new EditCardModel
                    {
                        userDashboardApiRequest = new UserDashboardApiRequest
                        {
                            LoginUserId = SelriTorService.loginUserId,
                            LoginUserRoleId = SelriTorService.loginUserRoleId
                        },
                        card = CardModel
                    };

                    UpdateLicenseResponse updateLicenseResponse = await SelriTorService.DoPostAsync<EditCardModel, UpdateLicenseResponse>("api/HandicapCard/UpdateLicenseOnCard", editCardModel).ConfigureAwait(true);
                    // Both busy flags clear as soon as a response arrives, whether the save
                    // succeeded or not.
                    LocalIsBusy = false;
                    IsBusy = false;

                    // A null response and Success false are handled the same way: edit mode stays
                    // on and the generic error popup appears, so the user can try again.
                    if (updateLicenseResponse != null && updateLicenseResponse.Success)
                    {
                        LicenseBorderColor = "#CECECE";
                        EditingLicense = false;

                        // Applies the same marker handling as Run, this time to the vehicle text
                        // returned for the new plate.
                        if (updateLicenseResponse.DMVVehicleInfo != "error" && updateLicenseResponse.DMVVehicleInfo != "notfound")
                        {
                            DMVInfo = updateLicenseResponse.DMVVehicleInfo;
                        }
                        if (updateLicenseResponse.DMVVehicleInfo == "notfound")
                        {
                            DMVInfo = SelriTor.Resources.SelriTorResource.DMVNotFound;
                        }
                    }
                    else
                    {
                        IsErrorPopupView = true;
                        AlertMessage = SelriTor.Resources.SelriTorResource.UnknownError;
                    }
                }
                catch (Exception ex)
                {
                    LocalIsBusy = false;
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command closeErrorPopupCmd;
        public Command CloseErrorPopupCmd
        {
            // Dismisses the error popup opened by SaveLicensePlate or CmdDecisionYes and clears
            // its message.
            get => closeErrorPopupCmd ?? (closeErrorPopupCmd = new Command(async () =>
            {
                try
                {
                    AlertMessage = string.Empty;
                    IsErrorPopupView = false;
                }
                catch (Exception ex)
                {

                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command cmdDecisionYes;
        public Command CmdDecisionYes
        {
            get => cmdDecisionYes ?? (cmdDecisionYes = new Command(async () =>
            {
                try
                {
                    // Closes the decision box and clears its text before the request starts, so
                    // only the busy state shows while the delete runs.
                    AlertMessage = string.Empty;
                    IsVisiableDecisionBox = false;
                    LocalIsBusy = true;
                    IsBusy = true;
                    EditCardModel editCardModel = new EditCardModel
                    {
                        userDashboardApiRequest = new UserDashboardApiRequest
                        {
                            LoginUserId = SelriTorService.loginUserId,
                            LoginUserRoleId = SelriTorService.loginUserRoleId
                        },
                        card = CardModel
                    };

                    // The server answers with a nullable bool. Only true counts as deleted; null
                    // or false opens the generic error popup.
                    bool? isDeleted = await SelriTorService.DoPostAsync<EditCardModel, bool?>("api/HandicapCard/DeleteCard", editCardModel).ConfigureAwait(true);
                    LocalIsBusy = false;
                    IsBusy = false;

                    if (isDeleted != null && isDeleted == true)
                    {
                        // On success, Detail is replaced with a new ViewCard page instead of the
                        // current page's state being updated.
                        App.MasterDetailPage.Detail = new NavigationPage(new ViewCard());
                    }
                    else
                    {
                        IsErrorPopupView = true;
                        AlertMessage = SelriTor.Resources.SelriTorResource.UnknownError;
                    }
                }
                catch (Exception ex)
                {
                    LocalIsBusy = false;
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }

        Command removeDecionBox;
        public Command RemoveDecionBox
        {
            // Cancels the delete by hiding the box and clearing its message, without contacting
            // the server.
            get => removeDecionBox ?? (removeDecionBox = new Command(async () =>
            {
                try
                {
                    AlertMessage = string.Empty;
                    IsVisiableDecisionBox = false;
                }
                catch (Exception ex)
                {

                    Helper.GlobalErrorTrashing(ex);
                }
            }));
        }
    }
}
