using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models.Charging
{
    /// <summary>
    /// One finished charging session in the session list. ChargerCode comes from the history's
    /// licence-plate field; dates are already formatted for display. A tap on its card runs
    /// ExpandSessionDetail, which switches IsExpanded, so that raises PropertyChanged.
    /// </summary>
    public class ChargerSessionViewModel : BindableObject
    {
        private bool isExpanded;
        private ICommand expandSessionDetail;

        public int Id { get; set; }
        public int ZoneId { get; set; }
        public string ZoneName { get; set; }
        public string ChargerCode { get; set; }
        public string ChargedDate { get; set; }
        public string StartDateString { get; set; }
        public string FinishedDateString { get; set; }
        public string PaymentMethod { get; set; }
        public string PaymentStatus { get; set; }
        public string BrickSerialNumber { get; set; }
        public decimal ChargedkWH { get; set; }
        public string Price { get; set; }
        public string Hash { get; set; }
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }
        public ICommand ExpandSessionDetail => expandSessionDetail ??= new Command(() => IsExpanded = !IsExpanded);
        public string IdTag { get; set; }
        public string IdTagDescription { get; set; }
        public ICommand PrintReceipt { get; set; }
    }
}
