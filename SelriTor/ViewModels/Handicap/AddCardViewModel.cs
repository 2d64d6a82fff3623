/*
 * Collects two photos, a validity date and a card identity for a handicap card, checks them, and
 * uploads them as one multipart POST whose "data" part is the JSON request and whose two "file"
 * parts are the photos. The server's status code then picks a success or error popup. The
 * constructor keeps references to the view's two Image controls and date picker, and hooks
 * handlers that clear the matching error flag as the user edits. PickPhoto fills Photo1 first and
 * then Photo2, the delete commands empty one slot, and AddCard refuses to send until both are
 * filled. GetDMVInfo is a separate licence-plate lookup that only sets DMVInfo.
 */
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Controls;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views.Handicap;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels.Handicap
{
    public class AddCardViewModel : BaseViewModel
    {
        private string dMVInfo;
        private bool localIsBusy;
        private bool imageError;
        private bool validToDateError;
        private bool cardIdentityError;
        private bool showImage1;
        private bool showImage2;
        private bool showCard;
        /// <summary>
        /// Starts true so the picker is visible before any photo exists; PickPhoto sets it false
        /// after the second photo is chosen, and either delete command sets it true again.
        /// </summary>
        private bool showPickPhoto = true;
        private HandicapCardModel cardModel;
        /// <summary>
        /// Starts at the current time. OnToDateChanged writes this field directly, so a picker
        /// change raises no PropertyChanged for ValidToDate, and the value AddCard sends as ValidTo
        /// stays at this start value until a date is picked.
        /// </summary>
        private DateTime validToDate = DateTime.Now;
        public static LoginResponse LoginResponse { get; set; }
        /// <summary>
        /// Keeps the view's controls so the commands can set the Image sources and read the
        /// picker's date. Any exception here is shown as an alert instead of being thrown, so the
        /// page can still be built.
        /// </summary>
        public AddCardViewModel(Image ImageView1, Image ImageView2, BorderlessDatePicker TDate, BorderlessEntry CardIdentityField)
        {
            try {

            Image1 = ImageView1;
            Image2 = ImageView2;
            ToDate = TDate;
            ToDate.DateSelected += OnToDateChanged;
            CardIdentityField.TextChanged += OnCardIdentityChanged;

              } catch (Exception ex) {

             // The alert task is not awaited, so the constructor returns at once.
             Application.Current.MainPage.DisplayAlert("Some error occured", ex.Message.ToString(), "Cancel");
            }
        }

        /// <summary>
        /// With this constructor Image1, Image2 and ToDate stay null and no edit handlers are
        /// hooked.
        /// </summary>
        public AddCardViewModel()
        {
        }

        public string DMVInfo
        {
            get => dMVInfo;
            set
            {
                dMVInfo = value;
                OnPropertyChanged(nameof(DMVInfo));
            }
        }

        public bool LocalIsBusy
        {
            get => localIsBusy;
            set
            {
                localIsBusy = value;
                OnPropertyChanged(nameof(LocalIsBusy));
            }
        }


        public bool ImageError
        {
            get => imageError;
            set
            {
                imageError = value;
                OnPropertyChanged(nameof(ImageError));
            }
        }

        public bool ValidToDateError
        {
            get => validToDateError;
            set
            {
                validToDateError = value;
                OnPropertyChanged(nameof(ValidToDateError));
            }
        }

        public bool CardIdentityError
        {
            get => cardIdentityError;
            set
            {
                cardIdentityError = value;
                OnPropertyChanged(nameof(CardIdentityError));
            }
        }

        public bool ShowImage1
        {
            get => showImage1;
            set
            {
                showImage1 = value;
                OnPropertyChanged(nameof(ShowImage1));
            }
        }

        public bool ShowImage2
        {
            get => showImage2;
            set
            {
                showImage2 = value;
                OnPropertyChanged(nameof(ShowImage2));
            }
        }

        public bool ShowCard
        {
            get => showCard;
            set
            {
                showCard = value;
                OnPropertyChanged(nameof(ShowCard));
            }
        }

        public HandicapCardModel CardModel
        {
            get => cardModel;
            set
            {
                cardModel = value;
                OnPropertyChanged(nameof(CardModel));
            }
        }

        public bool ShowPickPhoto
        {
            get => showPickPhoto;
            set
            {
                showPickPhoto = value;
                OnPropertyChanged(nameof(ShowPickPhoto));
            }
        }

        FileResult photo1;
        /// <summary>
        /// PickPhoto assigns the backing field photo1 rather than this setter, so a pick raises no
        /// PropertyChanged for Photo1; DeleteImage1 does go through the setter.
        /// </summary>
        public FileResult Photo1
        {
            get => photo1;
            set
            {
                photo1 = value;
                OnPropertyChanged(nameof(Photo1));
            }
        }

        Image image1;
        /// <summary>
        /// Holds the view's Image control, not image data; PickPhoto and DeleteImage1 set its
        /// Source.
        /// </summary>
        public Image Image1
        {
            get => image1;
            set
            {
                image1 = value;
                OnPropertyChanged(nameof(Image1));
            }
        }

        BorderlessDatePicker toDate;
        public BorderlessDatePicker ToDate
        {
            get => toDate;
            set
            {
                toDate = value;
                OnPropertyChanged(nameof(ToDate));
            }
        }
        FileResult photo2;
        public FileResult Photo2
        {
            get => photo2;
            set
            {
                photo2 = value;
                OnPropertyChanged(nameof(Photo2));
            }
        }
        Image image2;
        public Image Image2
        {
            get => image2;
            set
            {
                image2 = value;
                OnPropertyChanged(nameof(Image2));
            }
        }



        Command addCard;
        /// <summary>
        /// The checks run in this order: photos, then date, then identity. The first one that fails
        /// sets its flag and returns before any busy state or network call, so only one new error
        /// shows per tap.
        /// </summary>
        public Command AddCard => addCard ??
                (addCard =
                new Command(async () =>
                {
                    try
                    {
                        // ImageError is cleared only when both photos are present.
                        if (Photo1 == null || Photo2 == null)
                        {
                            ImageError = true;
                            return;
                        }
                        ImageError = false;

                        // The check uses the picker's own Date, which is at midnight. For example,
                        // at 10:00 on day D, DateTime.Now.AddDays(1) is 10:00 on D+1. A picked
                        // date of D+1 is 00:00 on D+1, which is earlier, so it is rejected; D+2
                        // passes.
                        if (ToDate.Date < DateTime.Now.AddDays(1))
                        {
                            ValidToDateError = true;
                            return;
                        }

                        // Null or empty both fail. Typing in the entry clears the flag through
                        // OnCardIdentityChanged.
                        if (string.IsNullOrEmpty(CardIdentity))
                        {
                            CardIdentityError = true;
                            return;
                        }

                        // The user ids come from static fields on SelriTorService. The file names
                        // travel twice: inside this JSON and as the filename of each file part.
                        EditCardModel editmodel = new EditCardModel()
                        {
                            userDashboardApiRequest = new UserDashboardApiRequest()
                            {
                                LoginUserId = SelriTorService.loginUserId,
                                LoginUserRoleId = SelriTorService.loginUserRoleId
                            },
                            card = new HandicapCardModel()
                            {
                                CardIdentity = CardIdentity,
                                ValidForLicensePlate = LicensePlate,
                                ValidTo = ValidToDate,
                                ImgOneName = Photo1.FileName,
                                ImgTwoName = Photo2.FileName
                            }
                        };

                        ApiResponse model = new ApiResponse();

                        string Url = SelriTorService.BaseAddress + "api/HandicapCard/AddCard";

                        // The busy flags are set only after validation has passed.
                        LocalIsBusy = true;
                        IsBusy = true;
                        // Each upload gets its own HttpClient, disposed with this block, with the
                        // bearer token and a 30-second timeout. A timeout makes PostAsync throw,
                        // which ends in the catch below with the UnknownError popup.
                        using (var httpClient = new HttpClient())
                        {
                            using (var content = new MultipartFormDataContent())
                            {

                                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + SelriTorService.BearerToken);

                                httpClient.Timeout = new TimeSpan(0, 0, 30);


                                var jsonData = JsonConvert.SerializeObject(editmodel);

                                // Becomes the multipart part named "data" that carries the
                                // serialized EditCardModel.
                                var lol = new StringContent(jsonData);
                                lol.Headers.Add("Content-Disposition", "form-data; name=\"data\"");
                                content.Add(lol, "data");

                                // Each photo is opened afresh and sent as its own part, both named
                                // "file", in the order Photo1 then Photo2. The StreamContent
                                // objects are disposed together with the multipart content.
                                var fileStreamContent = new StreamContent(await Photo1.OpenReadAsync());
                                fileStreamContent.Headers.Add("Content-Type", "application/octet-stream");
                                fileStreamContent.Headers.Add("Content-Disposition", "form-data; name=\"file\"; filename=\"" + Photo1.FileName + "\"");
                                content.Add(fileStreamContent, "file", $"{Photo1.FileName}");

                                fileStreamContent = new StreamContent(await Photo2.OpenReadAsync());
                                fileStreamContent.Headers.Add("Content-Type", "application/octet-stream");
                                fileStreamContent.Headers.Add("Content-Disposition", "form-data; name=\"file\"; filename=\"" + Photo2.FileName + "\"");
                                content.Add(fileStreamContent, "file", $"{Photo2.FileName}");

                                HttpResponseMessage responseData = await httpClient.PostAsync(Url, content);

                                // The body is parsed before the HTTP status is checked. A body
                                // that is not JSON therefore throws and reaches the catch rather
                                // than the non-success branch below.
                                model = JsonConvert.DeserializeObject<ApiResponse>(await responseData.Content.ReadAsStringAsync());

                                if (responseData.IsSuccessStatusCode)
                                {
                                    // Code 1 opens the success popup; 2 (card already exists) and
                                    // 3 (not enough pictures) get their own messages; any other
                                    // code shows UnknownError.
                                    if (model.StatusCode == 1)
                                    {
                                        IsSuccessPopupView = true;
                                        AlertMessage = SelriTorResource.HandicapAddCardSuccessMsg;
                                    }
                                    else if (model.StatusCode == 2)
                                    {
                                        AlertMessage = SelriTorResource.HandicapAddCardAlreadyExistsMsg;
                                        IsErrorPopupView = true;
                                    }
                                    else if (model.StatusCode == 3)
                                    {
                                        AlertMessage = SelriTorResource.HandicapAddCardNotEnoughPicturesMsg;
                                        IsErrorPopupView = true;
                                    }
                                    else
                                    {
                                        AlertMessage = SelriTorResource.UnknownError;
                                        IsErrorPopupView = true;
                                    }
                                }
                                else
                                {
                                    IsErrorPopupView = true;
                                    AlertMessage = SelriTorResource.UnknownError;
                                }

                            }
                        }
                        // Reached only when nothing threw; the catch resets the same flags on
                        // failure.
                        LocalIsBusy = false;
                        IsBusy = false;

                    }
                    catch (Exception ex)
                    {
                        LocalIsBusy = false;
                        IsBusy = false;
                        IsErrorPopupView = true;
                        AlertMessage = SelriTorResource.UnknownError;
                        Helper.GlobalErrorTrashing(ex);
                    }
                }));

        /// <summary>
        /// Clears the date error and copies the new date into the field that AddCard sends as
        /// ValidTo.
        /// </summary>
        public void OnToDateChanged(object sender, DateChangedEventArgs clickedEventArgs)
        {
            ValidToDateError = false;
            validToDate = clickedEventArgs.NewDate;
        }

        /// <summary>
        /// Any edit clears the error; the text itself reaches CardIdentity through binding, not
        /// here.
        /// </summary>
        public void OnCardIdentityChanged(object sender, TextChangedEventArgs eventArgs)
        {
            CardIdentityError = false;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. An exception from DoPostAsync is
        /// not caught in this method. The parameter hides the LicensePlate property.
        /// </summary>
        public async void GetDMVInfo(string LicensePlate)
        {
            string result = await SelriTorService.DoPostAsync<string, string>("api/HomeAPI/CheckDMVForLicense", LicensePlate);

            // "error" leaves DMVInfo as it was, "notfound" is replaced by a localized message, and
            // any other string is shown as returned.
            if (result != "error" && result != "notfound")
            {
                DMVInfo = result;
            }
            if (result == "notfound")
            {
                DMVInfo = SelriTorResource.DMVNotFound;
            }


        }

        public DateTime ValidToDate
        {
            get => validToDate;
            set
            {
                validToDate = value;
                OnPropertyChanged(nameof(ValidToDate));
            }
        }

        string cardIdentity;
        public string CardIdentity
        {
            get => cardIdentity;
            set
            {
                cardIdentity = value;
                OnPropertyChanged(nameof(CardIdentity));
            }
        }

        string licensePlate;
        public string LicensePlate
        {
            get => licensePlate;
            set
            {
                licensePlate = value;
                OnPropertyChanged(nameof(LicensePlate));
            }
        }

        Command closeErrorPopupCmd;
        /// <summary>
        /// Closes only the error popup, so the user stays on the form to correct it.
        /// </summary>
        public Command CloseErrorPopupCmd => closeErrorPopupCmd ??
            (closeErrorPopupCmd = new Command(async () =>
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

        Command removePopupCmd;
        /// <summary>
        /// Used after the popups: it replaces the master-detail Detail with a new NavigationPage on
        /// ViewCard, which drops this page's navigation stack.
        /// </summary>
        public Command RemovePopupCmd => removePopupCmd ??
            (removePopupCmd = new Command(async () =>
            {
                try
                {
                    AlertMessage = string.Empty;
                    IsErrorPopupView = false;
                    IsSuccessPopupView = false;
                    App.MasterDetailPage.Detail = new NavigationPage(new ViewCard());
                }
                catch (Exception ex)
                {
                    Helper.GlobalErrorTrashing(ex);
                }
            }));

        Command deleteImage1;
        /// <summary>
        /// Empties slot 1 and shows the picker again. Because PickPhoto checks photo1 first, the
        /// next pick refills this slot.
        /// </summary>
        public Command DeleteImage1 =>
            deleteImage1 ?? (deleteImage1 = new Command(async () =>
                   {
                       try
                       {
                           Photo1 = null;
                           Image1.Source = null;
                           ShowImage1 = false;
                           ShowPickPhoto = true;
                       }
                       catch (Exception ex)
                       {
                           Helper.GlobalErrorTrashing(ex);
                       }
                   }));

        Command deleteImage2;
        public Command DeleteImage2 =>
            deleteImage2 ?? (deleteImage2 = new Command(async () =>
                   {
                       try
                       {
                           Photo2 = null;
                           Image2.Source = null;
                           ShowImage2 = false;
                           ShowPickPhoto = true;
                       }
                       catch (Exception ex)
                       {
                           Helper.GlobalErrorTrashing(ex);
                       }
                   }));

        Command pickPhoto;
        /// <summary>
        /// Fills the first empty slot; when both slots are filled a tap does nothing.
        /// </summary>
        public Command PickPhoto =>
        pickPhoto ?? (pickPhoto = new Command(async () =>
               {
                   try
                   {
                       if (photo1 == null)
                       {
                           // A cancelled pick returns null, so OpenReadAsync throws and the catch
                           // reports it while photo1 stays null.
                           photo1 = await MediaPicker.PickPhotoAsync();
                           var stream1 = await photo1.OpenReadAsync();
                           // The lambda hands back the same already-opened stream each time the
                           // ImageSource asks for it.
                           Image1.Source = ImageSource.FromStream(() => stream1);
                           ShowImage1 = true;
                           ImageError = false;
                       }
                       else if (photo2 == null)
                       {

                           FileResult p2;
                           p2 = await MediaPicker.PickPhotoAsync();
                           photo2 = p2;
                           var stream1 = await photo2.OpenReadAsync();
                           Image2.Source = ImageSource.FromStream(() => stream1);
                           ImageError = false;
                           ShowPickPhoto = false;
                           ShowImage2 = true;
                       }
                   }
                   catch (Exception ex)
                   {
                       Helper.GlobalErrorTrashing(ex);
                   }
               }));
    }
}
