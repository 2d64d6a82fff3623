/*
 * Pairs the id of a guest parking entry with a UserDashboardApiRequest sent alongside it.
 */
namespace SelriTor.APIServices.APIModels
{
    public class DeletePlannedGuestParkingRequest
    {
        public int guestParkingId { get; set; }

        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
    }
}
