/*
 * Carries one active parking's plate, name, comment and entry time as plain strings.
 */
namespace SelriTor.Models
{
    public class AgreementActiveParkingModel : Xamarin.Forms.BindableObject
    {
        public string LicensePlate { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string EntryTime { get; set; }
    }
}
