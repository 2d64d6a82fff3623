// The backend stand-in: charging. The chargers are machines the real server commands; here a session records
// when it was started and stopped, and its energy, price and battery level are computed from that time.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Charging;

namespace SelriTor.Server
{
    public static class ChargingEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<UserDashboardApiRequest>("api/Charging/CheckActiveSessionExistForUser", (c, r) =>
                c.S.ChargingSessions.Any(s => s.UserRoleId == c.Role(r.LoginUserRoleId).UserRoleId && s.Started != null && s.Finished == null));

            app.Post<UserDashboardGeneralApiRequest>("api/Charging/GetAvailableChargingForUser", (c, r) =>
                c.S.ChargingZones.Where(z => r.Id == -1 || z.ZoneId == r.Id).Select(z => new ChargingModel
                {
                    ZoneId = z.ZoneId,
                    ZoneName = z.ZoneName,
                    Latitude = z.Latitude,
                    Longitude = z.Longitude,
                    ChargerGroups = z.ChargerGroups.Select(g => new ChargerGroupModel
                    {
                        Id = g.Id,
                        ZoneId = z.ZoneId,
                        Code = g.Code,
                        Price = g.Price,
                        StartPrice = g.StartPrice,
                        ReservePrice = g.ReservePrice,
                        Surcharge = g.Surcharge,
                        PowerRegion = g.PowerRegion,
                        IsPriceAsMarket = g.IsPriceAsMarket,
                        IsChargingPriceAgreementMonthly = g.IsChargingPriceAgreementMonthly,
                        Enabled = g.Enabled,
                        ChargerTypeName = g.ChargerTypeName,
                        KWCapacity = g.KWCapacity,
                        PlugTypeName = g.PlugTypeName,
                        PlugTypeIcon = g.PlugTypeIcon,
                        Chargers = g.Chargers.Select(k => new ChargerModel { Id = k.Id, Code = k.Code, Enabled = k.Enabled, IsBusy = Busy(c.S, k.Id) }).ToList(),
                        PowerPrices = PricesOfDay(c.S, g.PowerRegion, DateTime.Today)
                    }).ToList()
                }).ToList());

            app.Post<ChargingSessionModel>("api/Charging/CreateChargingSession", (c, r) =>
            {
                var (_, group, charger) = Find(c.S, r.ChargerId);
                if (charger == null || !charger.Enabled || !group.Enabled)
                {
                    return new ChargingResponse { Success = false };
                }
                var session = new ChargingSession
                {
                    Id = c.S.NextId(),
                    UserRoleId = c.Role(r.UserRoleId?.ToString()).UserRoleId,
                    ChargerId = charger.Id,
                    PaymentType = r.PaymentType,
                    ReservePrice = r.ReservePrice,
                    // PaymentType 3: charging paid by a monthly agreement, nothing to pay now.
                    Paid = r.PaymentType == 3,
                    Created = DateTime.Now,
                    Hash = Store.Random(16)
                };
                c.S.ChargingSessions.Add(session);
                return new ChargingResponse { Id = session.Id, Success = true };
            });

            app.Post<UserDashboardGeneralApiRequest>("api/Charging/IsPhysicalChargerReady", (c, r) =>
            {
                var (_, _, charger) = Find(c.S, r.Id);
                return charger == null || !charger.Enabled ? 0 : Busy(c.S, charger.Id) ? 4 : c.S.UnpluggedChargerIds.Contains(charger.Id) ? 3 : 1;
            });

            app.Post<NetsPayRequest>("api/Charging/PayNow", (c, r) => PaymentEndpoints.PayNow(c, r));

            app.Post<ChargingSessionModel>("api/Charging/ConsiderInitiatingCharging", (c, r) =>
            {
                var session = c.S.ChargingSessions.FirstOrDefault(s => s.Id == r.Id && c.User.Roles.Any(x => x.UserRoleId == s.UserRoleId));
                if (session == null || !session.Paid || session.Started != null || Busy(c.S, session.ChargerId) || c.S.UnpluggedChargerIds.Contains(session.ChargerId))
                {
                    return new ChargingResponse { Id = r.Id, Success = false };
                }
                // The start command to the charger.
                session.Started = DateTime.Now;
                return new ChargingResponse { Id = session.Id, Success = true };
            });

