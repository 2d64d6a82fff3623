/*
 * Holds one history row as plain auto-properties. Although it derives from BindableObject, no
 * property raises a change event, so every value must be set before the row is bound. Display
 * texts and the flags that show them are separate properties, which the code filling the row keeps
 * in step.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One row of the parking history (parking, booking or charging session). Amounts are shown
    /// as "N NOK" strings; TotalAmount is the number that is paid.
    /// </summary>
    public class ParkingSessionViewModel : BindableObject
    {
        public int ParkingId { get; set; }
        public string EntryDate { get; set; }
        public string ZoneName { get; set; }
        public string EntryTime { get; set; }
        public string EntryTimeLbl { get; set; }
        public string ExitTime { get; set; }
        public string LicensePlate { get; set; }
        /// <summary>
        /// Amount and AmountToBePaid are text, while TotalAmount is a decimal. None of them is
        /// derived from another.
        /// </summary>
        public string Amount { get; set; }
        public decimal TotalAmount { get; set; }
        public string AmountToBePaid { get; set; }
        public string TransactionFee { get; set; }
        public bool HasTransactionFee { get; set; }
        public string Discount { get; set; }
        public bool HasDiscount { get; set; }
        public bool HasAmountToBePaid { get; set; }
        public bool HasAmountPaid { get; set; }
        public string PaymentStatus { get; set; }
        public string PaymentType { get; set; }
        public string PriceLbl { get; set; }
        public bool IsvisiablePaymentStatus { get; set; }
        public bool IsVisiblePaymentType { get; set; }
        public bool IsVisibleReciept { get; set; }
        public bool IsVisiablePay { get; set; }
        public bool IsVisiablePlus { get; set; }
        public bool IsVisibleMinus { get; set; }
        public bool IsVisiableLayout { get; set; }
        /// <summary>
        /// TailTruncation, WordWrap and Wrap all describe text wrapping but are independent.
        /// Nothing chooses Wrap from the two flags.
        /// </summary>
        public bool TailTruncation { get; set; }
        public bool WordWrap { get; set; }
        public LineBreakMode Wrap { get; set; }
        public bool IsNotToll { get; set; }
        public bool IsCancelable { get; set; }
        public bool CaptureWait { get; set; }
        /// <summary>
        /// IsBooking, IsCharging and IsParking are separate flags. Nothing here keeps exactly one
        /// of them true.
        /// </summary>
        public bool IsBooking { get; set; }
        public bool IsCharging { get; set; }
        public bool IsParking { get; set; }
        public string Comment { get; set; }
        public bool ShowComment { get; set; }
        public string SessionIcon { get; set; }
        public decimal ChargedkWH { get; set; }
        public string Hash { get; set; }
        public ICommand PrintReciept { get; set; }
        public ICommand CancelCommand { get; set; }
    }
}
