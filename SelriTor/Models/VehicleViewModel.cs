namespace SelriTor.Models
{
    /// <summary>
    /// A vehicle added to a company agreement (CompanyUserAgreementAddVehicleRequest). Dates are
    /// "dd/MM/yyyy HH:mm" strings, or null when not given.
    /// </summary>
    public class VehicleViewModel
    {
        public string PlateNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int Priority { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// A user added to a company agreement (CompanyUserAgreementAddUserRequest). Dates are
    /// "dd/MM/yyyy HH:mm" strings, or null when not given.
    /// </summary>
    public class UserViewModelEdit
    {
        public string Email { get; set; }
        public int CarLimit { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int Priority { get; set; }
        public string Comment { get; set; }
        public string CompanyName { get; set; }
    }
}
