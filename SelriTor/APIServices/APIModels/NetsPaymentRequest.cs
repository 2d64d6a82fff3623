/*
 * Defines two request shapes: NetsPaymentRequest pairs one parking ID with a card ID, while
 * PaymentRequestModel carries a list of session IDs, category flags, an amount, and capture,
 * transaction and fallback details.
 */
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class NetsPaymentRequest
    {
        public int parkingID { get; set; }
        public int cardID { get; set; }
    }

    public class PaymentRequestModel
    {
        public List<int> SessionIds { get; set; }
        public bool IsBooking { get; set; }
        public bool IsParking { get; set; }
        public bool IsCharging { get; set; }
        public bool IsProduct { get; set; }
        /// <summary>
        /// Non-nullable decimal, so an unset Amount is sent as 0.
        /// </summary>
        public decimal Amount { get; set; }
        public bool CaptureWait { get; set; }
        public string TransactionId { get; set; }
        public string FallBack { get; set; }
    }
}
