namespace SelriTor.Models
{
    /// <summary>
    /// The expand or reduce request of an agreement, sent inside AgreementStatusRequst. A car
    /// limit that was never given stays null.
    /// </summary>
    public class ExpandReduceMailModel
    {
        public string UserId { get; set; }
        public string UserRoleId { get; set; }
        public int AgreementDetailId { get; set; }
        public int? OldCarsLimit { get; set; }
        public int? CarsLimit { get; set; }
        public string OldtoDate { get; set; }
        public string ToDate { get; set; }
        public string Status { get; set; }
    }
}
