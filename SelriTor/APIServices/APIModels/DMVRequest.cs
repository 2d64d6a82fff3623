/*
 * Holds one license plate; lacking JsonProperty, it serializes as LicensePlate.
 */
namespace SelriTor.APIServices.APIModels
{
    public class DMVRequest
    {
        public string LicensePlate { get; set; }
    }
}
