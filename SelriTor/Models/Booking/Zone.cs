using System.Collections.Generic;

namespace SelriTor.Models.Booking
{
    /// <summary>
    /// A bookable zone with the agreements it can be booked under (the client form of
    /// GetAreasResponse). ZoneInfo is HTML.
    /// </summary>
    public class Zone
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string ZoneImageUrl { get; set; }
        public string ZoneInfo { get; set; }
        public bool Enabled { get; set; }
        public int AvailableParking { get; set; }
        public IEnumerable<Agreement> BookingAgreements { get; set; }
    }
}
