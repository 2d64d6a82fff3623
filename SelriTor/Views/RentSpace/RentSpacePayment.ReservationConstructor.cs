/*
 * Payment page that, each time it appears, copies the selected saved card's image and number into
 * its reservation view model's display fields.
 */
using SelriTor.Models;
using SelriTor.Utilities;
using SelriTor.ViewModels.RentSpaceFlow;
using SelriTor.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTor.Utilities.SessionExpired;
using Acr.UserDialogs;
using SelriTor.Controls;

namespace SelriTor.Views.RentSpace
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RentSpacePayment : ContentPage
    {
        RentSpaceReservationViewModel VM;
        public RentSpacePayment()
        {
            InitializeComponent();
            VM = new RentSpaceReservationViewModel();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // With no saved cards the previous values stay as they are.
            if (VM.arrSaveCard != null && VM.arrSaveCard.Count > 0)
            {
                // The first card's SelectedIndex picks the card: if it is 2, the card at index 2
                // supplies both image and number.
                VM.ProSubject = VM.arrSaveCard[VM.arrSaveCard[0].SelectedIndex].CardImage;
                VM.strCardNumber = VM.arrSaveCard[VM.arrSaveCard[0].SelectedIndex].CardNumber;
            }
        }
    }
}
