// The backend stand-in: guest parking on agreements (guest vehicles, start, stop, planned parking, time bank),
// paid guest parking and manual purchase in a zone, and their cancelling.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility.Constants;
using SelriTor.ViewModels.PaidGuestParking;

namespace SelriTor.Server
{
    public static class GuestParkingEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<GuestParkingDetailsRequest>("api/GuestParkingAPI/GetUserGuestParkingDetails", (c, r) =>
            {
                var role = c.Role(r.LoginUserRoleId);
                return GuestAgreements(c.S, role.UserRoleId).Select(a => new GuestParkingDetailsResponse
                {
                    AgreementDetailId = a.Id,
                    AgreementId = a.AgreementId,
                    AgreementName = a.Name,
                    ZoneName = c.S.Zone(a.ZoneId).Name,
                    ZoneId = a.ZoneId,
                    ZoneIdList = a.ZoneId.ToString(),
                    RoleName = role.RoleName,
                    UserRoleId = a.UserRoleId,
                    FromDate = a.FromDate,
                    ToDate = a.ToDate,
                    CarsLimit = a.GuestCarLimit,
                    AgreementStatusId = a.StatusId,
                    IsUnlimitedGuestparking = a.GuestTimebankHours == null ? "true" : "false",
                    MaxGuestHours = a.GuestTimebankHours?.ToString(),
                    PaidGuestParkingAllowed = a.PaidGuestParkingAllowed
                }).ToList();
            });

