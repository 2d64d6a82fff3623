// The backend stand-in: gates. A gate is a machine the real server commands; here the open command is recorded
// (Store.GateCommands: camera, who, when).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Server
{
    public static class GateEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<LoginRequestModal>("api/HomeAPI/GetGates", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                return Usable(c.S, roleId).Where(g => g.Cameras.Count > 0).Select(g => new GetGatesResponse
                {
                    zoneName = c.S.Zone(g.ZoneId).Name,
                    agreementDescription = g.AgreementDescription,
                    cameras = g.Cameras.Select(k => new Camera { id = k.id, isActive = k.isActive }).ToList()
                }).ToList();
            });

            app.Post<OpenGateRequest>("api/HomeAPI/OpenGate", (c, r) =>
            {
                string roleId = c.Role(r.userDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                var ids = (r.cameras ?? new List<Camera>()).Select(k => k.id).ToList();
                var cameras = Usable(c.S, roleId).SelectMany(g => g.Cameras).Where(k => k.isActive && ids.Contains(k.id)).ToList();
                if (cameras.Count == 0)
                {
                    return new CommonResponse { success = false, message = "NoGate" };
                }
                var now = DateTime.Now;
                cameras.ForEach(k => c.S.GateCommands.Add(new GateCommand { CameraId = k.id, UserRoleId = roleId, OpenedAt = now }));
                return new CommonResponse { success = true, message = "Opened" };
            });
        }

        /// <summary>The gates of the zones where the role holds an accepted agreement.</summary>
        static IEnumerable<Gate> Usable(Store s, string userRoleId)
        {
            var zones = s.Agreements.Where(a => a.UserRoleId == userRoleId && a.StatusId == 2).Select(a => a.ZoneId).ToList();
            return s.Gates.Where(g => zones.Contains(g.ZoneId));
        }
    }
}
