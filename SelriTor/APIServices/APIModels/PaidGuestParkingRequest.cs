/*
 * Describes a paid guest parking request: the wrapper pairs user request data with a body naming
 * an agreement or zone, each guest's plate and comment, an amount, and the entry and exit times.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class PaidGuestParkingRequest
    {
        [JsonProperty("userDashboardApiRequest")]
        public UserDashboardApiRequest UserDashboardApiRequest { get; set; }

        [JsonProperty("request")]
        public PaidGuestParkingRequestBody Request { get; set; }
    }

    public class PaidGuestParkingRequestBody
    {
        public int? AgreementDetailId { get; set; }
        public int? ZoneId { get; set; }
        /// <summary>
        /// One GuestLicenseInfo entry per guest vehicle; left null it is sent as a JSON null.
        /// </summary>
        public List<GuestLicenseInfo> GuestLicenseInfo { get; set; }
        /// <summary>
        /// Amount is double, while PaidGuestParkingGetPriceResponse returns decimal fees, so
        /// carrying a quoted price into it needs an explicit cast.
        /// </summary>
        public double Amount { get; set; }
        public DateTime EntryTime { get; set; }
        public DateTime ExitTime { get; set; }
    }

    public class GuestLicenseInfo
    {
        public string Comment { get; set; }
        public string LicensePlate { get; set; }
    }
}