            app.Post<UserDashboardApiRequest>("api/Charging/GetChargingSessionStatus", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                var session = c.S.ChargingSessions.Where(s => s.UserRoleId == roleId && s.Started != null).OrderByDescending(s => s.Started).FirstOrDefault();
                return session == null ? null : Status(c.S, session);
            });

            app.Post<UserDashboardApiRequest>("api/Charging/StopChargingSession", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                var session = c.S.ChargingSessions.FirstOrDefault(s => s.UserRoleId == roleId && s.Started != null && s.Finished == null);
                if (session == null)
                {
                    return false;
                }
                // The stop command to the charger.
                session.Finished = DateTime.Now;
                return true;
            });

            app.Post<LoginRequestModal>("api/Charging/ChargerHistory", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                return c.S.ChargingSessions.Where(s => s.UserRoleId == roleId && s.Started != null).OrderByDescending(s => s.Started).Select(s => History(c.S, s)).ToList();
            });

            app.Post<UserDashboardGeneralApiRequest>("api/Charging/GetChargingTagsForUser", (c, r) =>
            {
                string roleId = c.Role(r.UserRequest?.LoginUserRoleId).UserRoleId;
                return c.S.ChargingTags.Where(t => t.UserRoleId.ToString() == roleId).ToList();
            });

            app.Post<ChargingTagRequest>("api/Charging/AddChargingTag", (c, r) =>
            {
                string roleId = c.Role(r.userDashboardApiRequest?.LoginUserRoleId).UserRoleId;
                if (r.chargingTag == null || string.IsNullOrWhiteSpace(r.chargingTag.IdTag))
                {
                    return new ApiResponse { Success = false, StatusCode = 0 };
                }
                if (c.S.ChargingTags.Any(t => t.Active && string.Equals(t.IdTag, r.chargingTag.IdTag.Trim(), StringComparison.OrdinalIgnoreCase)))
                {
                    return new ApiResponse { Success = false, StatusCode = 2, Message = "Exists" };
                }
                c.S.ChargingTags.Add(new ChargingTagModel { Id = c.S.NextId(), IdTag = r.chargingTag.IdTag.Trim(), Comment = r.chargingTag.Comment, UserRoleId = Guid.Parse(roleId), Active = true });
                return new ApiResponse { Success = true, StatusCode = 1 };
            });

            app.Post<ChargingTagRequest>("api/Charging/RemoveChargingTag", (c, r) =>
            {
                var tag = c.S.ChargingTags.FirstOrDefault(t => t.Active && (t.Id == r.chargingTag?.Id || (r.chargingTag?.Id == 0 && t.IdTag == r.chargingTag?.IdTag)) && c.User.Roles.Any(x => x.UserRoleId == t.UserRoleId.ToString()));
                if (tag == null)
                {
                    return new ApiResponse { Success = false, StatusCode = 0 };
                }
                tag.Active = false;
                return new ApiResponse { Success = true, StatusCode = 1 };
            });

            app.MapGet("/api/Charging/GetReceipt", (int id, string hash, Store store) =>
            {
                lock (store)
                {
                    var s = store.ChargingSessions.FirstOrDefault(x => x.Id == id && x.Hash == hash && x.Started != null);
                    if (s == null)
                    {
                        return Results.NotFound();
                    }
                    var status = Status(store, s);
                    return Results.Content($"<html><body><h1>Receipt</h1><p>{status.ChargerCode}</p><p>{status.SessionStart:yyyy-MM-dd HH:mm} - {status.SessionEnd:yyyy-MM-dd HH:mm}</p><p>{status.ChargedEnergyKwh:0.000} kWh</p><p>{status.CurrentEstimatedPrice:0.00} NOK</p><p>{(s.Paid ? "paid" : "unpaid")}</p></body></html>", "text/html");
                }
            });
        }

        static bool Busy(Store s, int chargerId)
        {
            return s.ChargingSessions.Any(x => x.ChargerId == chargerId && x.Started != null && x.Finished == null);
        }

        static (ChargingModel, ChargerGroupModel, ChargerModel) Find(Store s, int chargerId)
        {
            foreach (var zone in s.ChargingZones)
            {
                foreach (var group in zone.ChargerGroups)
                {
                    var charger = group.Chargers.FirstOrDefault(k => k.Id == chargerId);
                    if (charger != null)
                    {
                        return (zone, group, charger);
                    }
                }
            }
            return (null, null, null);
        }

        /// <summary>The market prices of the region for each hour of the day.</summary>
        static List<PowerMarketPricesModel> PricesOfDay(Store s, string region, DateTime day)
        {
            if (region == null || !s.PowerPrices.TryGetValue(region, out var prices))
            {
                return new List<PowerMarketPricesModel>();
            }
            return prices.Select((price, hour) => new PowerMarketPricesModel { Id = hour + 1, PowerRegion = region, PriceNOK = price, FromTime = day.AddHours(hour), ToTime = day.AddHours(hour + 1) }).ToList();
        }

        const decimal BatteryKwh = 75m;
        const decimal BatteryAtStart = 20m;

        /// <summary>The session as the charger reports it, from the time it has run at full power until the battery is full.</summary>
        static ChargingStatusModel Status(Store s, ChargingSession session)
        {
            var (_, group, charger) = Find(s, session.ChargerId);
            var end = session.Finished ?? DateTime.Now;
            var full = session.Started.Value.AddHours((double)((100 - BatteryAtStart) / 100 * BatteryKwh / group.KWCapacity));
            var prices = PricesOfDay(s, group.PowerRegion, session.Started.Value.Date).Concat(PricesOfDay(s, group.PowerRegion, session.Started.Value.Date.AddDays(1))).ToList();
            var meter = new List<StatusMetervalue>();
            decimal kwh = 0, price = group.StartPrice ?? 0;
            for (var t = session.Started.Value; t < end; t = t.AddMinutes(1))
            {
                decimal kw = t < full ? group.KWCapacity : 0;
                decimal energy = kw / 60 * (decimal)Math.Min(1, (end - t).TotalMinutes);
                kwh += energy;
                var market = prices.FirstOrDefault(p => p.FromTime <= t && p.ToTime > t);
                price += energy * (group.IsPriceAsMarket && market != null ? market.PriceNOK + (group.Surcharge ?? 0) : group.Price);
                if ((t - session.Started.Value).TotalMinutes % 5 == 0)
                {
                    meter.Add(new StatusMetervalue { Id = meter.Count + 1, ChargedkWh = Math.Round(kwh, 3), ChargekW = kw, TimeStamp = t });
                }
            }
            bool charging = session.Finished == null && end < full;
            return new ChargingStatusModel
            {
                SessionId = session.Id,
                ChargerId = charger.Id,
                CurrentEstimatedPrice = Math.Round(price, 2),
                ChargedEnergyKwh = Math.Round(kwh, 3),
                CurrentChargingKw = charging ? group.KWCapacity : 0,
                CarBatteryPercentage = Math.Min(100, Math.Round(BatteryAtStart + kwh / BatteryKwh * 100, 1)),
                CurrentlyCharging = charging,
                CompletedCharging = session.Finished != null,
                SessionStart = session.Started,
                SessionEnd = session.Finished,
                // As the app shows a charger: its group's code, then its own.
                ChargerCode = group.Code + charger.Code,
                PlugTypeIcon = group.PlugTypeIcon,
                PlugTypeName = group.PlugTypeName,
                KWCapacity = group.KWCapacity.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Hash = session.Hash,
                UseMarketPrice = group.IsPriceAsMarket,
                MeterValues = meter,
                PowerMarketPrices = prices.Where(p => p.ToTime > session.Started.Value && p.FromTime < end.AddHours(3)).ToList()
            };
        }

        public static ParkingSessionHistoryResponse History(Store s, ChargingSession session)
        {
            var status = Status(s, session);
            var (zone, _, _) = Find(s, session.ChargerId);
            return new ParkingSessionHistoryResponse
            {
                Id = session.Id,
                LicensePlate = status.ChargerCode,
                ZoneId = zone.ZoneId,
                ZoneName = zone.ZoneName,
                EntryTime = session.Started,
                ExitTime = session.Finished ?? DateTime.Now,
                Amount = (double)status.CurrentEstimatedPrice,
                ChargedkWH = status.ChargedEnergyKwh ?? 0,
                IsPaid = session.Paid,
                PaymentStatusName = session.Paid ? "paid" : "unpaid",
                PaymentTypeName = session.PaymentType == 3 ? "agreement" : "nets",
                IsCharging = true,
                IsParking = false,
                IsBooking = false,
                Hash = session.Hash,
                IdTag = session.IdTag
            };
        }
    }
}
