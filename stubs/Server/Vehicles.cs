// The backend stand-in: the user's vehicles and the licence-plate register check.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility.Constants;

namespace SelriTor.Server
{
    public static class VehicleEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<LoginRequestModal>("api/HomeAPI/Vehicle", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                return c.S.Vehicles.Where(v => v.UserRoleId == roleId).Select(v => new GetVehicleResponseModal
                {
                    Id = v.Id,
                    PlateNumber = v.PlateNumber,
                    Comment = v.Comment,
                    CreatedDate = v.CreatedDate,
                    DMVInfo = c.S.DmvOf(v.PlateNumber)
                }).ToList();
            });

            app.Post<AddVehicleRequest>("api/HomeAPI/AddVehicle", (c, r) =>
            {
                string roleId = c.Role(r.userDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                if (c.S.Vehicles.Any(v => v.UserRoleId == roleId && Store.Plate(v.PlateNumber) == Store.Plate(r.PlateNumber)))
                {
                    r.errors = new List<string> { Constants.VehicleAlreadyexists };
                    return r;
                }
                var vehicle = new Vehicle { Id = c.S.NextId(), UserRoleId = roleId, PlateNumber = Store.Plate(r.PlateNumber), Comment = r.Comment, CreatedDate = DateTime.Now };
                c.S.Vehicles.Add(vehicle);
                r.Id = vehicle.Id;
                r.PlateNumber = vehicle.PlateNumber;
                r.Message = Constants.vehicleAddedSucessfully;
                return r;
            });

            app.Post<AddVehicleRequest>("api/HomeAPI/EditVehicle", (c, r) =>
            {
                string roleId = c.Role(r.userDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                var vehicle = c.S.Vehicles.FirstOrDefault(v => v.Id == r.Id && v.UserRoleId == roleId);
                if (vehicle == null || c.S.Vehicles.Any(v => v != vehicle && v.UserRoleId == roleId && Store.Plate(v.PlateNumber) == Store.Plate(r.PlateNumber)))
                {
                    r.errors = new List<string> { vehicle == null ? "NotFound" : Constants.VehicleAlreadyexists };
                    return r;
                }
                vehicle.PlateNumber = Store.Plate(r.PlateNumber);
                vehicle.Comment = r.Comment;
                r.PlateNumber = vehicle.PlateNumber;
                r.Message = Constants.vehicleUpdatedSucessfully;
                return r;
            });

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/DeleteVehicle", (c, r) =>
            {
                string roleId = c.Role(r.UserRequest?.LoginUserRoleId).UserRoleId;
                bool removed = c.S.Vehicles.RemoveAll(v => v.Id == r.Id && v.UserRoleId == roleId) > 0;
                return new SuccessResponse { Success = removed, StatusCode = removed ? "1" : "0" };
            });

            app.Post<string>("api/HomeAPI/CheckDMVForLicense", (c, plate) => string.IsNullOrWhiteSpace(plate) ? "error" : c.S.DmvOf(plate));
        }
    }
}
