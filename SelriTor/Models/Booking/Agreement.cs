using System.Collections.Generic;

namespace SelriTor.Models.Booking
{
    /// <summary>
    /// The booking rules of one agreement in a zone (the client form of BookingAgreement).
    /// </summary>
    public class Agreement
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string TimeSpecification { get; set; }
        public bool Enabled { get; set; }
        public int? CanBookHoursInFuture { get; set; }
        public Granularity Granularity { get; set; }
        public int MaxLengthInHours { get; set; }
        public bool EnforceParkingSpaces { get; set; }
        public IList<ParkingSpace> ZoneParkingSpaces { get; set; }
    }
}
