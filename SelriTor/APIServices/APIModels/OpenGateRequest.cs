/*
 * Pairs a list of Camera entries with the user's dashboard request data.
 */
using System.Collections.Generic;

namespace SelriTor.APIServices.APIModels
{
    public class OpenGateRequest
    {
        public List<Camera> cameras { get; set; }

        public UserDashboardApiRequest userDashboardApiRequest { get; set; }
    }
}
