using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One share of an agreement with another user, listed under that agreement. The lower-case
    /// names follow the service's ShareAgreementModel.
    /// </summary>
    public class ShareAgreement : BindableObject
    {
        public int id { get; set; }
        public int agreementDetailId { get; set; }
        public string userRoleId { get; set; }
        public string email { get; set; }
        public int carsLimit { get; set; }
        public bool isActive { get; set; }
        public int status { get; set; }
        public DateTime? createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public ICommand DeleteSharedAgreement { get; set; }
        public ICommand FinalDeleteSharedAgreement { get; set; }
        public ICommand EditSharedAgreement { get; set; }
        public ICommand SendEditAgreement { get; set; }
    }
}
