// The backend stand-in: renting a space: zone groups, products, available spaces, and the rental agreement.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Server
{
    public static class RentSpaceEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/GetPrdocutZoneGroupList", (c, r) =>
                c.S.ZoneGroups.Where(g => g.IsActive && (r.Id == -1 || g.Id == r.Id)).Select(g => new ZoneGroup
                {
                    Id = g.Id,
                    Name = g.Name,
                    IsActive = g.IsActive,
                    IsZoneAsZoneGroup = g.IsZoneAsZoneGroup,
                    NoOfRentSpaceTaken = c.S.Products.Where(p => p.ZoneGroupId == g.Id).Sum(p => Taken(c.S, p)),
                    CreatedBy = g.CreatedBy,
                    CreatedDate = g.CreatedDate,
                    SpecialAccess = g.SpecialAccess,
                    ZoneList = g.ZoneList ?? new List<ZoneDetail>(),
                    ProductList = c.S.Products.Where(p => p.IsActive && p.ZoneGroupId == g.Id).Select(p => WithAvailable(c.S, p)).ToList()
                }).ToList());

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/GetPrdocutList", (c, r) =>
                c.S.Products.Where(p => p.IsActive && (r.IsZone ? p.ZoneId == r.Id : p.ZoneGroupId == r.Id)).Select(p => WithAvailable(c.S, p)).ToList());

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/GetAvailableRentSpace", (c, r) =>
            {
                var product = c.S.Products.FirstOrDefault(p => p.Id == r.Id && p.IsActive);
                return product == null ? 0 : Available(c.S, product);
            });

            app.Post<UserDashboardGeneralApiRequest>("api/HomeAPI/CreateAgreementForProduct", (c, r) =>
            {
                var product = c.S.Products.FirstOrDefault(p => p.Id == r.Id && p.IsActive);
                if (product == null || r.Count < 1 || r.Count > Available(c.S, product))
                {
                    return new RentSpaceResponse { Success = false };
                }
                var group = c.S.ZoneGroups.FirstOrDefault(g => g.Id == product.ZoneGroupId);
                var agreement = new Agreement
                {
                    Id = c.S.NextId(),
                    UserRoleId = c.Role(r.UserRequest?.LoginUserRoleId).UserRoleId,
                    AgreementId = 14,
                    Name = product.Name,
                    Description = product.Description,
                    ZoneId = product.ZoneId ?? group?.ZoneList?.FirstOrDefault()?.ZoneId ?? 0,
                    CarsLimit = r.Count,
                    StatusId = 2,
                    FromDate = DateTime.Today,
                    Price = (double)Math.Round(product.Price * r.Count * (1 + product.VAT / 100), 2),
                    IsSharable = product.IsSharable,
                    AutomaticRenewal = r.IsAutomaticPayment && product.AllowAutomaticRenewal,
                    ProductId = product.Id
                };
                c.S.Agreements.Add(agreement);
                return new RentSpaceResponse { Id = agreement.Id, Success = true };
            });
        }

        /// <summary>Spaces of the product held by rental agreements not yet ended.</summary>
        static int Taken(Store s, RentingSpaceProduct product)
        {
            return s.Agreements.Where(a => a.ProductId == product.Id && (a.TerminationDate == null || a.TerminationDate > DateTime.Now)).Sum(a => a.CarsLimit);
        }

        /// <summary>Free spaces: the product's capacity, or else its zone group's, less those taken.</summary>
        static int Available(Store s, RentingSpaceProduct product)
        {
            if (product.AvailableSpaces != null)
            {
                return Math.Max(0, product.AvailableSpaces.Value - Taken(s, product));
            }
            var group = s.ZoneGroups.FirstOrDefault(g => g.Id == product.ZoneGroupId);
            int capacity = group?.ZoneList?.Sum(z => z.MaxRentSpace ?? 0) ?? 0;
            return Math.Max(0, capacity - s.Products.Where(p => p.ZoneGroupId == product.ZoneGroupId).Sum(p => Taken(s, p)));
        }

        static RentingSpaceProduct WithAvailable(Store s, RentingSpaceProduct p)
        {
            var copy = JsonConvert.DeserializeObject<RentingSpaceProduct>(JsonConvert.SerializeObject(p));
            copy.ZoneAreas = p.ZoneAreas ?? string.Empty;
            copy.AvailableSpaces = p.AvailableSpaces == null ? (int?)null : Available(s, p);
            return copy;
        }

        public static DateTime AddPeriods(DateTime from, RentingSpaceProduct product, int count)
        {
            int n = Math.Max(1, product.RentingPeriodValue) * count;
            switch (product.RentingPeriodName?.Trim().ToLowerInvariant())
            {
                case "day": return from.AddDays(n);
                case "week": return from.AddDays(7 * n);
                case "year": return from.AddYears(n);
                default: return from.AddMonths(n);
            }
        }

        /// <summary>The end of the rental's current period (when it renews).</summary>
        public static DateTime PeriodEnd(Agreement a, RentingSpaceProduct product)
        {
            int k = 1;
            while (AddPeriods(a.FromDate, product, k) <= DateTime.Now)
            {
                k++;
            }
            return AddPeriods(a.FromDate, product, k);
        }
    }
}
