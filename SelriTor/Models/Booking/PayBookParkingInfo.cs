namespace SelriTor.Models.Booking
{
    /// <summary>
    /// A reserved booking that is to be paid: its id and the amount due.
    /// </summary>
    public class PayBookParkingInfo
    {
        public int ParkingId { get; set; }
        public decimal Amount { get; set; }
    }
}
