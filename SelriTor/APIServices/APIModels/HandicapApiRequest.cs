/*
 * Groups the handicap card payloads: the add-card result with a card id and enum status, the
 * license update result with DMV text, an edit wrapper pairing the dashboard request with a card,
 * and the card itself.
 */
using System;
using Newtonsoft.Json;

namespace SelriTor.APIServices.APIModels
{
    public class AddCardResponse
    {
        [JsonProperty("cardId")]
        public int CardId { get; set; }
        /// <summary>
        /// Newtonsoft maps the JSON number or enum name onto HandicapAddCardResponse.
        /// </summary>
        [JsonProperty("successId")]
        public SelriTor.Dependency.AppEnum.HandicapAddCardResponse SuccessId { get; set; }

    }
    public class UpdateLicenseResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("dMVVehicleInfo")]
        public string DMVVehicleInfo { get; set; }
    }
    public class EditCardModel 
    {
        /// <summary>
        /// Neither wrapper property has JsonProperty, so they serialize as userDashboardApiRequest
        /// and card.
        /// </summary>
        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
        public HandicapCardModel card { get; set; }
    }
    public class HandicapCardModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("cardIdentity")]
        public string CardIdentity { get; set; }

        /// <summary>
        /// ValidTo and RegisteredDate are non-nullable, so an absent key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("validTo")]
        public DateTime ValidTo { get; set; }

        [JsonProperty("registeredDate")]
        public DateTime RegisteredDate { get; set; }

        [JsonProperty("processedDate")]
        public DateTime? ProcessedDate { get; set; }

        [JsonProperty("processedBy")]
        public Guid? ProcessedBy { get; set; }

        [JsonProperty("imgOneName")]
        public string ImgOneName { get; set; }

        [JsonProperty("imgTwoName")]
        public string ImgTwoName { get; set; }

        [JsonProperty("validForLicensePlate")]
        public string ValidForLicensePlate { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// StatusName, CardColor and ValidToColor carry no JsonProperty and keep their C# names in
        /// JSON.
        /// </summary>
        public string StatusName { get; set; }
        public string CardColor { get; set; }
        public string ValidToColor { get; set; }

        [JsonProperty("rejectReason")]
        public string RejectReason { get; set; }
        [JsonProperty("dMVInfo")]

        public string DMVInfo { get; set; }
        [JsonProperty("deletedDate")]
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// A Guid here, unlike the string role ids in the other models; a value that is not a Guid
        /// fails deserialization.
        /// </summary>
        [JsonProperty("userRoleId")]
        public Guid UserRoleId { get; set; }

    }
}
