using Newtonsoft.Json;
using SelriTor.Models;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Expands, reduces or terminates an agreement on behalf of the user.
    /// </summary>
    public class AgreementStatusRequst
    {
        [JsonProperty("expandReduceMailModel")]
        public ExpandReduceMailModel ExpandReduceMailModel { get; set; }

        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest UserDashboardApiRequest { get; set; }
    }
}
