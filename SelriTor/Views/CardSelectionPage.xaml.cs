/*
 * Shows a card selection page whose view model is built from one of four kinds of session: a
 * parking session, a booked parking, a paid guest parking session or a charging session. Each
 * typed constructor builds its matching view model, and the parameterless one picks the kind from
 * the state stored in CardSessionDetailsSingleton. Every constructor then keeps the view model in
 * viewModel.
 */
using SelriTor.APIServices.APIModels.Booking;
using SelriTor.APIServices.APIModels.Charging;
using SelriTor.Models;
using SelriTor.Models.Booking;
using SelriTor.Singleton;
using SelriTor.ViewModels;
using SelriTor.ViewModels.PaidGuestParking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardSelectionPage : ContentPage
    {
        /// <summary>
        /// Holds the same instance as BindingContext, typed, so callers can use the view model
        /// without casting.
        /// </summary>
        public CardSelectionPageViewModel viewModel { get; set; }
        public CardSelectionPage(ParkingSessionViewModel selectParkingSession)
        {
            // Parking sessions are the only kind whose view model is built without the page's
            // Navigation.
            BindingContext = new CardSelectionPageViewModel(selectParkingSession);
            InitializeComponent();
            viewModel = (CardSelectionPageViewModel)BindingContext;
        }
        public CardSelectionPage(PayBookParkingInfo payBookParkingInfo)
        {
            InitializeComponent();
            BindingContext = new CardSelectionPageViewModel(Navigation, payBookParkingInfo);
            viewModel = (CardSelectionPageViewModel)BindingContext;
        }
        public CardSelectionPage(PaidGuestParkingSession payGuestParkingInfo)
        {
            InitializeComponent();
            BindingContext = new CardSelectionPageViewModel(Navigation, payGuestParkingInfo);
            viewModel = (CardSelectionPageViewModel)BindingContext;
        }
        public CardSelectionPage(ChargingSessionModel chargingSessionModel)
        {
            InitializeComponent();
            BindingContext = new CardSelectionPageViewModel(Navigation, chargingSessionModel);
            viewModel = (CardSelectionPageViewModel)BindingContext;
        }
        
         public CardSelectionPage()
         {
             InitializeComponent();

             // The singleton must already hold a StateName and the matching session before this
             // page is created, since only the object for the matched state is read.
             if (CardSessionDetailsSingleton.Instance.StateName == Utility.Constants.Constants.PaidGuestParking)
             {
                 BindingContext = new CardSelectionPageViewModel(Navigation, CardSessionDetailsSingleton.Instance.GuestParking);
             }
             else if (CardSessionDetailsSingleton.Instance.StateName == Utility.Constants.Constants.BookedParking)
             {
                 BindingContext = new CardSelectionPageViewModel(Navigation, CardSessionDetailsSingleton.Instance.Booking);
             }
             else if (CardSessionDetailsSingleton.Instance.StateName == Utility.Constants.Constants.Parking)
             {
                 BindingContext = new CardSelectionPageViewModel(CardSessionDetailsSingleton.Instance.Parking);
             }
             else if (CardSessionDetailsSingleton.Instance.StateName == Utility.Constants.Constants.Charging)
             {
                 BindingContext = new CardSelectionPageViewModel(Navigation, CardSessionDetailsSingleton.Instance.Charging);
             }
             // If StateName matches none of the four constants, no view model is built here, and
             // viewModel gets whatever BindingContext already holds.
             viewModel = (CardSelectionPageViewModel)BindingContext;
         }
    }
}
