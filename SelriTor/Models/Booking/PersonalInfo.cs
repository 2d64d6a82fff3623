namespace SelriTor.Models.Booking
{
    /// <summary>
    /// The driver's details entered for a booking. SelectedSpaceId is -1 when the agreement has
    /// no spaces to choose from.
    /// </summary>
    public class PersonalInfo
    {
        public int SelectedSpaceId { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string CountryCode { get; set; }
        public string LicensePlate { get; set; }
    }
}
