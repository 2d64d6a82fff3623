namespace SelriTor.Models.Booking
{
    /// <summary>
    /// A parking space that can be picked for a booking; FullTitle is the text the picker shows.
    /// </summary>
    public class ParkingSpace
    {
        public int Id { get; set; }
        public string FullTitle { get; set; }
    }
}
