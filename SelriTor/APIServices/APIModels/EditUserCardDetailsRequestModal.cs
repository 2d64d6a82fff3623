using Newtonsoft.Json;
using SelriTor.Models;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Sets a saved card as default, or removes it with IsActive false.
    /// </summary>
    public class EditUserCardDetailsRequestModal
    {
        [JsonProperty("userDetails")]
        public UserDetails UserDetails { get; set; }

        [JsonProperty("userCardDetails")]
        public UserCardDetails UserCardDetails { get; set; }
    }
}
