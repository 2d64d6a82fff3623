// The backend stand-in: agreements (personal and company), sharing, accept/reject, expand/reduce/terminate, and
// the users and vehicles of company agreements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SelriTor.APIServices.APIModels;
using SelriTor.Utility.Constants;

namespace SelriTor.Server
{
    public static class AgreementEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<LoginRequestModal>("api/HomeAPI/GetAgreementdetails", (c, r) =>
            {
                var role = c.Role(r.LoginUserRoleId);
                var list = c.S.Agreements.Where(a => a.UserRoleId == role.UserRoleId && a.StatusId != 3).Select(a => ToResponse(c.S, a, role)).ToList();
                foreach (var a in c.S.Agreements.Where(a => a.Shares.Any(s => s.isActive && string.Equals(s.email, c.User.Email, StringComparison.OrdinalIgnoreCase))))
                {
                    var shared = ToResponse(c.S, a, role);
                    shared.SharedBy = c.S.UserOfRole(a.UserRoleId)?.Email;
                    shared.HasParentAgreement = true;
                    shared.ParentCarsLimit = a.CarsLimit;
                    shared.CarsLimit = a.Shares.First(s => s.isActive && string.Equals(s.email, c.User.Email, StringComparison.OrdinalIgnoreCase)).carsLimit;
                    shared.SharedAgreements = new List<ShareAgreementModel>();
                    list.Add(shared);
                }
                return list;
            });

            app.Post<AcceptAgreementRequest>("api/HomeAPI/AcceptRejectAgreement", (c, r) =>
            {
                var a = Own(c, r.AgreementDetailId);
                if (a == null || a.StatusId != 1 || (r.AgreementStatusId != 2 && r.AgreementStatusId != 3))
                {
                    return false;
                }
                a.StatusId = r.AgreementStatusId;
                return true;
            });

            app.Post<AgreementStatusRequst>("api/HomeAPI/ExpandReduceAgreement", (c, r) =>
            {
                var m = r.ExpandReduceMailModel;
                var a = m == null ? null : Own(c, m.AgreementDetailId);
                if (a == null)
                {
                    return false;
                }
                DateTime? toDate = Dates.Parse(m.ToDate);
                if (m.Status == Constants.AgreementTerminatedStatus)
                {
                    a.TerminationDate = toDate ?? DateTime.Today;
                    a.ToDate = a.TerminationDate;
                    a.StatusId = 6;
                    return true;
                }
                if (m.CarsLimit.HasValue)
                {
                    a.CarsLimit = m.CarsLimit.Value;
                }
                if (toDate.HasValue)
                {
                    a.ToDate = toDate;
                }
                return true;
            });

