using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Dependency;
using SelriTor.Utility;
using SelriTor.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views.PartialViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentAgreementPopView : ContentView
    {
        public PaymentAgreementPopView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chk_accept_s the checked changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void chk_accept_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // While offline the alert shows on every change, checked or not.
            if (Helper.IsNetworkAvailablity())
            {
                // The handler also fires on unchecking, including the reset inside StartNetsSdk,
                // so only the checked state starts the payment flow.
                if (chk_accept.IsChecked)
                {
                    // StartNetsSdk is async void and runs on the UI thread until its first await; the
                    // transaction id request finishes later.
                    StartNetsSdk();
                }
            }
            else
            {
                //Alert message
                MyCardViewModal.myCardViewModal.AlertMessage = SelriTor.Resources.SelriTorResource.NoInternetAvailable;
                MyCardViewModal.myCardViewModal.IsErrorPopupView = true;
            }

        }

        /// <summary>
        /// Starts the nets SDK.
        /// </summary>
        public async void StartNetsSdk()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                // Closing Payment aggrement
                MyCardViewModal.myCardViewModal.IsVisiablePaymentAgreeMentPopUp = false;

                // Make it false back
                chk_accept.IsChecked = false;

                // Getting user data from fill
                var userData = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));

                // Creating login modal for getting transaction id throgh API
                LoginRequestModal loginRequestModal = new LoginRequestModal();
                loginRequestModal.LoginUserRoleId = userData.loginUserRoleId;
                loginRequestModal.LoginUserId = userData.data.id;

                // BUSY Indicator
                MyCardViewModal.myCardViewModal.IsBusy2 = true;

                // Getting Transaction Id from server 
                GetTransactionIdResponse getTransactionIdResponse = await SelriTorService.AsyncGetTransactionId(loginRequestModal);
                MyCardViewModal.myCardViewModal.IsBusy2 = false;

                // A null or unsuccessful response leaves the pop-up closed and does not open the
                // save screen.
                if (getTransactionIdResponse != null)
                    if (getTransactionIdResponse.Success)
                    {
                        // Save the transaction id
                        MyCardViewModal.myCardViewModal.transactionId = getTransactionIdResponse.TransactionId;

                        // For iOS NEts SDK
                        DependencyService.Get<IPayment>().OpenSaveActivity(getTransactionIdResponse.TransactionId, "MyCardViewModal");
                    }
            }
            else
            {
                // Other platforms skip the server request and keep the pop-up open here.
                DependencyService.Get<IPayment>().OpenSaveActivity("", "MyCardViewModal");
            }
        }
    }
}