            app.Post<GuestVehicleRequest>("api/GuestParkingAPI/AddGuestVehicle", (c, r) =>
            {
                string roleId = c.Role(r.UserDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                var a = GuestAgreements(c.S, roleId).FirstOrDefault(x => x.Id == r.AgreementDetailId);
                if (a == null || string.IsNullOrWhiteSpace(r.PlateNumber))
                {
                    return new SuccessResponse { Success = false, StatusCode = "0" };
                }
                var onAgreement = c.S.GuestVehicles.Where(v => v.AgreementDetailId == a.Id).ToList();
                if (onAgreement.Any(v => Store.Plate(v.PlateNumber) == Store.Plate(r.PlateNumber)))
                {
                    return new SuccessResponse { Success = false, StatusCode = "0", Message = Constants.VehicleAlreadyexists };
                }
                if (onAgreement.Count >= a.MaxGuestVehicles)
                {
                    return new SuccessResponse { Success = true, StatusCode = "1", Message = Constants.MaxVehicleExeceed };
                }
                c.S.GuestVehicles.Add(new GuestVehicle { Id = c.S.NextId(), AgreementDetailId = a.Id, UserRoleId = roleId, PlateNumber = Store.Plate(r.PlateNumber), Comment = r.Comment });
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<LoginRequestModal>("api/GuestParkingAPI/GuestVehicleList", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                var now = DateTime.Now;
                return c.S.GuestVehicles.Where(v => v.UserRoleId == roleId).Select(v =>
                {
                    var a = c.S.Agreements.First(x => x.Id == v.AgreementDetailId);
                    return new GuestParkingVehicleListResponse
                    {
                        Id = v.Id,
                        PlateNumber = v.PlateNumber,
                        Comment = v.Comment,
                        CarLimit = a.GuestCarLimit,
                        AgreementName = a.Name,
                        AgreementDetailId = a.Id,
                        AgreementTimebankMinutes = a.GuestTimebankHours * 60,
                        // The time bank renews at the start of each month.
                        AgreementTimebankPeriodMinutes = DateTime.DaysInMonth(now.Year, now.Month) * 24 * 60,
                        ZoneId = a.ZoneId.ToString(),
                        ZoneName = c.S.Zone(a.ZoneId).Name,
                        Status = OngoingParking(v, now) != null ? 1 : 2,
                        RemainingInHours = a.GuestTimebankHours == null ? 0 : RemainingMinutes(c.S, a, now) / 60,
                        RemainingMsg = RemainingMsg(c.S, a, now),
                        IsActive = true,
                        AllowPlannedGuestParking = a.AllowPlannedGuestParking,
                        PlannedGuestParkings = v.Parkings.Where(p => p.Start > now || (p.End != null && p.End > now)).OrderBy(p => p.Start).Select(p => new PlannedGuestParking { Id = p.Id, StartTime = p.Start, EndTime = p.End }).ToList(),
                        PaidGuestParkingAllowed = a.PaidGuestParkingAllowed,
                        DMVInfo = c.S.DmvOf(v.PlateNumber)
                    };
                }).ToList();
            });

            app.Post<ParkingRequest>("api/GuestParkingAPI/StartParking", (c, r) =>
            {
                var v = OwnGuestVehicle(c, r);
                if (v == null)
                {
                    return Fail("0");
                }
                var a = c.S.Agreements.First(x => x.Id == v.AgreementDetailId);
                var now = DateTime.Now;
                var start = r.startTime ?? now;
                if (start < now)
                {
                    start = now;
                }
                if (r.endTime != null && r.endTime <= start)
                {
                    return Fail("0");
                }
                if (v.Parkings.Any(p => p.Start < (r.endTime ?? DateTime.MaxValue) && (p.End ?? DateTime.MaxValue) > start))
                {
                    return Fail("0", Constants.MaxParkingAsOngoing);
                }
                if (start <= now && c.S.GuestVehicles.Count(x => x.AgreementDetailId == a.Id && OngoingParking(x, now) != null) >= a.GuestCarLimit)
                {
                    return Fail("0", Constants.MaxVehicleExeceed);
                }
                if (a.GuestTimebankHours != null && (RemainingMinutes(c.S, a, now) <= 0 || (r.endTime != null && (r.endTime.Value - start).TotalMinutes > RemainingMinutes(c.S, a, now))))
                {
                    return Fail("0", Constants.TimeBankExceeded);
                }
                v.Parkings.Add(new GuestParking { Id = c.S.NextId(), Start = start, End = r.endTime });
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<ParkingRequest>("api/GuestParkingAPI/StopParking", (c, r) =>
            {
                var v = OwnGuestVehicle(c, r);
                var now = DateTime.Now;
                var parking = v == null ? null : OngoingParking(v, now);
                if (parking == null)
                {
                    return Fail("0");
                }
                var end = r.endTime != null && r.endTime > now ? r.endTime.Value : now;
                var a = c.S.Agreements.First(x => x.Id == v.AgreementDetailId);
                if (a.GuestTimebankHours != null && (end - now).TotalMinutes > RemainingMinutes(c.S, a, now))
                {
                    return Fail("0", Constants.TimeBankExceeded);
                }
                parking.End = end;
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<ParkingRequest>("api/GuestParkingAPI/DeleteGuestVehicle", (c, r) =>
            {
                var v = OwnGuestVehicle(c, r);
                if (v == null || OngoingParking(v, DateTime.Now) != null)
                {
                    return Fail("0");
                }
                c.S.GuestVehicles.Remove(v);
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<DeletePlannedGuestParkingRequest>("api/GuestParkingAPI/DeletePlannedParking", (c, r) =>
            {
                var v = c.S.GuestVehicles.FirstOrDefault(x => x.Parkings.Any(p => p.Id == r.guestParkingId));
                if (v == null)
                {
                    return Fail("0");
                }
                if (!c.User.Roles.Any(x => x.UserRoleId == v.UserRoleId))
                {
                    return Fail("2");
                }
                var parking = v.Parkings.First(p => p.Id == r.guestParkingId);
                var now = DateTime.Now;
                if (parking.Start > now)
                {
                    v.Parkings.Remove(parking);
                }
                else if (parking.End != null && parking.End > now)
                {
                    // A planned stop of an ongoing parking: the parking goes on.
                    parking.End = null;
                }
                else
                {
                    return Fail("0");
                }
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<PaidGuestParkingGetPrice>("api/GuestParkingAPI/GetPrice", (c, r) =>
            {
                var zone = ZoneOf(c, r.AgreementDetailId, r.ZoneId);
                if (zone == null || r.EndTime <= r.StartTime)
                {
                    return new PaidGuestParkingGetPriceResponse();
                }
                decimal fee = Math.Round(zone.PricePerHour * (decimal)(r.EndTime - r.StartTime).TotalHours * Math.Max(1, r.VehicleCount), 2);
                return new PaidGuestParkingGetPriceResponse { ParkingFee = fee, TransactionFee = fee > 0 ? c.S.TransactionFee : 0 };
            });

            app.Post<PaidGuestParkingRequest>("api/GuestParkingAPI/SavePaidGuestParking", (c, r) =>
            {
                var body = r.Request;
                var zone = body == null ? null : ZoneOf(c, body.AgreementDetailId, body.ZoneId);
                var plates = body?.GuestLicenseInfo?.Where(g => !string.IsNullOrWhiteSpace(g.LicensePlate)).ToList();
                if (zone == null || plates == null || plates.Count == 0 || body.ExitTime <= body.EntryTime)
                {
                    return new PaidGuestParkingResponse { Success = false, ParkingIds = new List<int>() };
                }
                string roleId = c.Role(r.UserDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                int purchase = c.S.NextId();
                var ids = new List<int>();
                foreach (var plate in plates)
                {
                    var session = new Session
                    {
                        Id = c.S.NextId(),
                        UserRoleId = roleId,
                        SessionTypeId = 3,
                        LicensePlate = Store.Plate(plate.LicensePlate),
                        Comment = plate.Comment,
                        ZoneId = zone.Id,
                        AgreementDetailId = body.AgreementDetailId,
                        Entry = body.EntryTime,
                        Exit = body.ExitTime,
                        Amount = Math.Round(body.Amount / plates.Count, 2),
                        TransactionFee = body.Amount > 0 ? (double)c.S.TransactionFee / plates.Count : 0,
                        Hash = Store.Random(16),
                        PurchaseId = purchase
                    };
                    c.S.Sessions.Add(session);
                    ids.Add(session.Id);
                }
                return new PaidGuestParkingResponse { Success = true, ParkingIds = ids };
            });

            app.Post<List<int>>("api/GuestParkingAPI/ConsiderPaidGuestParkingSession", (c, ids) =>
            {
                var sessions = OwnSessions(c).Where(s => ids != null && ids.Contains(s.Id)).ToList();
                if (sessions.Count == 0 || sessions.Count != ids.Count || sessions.Any(s => s.Amount > 0))
                {
                    return false;
                }
                sessions.ForEach(s => s.Paid = true);
                return true;
            });

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/GetManualParkingAreas", (c, r) =>
                c.S.Zones.Where(z => z.ManualParking).Select(z => new ZoneDetail { ZoneId = z.Id, ZoneName = z.Name, Latitude = z.Latitude, Longitude = z.Longitude, Address = z.Address, ZipCode = z.ZipCode }).ToList());

            app.Post<CancelGuestParkingRequest>("api/GuestParkingAPI/CancelGuestParking", (c, r) =>
            {
                var session = OwnSessions(c).FirstOrDefault(s => s.Id == r.SessionId && s.SessionTypeId == 3);
                if (session == null)
                {
                    return Fail("0");
                }
                var sessions = r.CancelAll ? OwnSessions(c).Where(s => s.PurchaseId == session.PurchaseId).ToList() : new List<Session> { session };
                if (sessions.Any(s => s.Entry <= DateTime.Now))
                {
                    return Fail("1");
                }
                sessions.ForEach(s => s.Cancelled = true);
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<TransactionMappingDetails>("api/GuestParkingAPI/CheckMultipleGuestVehicle", (c, r) =>
            {
                var session = OwnSessions(c).FirstOrDefault(s => s.Id == r.SessionId);
                if (session == null)
                {
                    return Fail("0");
                }
                return new SuccessResponse { Success = true, StatusCode = OwnSessions(c).Count(s => s.PurchaseId == session.PurchaseId && session.PurchaseId != 0) > 1 ? "1" : "0" };
            });
        }

        static SuccessResponse Fail(string statusCode, string message = null)
        {
            return new SuccessResponse { Success = false, StatusCode = statusCode, Message = message };
        }

        /// <summary>The caller's sessions and bookings that are not cancelled.</summary>
        public static IEnumerable<Session> OwnSessions(Call c)
        {
            return c.S.Sessions.Where(s => !s.Cancelled && c.User.Roles.Any(x => x.UserRoleId == s.UserRoleId));
        }

        static IEnumerable<Agreement> GuestAgreements(Store s, string userRoleId)
        {
            return s.Agreements.Where(a => a.UserRoleId == userRoleId && a.GuestParking && a.StatusId == 2);
        }

        static GuestVehicle OwnGuestVehicle(Call c, ParkingRequest r)
        {
            return c.S.GuestVehicles.FirstOrDefault(v => v.Id.ToString() == r.guestID && c.User.Roles.Any(x => x.UserRoleId == v.UserRoleId));
        }

        /// <summary>The zone of the caller's agreement that allows paid guest parking, or a zone open to buying.</summary>
        static Zone ZoneOf(Call c, int? agreementDetailId, int? zoneId)
        {
            if (agreementDetailId != null)
            {
                var a = AgreementEndpoints.Own(c, agreementDetailId.Value);
                return a != null && a.PaidGuestParkingAllowed ? c.S.Zone(a.ZoneId) : null;
            }
            return c.S.Zones.FirstOrDefault(z => z.Id == zoneId && z.ManualParking);
        }

        static GuestParking OngoingParking(GuestVehicle v, DateTime now)
        {
            return v.Parkings.FirstOrDefault(p => p.Start <= now && (p.End == null || p.End > now));
        }

        /// <summary>Minutes of the month's time bank not yet parked.</summary>
        static int RemainingMinutes(Store s, Agreement a, DateTime now)
        {
            var month = new DateTime(now.Year, now.Month, 1);
            double used = s.GuestVehicles.Where(v => v.AgreementDetailId == a.Id).SelectMany(v => v.Parkings)
                .Sum(p => Math.Max(0, ((p.End == null || p.End > now ? now : p.End.Value) - (p.Start < month ? month : p.Start)).TotalMinutes));
            return a.GuestTimebankHours.Value * 60 - (int)Math.Floor(used);
        }

        /// <summary>"Unlimited", or the hours left and when the time bank renews.</summary>
        static string RemainingMsg(Store s, Agreement a, DateTime now)
        {
            if (a.GuestTimebankHours == null)
            {
                return Constants.Unlimited;
            }
            int hours = Math.Max(0, RemainingMinutes(s, a, now) / 60);
            return hours + ", " + new DateTime(now.Year, now.Month, 1).AddMonths(1).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>What parks on the agreement now: guest vehicles and paid guest parking.</summary>
        public static IEnumerable<ActiveParkingForAgreementModel> Ongoing(Store s, int agreementDetailId)
        {
            var now = DateTime.Now;
            var guests = s.GuestVehicles.Where(v => v.AgreementDetailId == agreementDetailId && OngoingParking(v, now) != null)
                .Select(v => new ActiveParkingForAgreementModel { LicensePlate = v.PlateNumber, Name = NameOf(s.UserOfRole(v.UserRoleId)), CreatedBy = NameOf(s.UserOfRole(v.UserRoleId)), Comment = v.Comment, EntryTime = OngoingParking(v, now).Start });
            var paid = s.Sessions.Where(x => x.AgreementDetailId == agreementDetailId && x.Paid && !x.Cancelled && x.Entry <= now && x.Exit > now)
                .Select(x => new ActiveParkingForAgreementModel { LicensePlate = x.LicensePlate, Name = x.FirstName + " " + x.LastName, CreatedBy = x.FirstName + " " + x.LastName, Comment = x.Comment, EntryTime = x.Entry });
            return guests.Concat(paid);
        }

        static string NameOf(User user) => user == null ? null : user.FirstName + " " + user.LastName;
    }
}
