/*
 * Carries a parking request with guest and agreement IDs as strings, optional start and end times,
 * and the user's dashboard request data.
 */
using System;

namespace SelriTor.APIServices.APIModels
{
    public class ParkingRequest
    {
        public string guestID { get; set; }

        public string agreementDetailId { get; set; }

        public DateTime? startTime { get; set; }

        public DateTime? endTime { get; set; }

        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
    }
}
