/*
 * Groups an on/off flag for each of five menu sections with a Language string in one object.
 */
namespace SelriTor.APIServices.APIModels
{
    public class MenuOptionsModel
    {
        public bool Gates { get; set; }
        public bool MyAgreements { get; set; }
        public bool Booking { get; set; }
        public bool Guestparking { get; set; }
        public bool Charging { get; set; }
        public string Language { get; set; }
    }
}