            app.Post<ShareAgreementRequest>("api/HomeAPI/AddShareAgreement", (c, r) =>
            {
                var a = Own(c, r.addAgreements?.FirstOrDefault()?.agreementDetailId ?? r.agreementDetailId);
                if (a == null || !a.IsSharable || a.StatusId == 1 || a.StatusId == 6 || r.addAgreements.Any(s => string.IsNullOrWhiteSpace(s.email) || s.carsLimit > a.CarsLimit || string.Equals(s.email, c.User.Email, StringComparison.OrdinalIgnoreCase)))
                {
                    return new SuccessResponse { Success = false, StatusCode = "0" };
                }
                foreach (var s in r.addAgreements)
                {
                    var recipient = c.S.UserOfEmail(s.email);
                    a.Shares.Add(new ShareAgreementModel { id = c.S.NextId(), agreementDetailId = a.Id, email = s.email.Trim(), carsLimit = s.carsLimit, userRoleId = recipient?.Roles[0].UserRoleId, isActive = true, status = 1, createdDate = DateTime.Now });
                }
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<ShareAgreementRequest>("api/HomeAPI/EditSharedAgreement", (c, r) =>
            {
                var s = r.addAgreements?.FirstOrDefault();
                var (a, share) = OwnShare(c, s?.id ?? 0);
                if (share == null || s.carsLimit > a.CarsLimit)
                {
                    return new SuccessResponse { Success = false, StatusCode = "0" };
                }
                share.carsLimit = s.carsLimit;
                if (!string.IsNullOrWhiteSpace(s.email))
                {
                    share.email = s.email.Trim();
                }
                share.modifiedDate = DateTime.Now;
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<ShareAgreementRequest>("api/HomeAPI/DeleteSharedAgreement", (c, r) =>
            {
                var (a, share) = OwnShare(c, r.addAgreements?.FirstOrDefault()?.id ?? 0);
                if (share == null)
                {
                    return new SuccessResponse { Success = false, StatusCode = "0" };
                }
                a.Shares.Remove(share);
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/UpdateDefaultCardForAgreement", (c, r) =>
            {
                var a = Own(c, r.Id);
                var card = c.S.Cards.FirstOrDefault(k => k.Id == r.CardId && k.IsActive && c.User.Roles.Any(x => x.UserRoleId == k.UserRoleId));
                if (a == null || card == null)
                {
                    return false;
                }
                a.DefaultCardId = card.Id;
                return true;
            });

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/TerminateRentalAgreement", (c, r) =>
            {
                var a = Own(c, r.Id);
                var product = a == null ? null : c.S.Products.FirstOrDefault(p => p.Id == a.ProductId);
                if (product == null || a.StatusId == 6)
                {
                    return false;
                }
                a.AutomaticRenewal = false;
                a.TerminationDate = RentSpaceEndpoints.PeriodEnd(a, product);
                a.ToDate = a.TerminationDate;
                a.StatusId = 6;
                return true;
            });

            app.Post<AgreementRequest>("api/HomeAPI/GetUsersByAgreementDetailId", (c, r) =>
            {
                var a = Own(c, r.AgreementDetailId);
                return (a?.Users ?? new List<AgreementUser>()).Select(u => new UserAgreementResponse
                {
                    UserRoleId = u.UserRoleId,
                    UserId = u.UserId,
                    ParentId = c.User.Id,
                    PhoneNumber = u.PhoneNumber,
                    CreatedDate = u.CreatedDate,
                    IsActive = true,
                    AgreementDetailId = u.Id,
                    Email = u.Email,
                    FirstName = u.FirstName,
                    LastName = u.LastName,
                    Comment = u.Comment,
                    AgreementId = a.AgreementId,
                    FromDate = u.FromDate,
                    ToDate = u.ToDate,
                    CarsLimit = u.CarsLimit,
                    Priority = u.Priority
                }).ToList();
            });

            app.Post<AgreementRequest>("api/HomeAPI/GetVehiclesByAgreementDetailId", (c, r) =>
            {
                var a = Own(c, r.AgreementDetailId);
                return (a?.Vehicles ?? new List<AgreementVehicle>()).Select(v => new VehicleAgreementResponse
                {
                    Id = v.Id,
                    VehicleId = v.Id,
                    UserId = Guid.TryParse(c.User.Id, out var userId) ? userId : (Guid?)null,
                    CreatedBy = Guid.TryParse(v.CreatedBy, out var createdBy) ? createdBy : (Guid?)null,
                    CreatedDate = v.CreatedDate,
                    IsActive = true,
                    Zone = c.S.Zone(a.ZoneId).Name,
                    ZoneId = a.ZoneId,
                    AgreementDetailId = a.Id,
                    PlateNumber = v.PlateNumber,
                    FirstName = v.FirstName,
                    LastName = v.LastName,
                    Comment = v.Comment,
                    AgreementId = a.AgreementId,
                    AgreementMappingId = v.Id,
                    FromDate = v.FromDate,
                    ToDate = v.ToDate,
                    CarsLimit = a.CarsLimit,
                    IsPaid = a.Paid,
                    Priority = v.Priority
                }).ToList();
            });

            app.Post<AgreementRequest>("api/HomeAPI/ChangeUserPriority", (c, r) =>
            {
                var user = OwnAgreements(c).SelectMany(a => a.Users).FirstOrDefault(u => u.Id == r.AgreementDetailId);
                if (user == null || r.Priority < 1)
                {
                    return 0;
                }
                user.Priority = r.Priority;
                return user.Priority;
            });

            app.Post<AgreementRequest>("api/HomeAPI/ChangeVehiclePriority", (c, r) =>
            {
                var vehicle = OwnAgreements(c).SelectMany(a => a.Vehicles).FirstOrDefault(v => v.Id == r.AgreementMappingId);
                if (vehicle == null || r.Priority < 1)
                {
                    return 0;
                }
                vehicle.Priority = r.Priority;
                return vehicle.Priority;
            });

            app.Post<CompanyUserAgreementAddVehicleRequest>("api/HomeAPI/AddVehicleByCompanyUser", (c, r) =>
            {
                var a = Own(c, r.AgreementDetailId);
                var m = r.VehicleEditModel;
                if (a == null || m == null || string.IsNullOrWhiteSpace(m.PlateNumber))
                {
                    return "failed";
                }
                if (a.Vehicles.Any(v => Store.Plate(v.PlateNumber) == Store.Plate(m.PlateNumber)))
                {
                    return "exist";
                }
                a.Vehicles.Add(new AgreementVehicle { Id = c.S.NextId(), PlateNumber = Store.Plate(m.PlateNumber), FirstName = m.FirstName, LastName = m.LastName, Comment = m.Comment, Priority = m.Priority, FromDate = Dates.Parse(m.FromDate), ToDate = Dates.Parse(m.ToDate), CreatedBy = c.User.Id, CreatedDate = DateTime.Now });
                return "added";
            });

            app.Post<CompanyUserAgreementAddUserRequest>("api/HomeAPI/AddAgreementWithUserByCompanyUser", (c, r) =>
            {
                var a = Own(c, r.AgreementDetailId);
                var m = r.UserEditModel;
                if (a == null || m == null || string.IsNullOrWhiteSpace(m.Email))
                {
                    return "failed";
                }
                if (a.Users.Any(u => string.Equals(u.Email, m.Email.Trim(), StringComparison.OrdinalIgnoreCase)))
                {
                    return "exist";
                }
                var user = c.S.UserOfEmail(m.Email);
                string answer = "added";
                if (user == null)
                {
                    // A new account, to be activated by its owner.
                    user = new User { Id = Guid.NewGuid().ToString(), Email = m.Email.Trim(), FirstName = m.FirstName, LastName = m.LastName, Language = c.User.Language, ActivationCode = Store.Random(8) };
                    user.Roles.Add(new Role { UserRoleId = Guid.NewGuid().ToString(), RoleId = c.S.SignUpRole.RoleId, RoleName = c.S.SignUpRole.RoleName, Menu = c.S.SignUpRole.Menu });
                    c.S.Users.Add(user);
                    answer = "created";
                }
                a.Users.Add(new AgreementUser { Id = c.S.NextId(), UserRoleId = user.Roles[0].UserRoleId, UserId = user.Id, Email = user.Email, FirstName = m.FirstName ?? user.FirstName, LastName = m.LastName ?? user.LastName, PhoneNumber = user.PhoneNumber, Comment = m.Comment, CarsLimit = m.CarLimit, Priority = m.Priority, FromDate = Dates.Parse(m.FromDate), ToDate = Dates.Parse(m.ToDate), CreatedDate = DateTime.Now });
                return answer;
            });

            app.Post<CompanyVehicleAgreementEditRequest>("api/HomeAPI/EditVehicleAgreementDetailByAgreement", (c, r) =>
            {
                var vehicle = OwnAgreements(c).SelectMany(a => a.Vehicles).FirstOrDefault(v => v.Id == r.AgreementDetailMappingId);
                if (vehicle == null)
                {
                    return false;
                }
                vehicle.PlateNumber = string.IsNullOrWhiteSpace(r.PlateNumber) ? vehicle.PlateNumber : Store.Plate(r.PlateNumber);
                vehicle.FirstName = r.FirstName;
                vehicle.LastName = r.LastName;
                vehicle.Comment = r.Comment;
                vehicle.Priority = r.Priority;
                vehicle.FromDate = Dates.Parse(r.FromDate);
                vehicle.ToDate = Dates.Parse(r.ToDate);
                return true;
            });

            app.Post<CompanyUserAgreementEditRequest>("api/HomeAPI/EditUserAgreementDetailByAgreement", (c, r) =>
            {
                var user = OwnAgreements(c).SelectMany(a => a.Users).FirstOrDefault(u => u.Id == r.AgreementDetailId && u.UserRoleId == r.UserRoleId);
                if (user == null)
                {
                    return false;
                }
                user.Comment = r.Comment;
                user.CarsLimit = r.CarLimit;
                user.Priority = r.Priority;
                user.FromDate = Dates.Parse(r.FromDate);
                user.ToDate = Dates.Parse(r.ToDate);
                return true;
            });

            app.Post<CompanyVehicleAgreementDeleteRequest>("api/HomeAPI/DeleteVehicleAgreementDetailByAgreement", (c, r) =>
                OwnAgreements(c).Any(a => a.Vehicles.RemoveAll(v => v.Id == r.AgreementDetailMappingId) > 0));

            app.Post<CompanyUserAgreementDeleteRequest>("api/HomeAPI/DeleteUserAgreementDetailByAgreement", (c, r) =>
                OwnAgreements(c).Any(a => a.Users.RemoveAll(u => u.Id == r.AgreementDetailId && u.UserRoleId == r.UserRoleId) > 0));
        }

        /// <summary>The agreements held by any role of the caller.</summary>
        public static IEnumerable<Agreement> OwnAgreements(Call c)
        {
            return c.S.Agreements.Where(a => c.User.Roles.Any(x => x.UserRoleId == a.UserRoleId));
        }

        public static Agreement Own(Call c, int agreementDetailId)
        {
            return OwnAgreements(c).FirstOrDefault(a => a.Id == agreementDetailId);
        }

        static (Agreement, ShareAgreementModel) OwnShare(Call c, int shareId)
        {
            var a = OwnAgreements(c).FirstOrDefault(x => x.Shares.Any(s => s.id == shareId));
            return (a, a?.Shares.First(s => s.id == shareId));
        }

        static MyAgreementResponseModal ToResponse(Store s, Agreement a, Role role)
        {
            var zone = s.Zone(a.ZoneId);
            var product = s.Products.FirstOrDefault(p => p.Id == a.ProductId);
            var card = s.Cards.FirstOrDefault(k => k.Id == a.DefaultCardId && k.IsActive);
            var response = new MyAgreementResponseModal
            {
                AgreementDetailId = a.Id,
                AgreementId = a.AgreementId,
                AgreementName = a.Name,
                Description = a.Description,
                ZoneTypeList = zone.ZoneType.ToString(),
                ZoneName = zone.Name,
                ZoneId = a.ZoneId,
                ZoneIdList = a.ZoneId.ToString(),
                RoleName = role.RoleName,
                UserRoleId = a.UserRoleId,
                FromDate = a.FromDate,
                ToDate = a.ToDate,
                CarsLimit = a.CarsLimit,
                Price = a.Price,
                FinalAmount = a.Price,
                CreatedBy = s.UserOfRole(a.UserRoleId)?.FirstName + " " + s.UserOfRole(a.UserRoleId)?.LastName,
                IsActive = "true",
                Is24hr7d = a.Is24hr7d ? "true" : "false",
                FromTime = a.FromTime,
                ToTime = a.ToTime,
                Monday = a.Days.Contains(DayOfWeek.Monday),
                Tuesday = a.Days.Contains(DayOfWeek.Tuesday),
                Wednesday = a.Days.Contains(DayOfWeek.Wednesday),
                Thursday = a.Days.Contains(DayOfWeek.Thursday),
                Friday = a.Days.Contains(DayOfWeek.Friday),
                Saturday = a.Days.Contains(DayOfWeek.Saturday),
                Sunday = a.Days.Contains(DayOfWeek.Sunday),
                TerminationPeriod = a.TerminationPeriod,
                AgreementStatusId = a.StatusId,
                TerminationDate = a.TerminationDate,
                SharedAgreements = a.Shares.Where(x => x.isActive).ToList(),
                ActiveParking = GuestParkingEndpoints.Ongoing(s, a.Id).ToList(),
                ActiveParentParking = new List<ActiveParkingForAgreementModel>(),
                StartDate = a.FromDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                EndDate = a.ToDate?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                DefaultCard = card?.Usercard,
                AutomaticRenewal = a.AutomaticRenewal,
                IsSharable = a.IsSharable,
                PaymentStatusId = a.PaymentStatusId
            };
            if (product != null)
            {
                response.FixedPeriodId = product.RentingPeriodValue;
                response.FixedPeriodName = product.RentingPeriodName;
                response.CurrentPeriod = RentSpaceEndpoints.PeriodEnd(a, product).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                response.BindingPeriod = RentSpaceEndpoints.AddPeriods(a.FromDate, product, product.BindingPeriodValue).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            return response;
        }
    }

    /// <summary>The date texts the app sends.</summary>
    public static class Dates
    {
        static readonly string[] formats = { "MM/dd/yyyy", "dd/MM/yyyy HH:mm", "dd/MM/yyyy", "dd.MM.yyyy", "dd.MM.yyyy HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss" };

        public static DateTime? Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            if (DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var exact))
            {
                return exact;
            }
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var any) ? any : (DateTime?)null;
        }
    }
}
