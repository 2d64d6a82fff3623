using System.Collections.Generic;
using System.Windows.Input;
using SelriTor.APIServices.APIModels;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One company agreement as listed on the agreement list page; it is filled once per load and
    /// replaced as a whole, so its properties raise no change notifications.
    /// </summary>
    public class CompanyAgreementModel : BindableObject
    {
        public int AgreementDetailId { get; set; }
        public int AgreementId { get; set; }
        public string AgreementName { get; set; }
        public List<string> ZoneName { get; set; }
        public List<int> ZoneId { get; set; }
        public string ActiveFrom { get; set; }
        public string ActiveTo { get; set; }
        public bool HasFromDate { get; set; }
        public bool HasToDate { get; set; }
        public bool HasDate { get; set; }
        public int? CarLimit { get; set; }
        public string CarLimitText { get; set; }
        public List<ActiveParkingForAgreementModel> AciveParking { get; set; }
        public int ActiveParkingCount { get; set; }
        public bool ShowAgreementStats { get; set; }
        public ICommand SeeMore { get; set; }
        public ICommand AddUser { get; set; }
        public ICommand AddVehicle { get; set; }
        public ICommand ShowActiveList { get; set; }
    }
}
