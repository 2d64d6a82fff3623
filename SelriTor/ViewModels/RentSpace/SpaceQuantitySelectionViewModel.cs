/*
 * Lets the user choose how many rental spaces of one product to rent, between 1 and a
 * server-reported maximum, while keeping a VAT-inclusive total. The constructor sets the count to
 * 1, queues the availability fetch on the main thread, creates the back command and computes the
 * first total. The increment and decrement commands stay within those bounds and recompute the
 * total. GoToPaymentPage asks SelriTorService to create an agreement, stores its id on the product
 * and opens RentSpacePayment with the product and count.
 */
using MvvmHelpers;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views.RentSpace;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels.RentSpace
{
    public class SpaceQuantitySelectionViewModel : BaseViewModel
    {
        private int rentSpaceCount;
        private int maxRentSpace;
        private decimal totalAmount;
        private ICommand _backCommand;

        public SpaceQuantitySelectionViewModel()
        {
        }

        public SpaceQuantitySelectionViewModel(RentingSpaceProduct product)
        {
            RentSpaceCount = 1;
            ProductSelected = product;

            // Queued so the constructor returns before the server answers. Until the answer
            // arrives MaxRentSpace is 0, so incrementing does nothing, because 1 < 0 is false.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await GetAvailableRentSpace();
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    Helper.GlobalErrorTrashing(ex);
                }
            });

            BackCommand = new AsyncCommand(GoBackAsync);

            GetTotalPrice();
        }

        public void GetTotalPrice()
        {
            // VAT is read as a percentage of Price. The unit price is rounded to two places before
            // it is multiplied by the count; for example, a unit price of 10.005 rounds to 10.00
            // (decimal rounding goes to even), so three spaces give 30.00.
            TotalAmount = Math.Round(ProductSelected.Price + ((ProductSelected.VAT / 100) * ProductSelected.Price), 2) * RentSpaceCount;
        }

        public async Task GetAvailableRentSpace()
        {
            try
            {
                if (Helper.IsNetworkAvailablity())
                {
                    // The ids are taken from the JSON stored under "UserData".
                    LoginResponse loggedIn = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));

                    UserDashboardGeneralApiRequest userDashboardGeneral = new UserDashboardGeneralApiRequest()
                    {
                        UserRequest = new UserDashboardApiRequest()
                        {
                            LoginUserId = loggedIn.data.id,
                            LoginUserRoleId = loggedIn.loginUserRoleId
                        },
                        Id = ProductSelected.Id
                    };
                    IsBusy = true;
                    // IsBusy is set around the call so that GoBackAsync ignores back taps while
                    // the request is running.
                    MaxRentSpace = await SelriTorService.DoPostAsync<UserDashboardGeneralApiRequest, int>("api/HomeAPI/GetAvailableRentSpace", userDashboardGeneral);
                    IsBusy = false;
                }
                else
                {
                    // Without a network, MaxRentSpace stays 0 and the count cannot rise above 1.
                    AlertMessage = SelriTorResource.NoInternetAvailable;
                    IsErrorPopupView = true;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        public RentingSpaceProduct ProductSelected
        {
            get => productSelected;
            set
            {
                productSelected = value;
                OnPropertyChanged(nameof(ProductSelected));
            }
        }

        public int RentSpaceCount
        {
            get => rentSpaceCount;
            set
            {
                rentSpaceCount = value;
                OnPropertyChanged(nameof(RentSpaceCount));
            }
        }

        public int MaxRentSpace
        {
            get => maxRentSpace;
            set
            {
                maxRentSpace = value;
                OnPropertyChanged(nameof(MaxRentSpace));
            }
        }

        public decimal TotalAmount
        {
            get => totalAmount;
            set
            {
                totalAmount = value;
                OnPropertyChanged(nameof(TotalAmount));
            }
        }

        public ICommand BackCommand
        {
            get { return _backCommand; }
            set
            {
                _backCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        public async Task GoBackAsync()
        {
            try
            {
                // Back is ignored while any command or fetch has IsBusy set.
                if (IsBusy)
                {
                    return;
                }
                await App.MasterDetailPage.Detail.Navigation.PopAsync();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Helper.GlobalErrorTrashing(ex);
            }
        }

        Command incrementRentSpaceCountCommand;
        Command decrementRentSpaceCountCommand;
        Command goToPaymentPage;
        RentingSpaceProduct productSelected;

        public Command IncrementRentSpaceCountCommand =>
            incrementRentSpaceCountCommand ?? (incrementRentSpaceCountCommand = new Command(() =>
                   {
                       try
                       {
                           IsBusy = true;
                           // With MaxRentSpace 3 and a count of 3, the tap leaves both the count
                           // and the total unchanged.
                           if (RentSpaceCount < MaxRentSpace)
                           {
                               RentSpaceCount = RentSpaceCount + 1;
                               GetTotalPrice();
                           }
                           IsBusy = false;
                       }
                       catch (Exception ex)
                       {
                           IsBusy = false;
                           Helper.GlobalErrorTrashing(ex);
                       }
                   }));

        public Command DecrementRentSpaceCountCommand =>
            decrementRentSpaceCountCommand ?? (decrementRentSpaceCountCommand = new Command(() =>
                   {
                       try
                       {
                           IsBusy = true;
                           // The count never falls below 1.
                           if (RentSpaceCount > 1)
                           {
                               RentSpaceCount = RentSpaceCount - 1;
                               GetTotalPrice();
                           }
                           IsBusy = false;
                       }
                       catch (Exception ex)
                       {
                           IsBusy = false;
                           Helper.GlobalErrorTrashing(ex);
                       }
                   }));


        public Command GoToPaymentPage =>
                goToPaymentPage ?? (goToPaymentPage = new Command(async () =>
                   {
                       try
                       {
                           IsBusy = true;
                           // If Success is false the page stays put with no message, and IsBusy is
                           // cleared below.
                           RentSpaceResponse rentSpaceResponse = await SelriTorService.CreateAgreemntForProduct(ProductSelected.Id, RentSpaceCount, productSelected.AllowAutomaticRenewal);
                           if (rentSpaceResponse.Success)
                           {
                               // The agreement id is stored on the product object, which is then
                               // passed to the payment page.
                               ProductSelected.AgreementDetailId = rentSpaceResponse.Id;

                               await App.MasterDetailPage.Detail.Navigation.PushAsync(new RentSpacePayment(ProductSelected, RentSpaceCount));
                           }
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
