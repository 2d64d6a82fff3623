using SelriTor.APIServices.APIModels.Charging;
using SelriTor.Models;
using SelriTor.Models.Booking;
using SelriTor.ViewModels.PaidGuestParking;

namespace SelriTor.Singleton
{
    /// <summary>
    /// Keeps what the card selection page was paying for while the wallet app is open, so the
    /// page can be rebuilt when the app returns.
    /// </summary>
    public class CardSessionDetailsSingleton
    {
        public static CardSessionDetailsSingleton Instance { get; set; } = new CardSessionDetailsSingleton();

        public string StateName { get; set; }
        public ParkingSessionViewModel Parking { get; set; }
        public PayBookParkingInfo Booking { get; set; }
        public ChargingSessionModel Charging { get; set; }
        public PaidGuestParkingSession GuestParking { get; set; }
        public string OrderId { get; set; }
    }
}
