using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using AndroidX.Activity.Result;
using EU.Nets.Pia;
using EU.Nets.Pia.Card;
using EU.Nets.Pia.Wallets;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Dependency;
using SelriTor.Utility;
using SelriTor.ViewModels;
using SelriTor.ViewModels.RentSpace;
using Xamarin.CommunityToolkit.Initializer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Dependency(typeof(SelriTor.Droid.PaymentImplemention))]
[assembly: ExportRenderer(typeof(NavigationPage), typeof(SelriTor.Droid.NavAnimationRenderer))]

namespace SelriTor.Droid
{
    /// <summary>
    /// The start of the Android app. It also runs the Nets card process for PaymentImplemention and takes
    /// the Vipps return link (selritorunum://).
    /// </summary>
    [Activity(Label = "SelriTor", Theme = "@style/MainTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTask,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = VippsReturnScheme)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static MainActivity mainActivity;

        const string VippsReturnScheme = "selritorunum";

        // The Netaxept merchant id the card form is registered for. It is not in the repository: set it
        // before shipping.
        const string MerchantId = "";

        ActivityResultLauncher cardProcessLauncher;
        string className;
        string transactionId;
        bool isNewCardPayment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mainActivity = this;

            // The launcher has to be registered before the activity starts.
            cardProcessLauncher = RegisterForActivityResult(new CardProcessActivityResultContract(), new PiaActivityResultCallback(OnCardProcessResult));

            Forms.Init(this, savedInstanceState);
            new XCTInitCaller().CallInit();
            SetLaunchedFromVipps(Intent);
            LoadApplication(new App());
            FirebasePushNotificationManager.ProcessIntent(this, Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            SetLaunchedFromVipps(intent);
            FirebasePushNotificationManager.ProcessIntent(this, intent);
        }

        /// <summary>
        /// Vipps returns through the selritorunum:// link; App.OnResume and the card selection page then
        /// check the payment.
        /// </summary>
        void SetLaunchedFromVipps(Intent intent)
        {
            if (intent?.Data?.Scheme == VippsReturnScheme)
            {
                App.IsAppLaunchedFromVipps = true;
            }
        }

        /// <summary>
        /// Saves a card at Nets. Forms passes an empty id on Android, so the transaction is created here
        /// first; the result goes to the view model that className names.
        /// </summary>
        public async void OnsaveCard(string transactionId, string className)
        {
            this.className = className;
            isNewCardPayment = false;
            try
            {
                if (string.IsNullOrEmpty(transactionId))
                {
                    LoginResponse userData = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    LoginRequestModal request = new LoginRequestModal() { LoginUserRoleId = userData.loginUserRoleId, LoginUserId = userData.data.id };
                    GetTransactionIdResponse response = await SelriTorService.AsyncGetTransactionId(request);
                    if (response == null || !response.Success)
                    {
                        ReportResult(false);
                        return;
                    }
                    transactionId = response.TransactionId;
                }
                StartCardProcess(transactionId);
            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
        }

        /// <summary>
        /// Pays with a new card. The payment transaction is created here when Forms passes an empty id; the
        /// result goes back to the card selection page.
        /// </summary>
        public async void PayNewCard(string transactionId, PaymentRequestModel paymentRequest)
        {
            className = "CardSelectionPageViewModal";
            isNewCardPayment = true;
            try
            {
                if (string.IsNullOrEmpty(transactionId))
                {
                    GetTransactionIdResponse response = await SelriTorService.AsyncGetPaymentTransactionId(paymentRequest);
                    if (response == null || !response.Success)
                    {
                        ReportResult(false);
                        return;
                    }
                    transactionId = response.TransactionId;
                }
                StartCardProcess(transactionId);
            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }
        }

        /// <summary>
        /// Opens the Nets card form for a transaction the backend has created.
        /// </summary>
        void StartCardProcess(string transactionId)
        {
            this.transactionId = transactionId;
            CardTokenizationRegistration registration = new CardTokenizationRegistration(SelriTorService.BaseAddress, MerchantId, transactionId);
            CardProcess process = PaymentProcess.CardTokenization(new Pair(new Java.Lang.String(MerchantId), PiaSDK.Environment.Test), registration);
            Device.BeginInvokeOnMainThread(() => cardProcessLauncher.Launch(new CardProcessActivityLauncherInput(process, true)));
        }

        void OnCardProcessResult(ProcessResult result)
        {
            ReportResult(result is ProcessResult.Success);
        }

        /// <summary>
        /// Hands the result to the view model that className names. The view models register the card or
        /// the payment with the backend.
        /// </summary>
        void ReportResult(bool success)
        {
            switch (className)
            {
                case "MyCardViewModal":
                    ReportResult(MyCardViewModal.myCardViewModal, success);
                    break;
                case "CardSelectionPageViewModal":
                    ReportResult(CardSelectionPageViewModel.Instance, success);
                    break;
                case "RentSpacePaymentViewModel":
                    if (success)
                    {
                        RentSpacePaymentViewModel.Instance.PaymentSucessHandler(transactionId);
                    }
                    else
                    {
                        RentSpacePaymentViewModel.Instance.PaymentFailedHandler();
                    }
                    break;
            }
        }

        void ReportResult(IReturnPaymentHandler handler, bool success)
        {
            if (!success)
            {
                handler.PaymentFailedHandler();
            }
            else if (isNewCardPayment)
            {
                handler.SuccessfulPayment(transactionId);
            }
            else
            {
                handler.PaymentSucessHandler(transactionId);
            }
        }
    }
}
