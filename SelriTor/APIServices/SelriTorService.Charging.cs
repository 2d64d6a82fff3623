/*
 * Thin wrappers over the charging endpoints. Each one posts its body through DoPostAsync and
 * returns the reply, or the reply type's default on an error status. The first four take
 * ready-made bodies or build one from CurrentUser. StopChargingSession instead takes the user from
 * its caller.
 */
using System.Threading.Tasks;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Charging;

namespace SelriTor.APIServices
{
    public static partial class SelriTorService
    {
        /// <summary>
        /// Charging sessions: create one, check the charger, reserve the money, start and stop.
        /// </summary>
        public static class Charging
        {
            public static Task<ChargingResponse> CreateChargingSession(ChargingSessionModel chargingSession)
            {
                return DoPostAsync<ChargingSessionModel, ChargingResponse>("api/Charging/CreateChargingSession", chargingSession);
            }

            /// <summary>
            /// 1 ready, 3 charger not connected to the car, 4 charger busy; anything else is an error.
            /// </summary>
            public static Task<int> IsPhysicalChargerReady(int chargerId)
            {
                // An error status yields 0, which falls under the "anything else is an error" case
                // above.
                return DoPostAsync<UserDashboardGeneralApiRequest, int>("api/Charging/IsPhysicalChargerReady", new UserDashboardGeneralApiRequest { UserRequest = CurrentUser(), Id = chargerId });
            }

            public static Task<SuccessResponse> AsyncPayNow(NetsPayRequest request)
            {
                // Posts to the charging PayNow endpoint, whereas SelriTorService.AsyncPayNow sends
                // the same request type to the HomeAPI one.
                return DoPostAsync<NetsPayRequest, SuccessResponse>("api/Charging/PayNow", request);
            }

            public static Task<ChargingResponse> ConsiderInitiatingCharging(ChargingSessionModel chargingSession)
            {
                return DoPostAsync<ChargingSessionModel, ChargingResponse>("api/Charging/ConsiderInitiatingCharging", chargingSession);
            }

            public static Task<bool> StopChargingSession(UserDashboardApiRequest user)
            {
                // Returns false both when the backend refuses to stop and when it answers with an
                // error status.
                return DoPostAsync<UserDashboardApiRequest, bool>("api/Charging/StopChargingSession", user);
            }
        }
    }
}
