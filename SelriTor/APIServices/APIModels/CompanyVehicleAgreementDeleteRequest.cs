using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Removes a vehicle mapping from a company agreement.
    /// </summary>
    public class CompanyVehicleAgreementDeleteRequest
    {
        [JsonProperty("agreementDetailMappingId")]
        public int AgreementDetailMappingId { get; set; }
    }
}
