/*
 * Plain record of one charging session: its charger, timing, energy, payment and pricing details,
 * and a list of PowerMarketPricesModel entries.
 */
using System;
using System.Collections.Generic;
using SelriTor.Models;

namespace SelriTor.APIServices.APIModels.Charging
{
    /// <summary>
    /// There are no JsonProperty attributes here, so Newtonsoft.Json writes each property under its
    /// C# name as is.
    /// </summary>
    public class ChargingSessionModel
    {
        public int Id { get; set; }
        public int ZoneId { get; set; }
        /// <summary>
        /// A nullable Guid, unlike the string userRoleId used by ShareAgreementModel.
        /// </summary>
        public Guid? UserRoleId { get; set; }
        public int PaymentType { get; set; }
        public int PaymentStatus { get; set; }
        public int ChargerId { get; set; }

        public decimal ChargedKWH { get; set; }

        public decimal? BatteryChargedPercent { get; set; }

        public DateTime StartedTime { get; set; }

        public string ChargeDuration { get; set; }

        /// <summary>
        /// The finish, energy-flow and payment times are nullable, so null marks a step with no
        /// recorded time. StartedTime is non-nullable and always holds a value.
        /// </summary>
        public DateTime? FinishedTime { get; set; }

        public DateTime? EnergyFlowStartTime { get; set; }

        public DateTime? EnergyFlowEndTime { get; set; }

        public DateTime? PaymentDate { get; set; }

        public decimal Price { get; set; }

        public decimal? StartFee { get; set; }

        public bool UseMarketPrice { get; set; }

        public string PowerRegion { get; set; }

        public decimal? Surcharge { get; set; }

        public decimal? PricePerKWH { get; set; }
        public string Email { get; set; }
        public string ChargerGroupCode { get; set; }
        public string ChargerCode { get; set; }
        public string PlugTypeIcon { get; set; }
        public string ZoneName { get; set; }
        public bool IsPaid { get; set; }
        public bool IsReserved { get; set; }
        public decimal ReservePrice { get; set; }
        public List<PowerMarketPricesModel> PowerPrices { get; set; }
    }
}
