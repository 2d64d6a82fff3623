using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One agreement waiting for the user's accept or reject, shown in the agreement popup.
    /// </summary>
    public class AcceptAgreementModal : BindableObject
    {
        public string ZoneName { get; set; }
        public string AgreementName { get; set; }
        public string CarLimit { get; set; }
        public string ToDate { get; set; }
        public string FromDate { get; set; }
        public string FixedPeriodName { get; set; }
        public string IsRepeat { get; set; }
        public string AgreementDetailId { get; set; }
        public string AgreementStatusId { get; set; }
        public ICommand AcceptAgreementCommand { get; set; }
        public ICommand HidePopUpCommand { get; set; }
    }
}
