/*
 * Request body that the agreements code posts to attach a vehicle to a company agreement. It is
 * sent as camelCase JSON and carries the target agreement detail, the acting user and the
 * vehicle's data.
 */
using Newtonsoft.Json;
using SelriTor.Models;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Adds a vehicle to a company agreement.
    /// </summary>
    public class CompanyUserAgreementAddVehicleRequest
    {
        /// <summary>
        /// A plain int, so an unset detail id is sent as 0.
        /// </summary>
        [JsonProperty("agreementDetailId")]
        public int AgreementDetailId { get; set; }

        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest UserDashboardApiRequest { get; set; }

        [JsonProperty("vehicleEditModel")]
        public VehicleViewModel VehicleEditModel { get; set; }
    }
}
