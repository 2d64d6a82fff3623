// The backend stand-in: parking history, saved cards and payments (Nets card, Vipps), and the receipt links.
// Payments are billing: nothing here marks anything paid; only Store.MarkPaid (a test's own call) does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Server
{
    public static class PaymentEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<LoginRequestModal>("api/HomeAPI/ParkingSessionHistory", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                var rows = c.S.Sessions.Where(s => s.UserRoleId == roleId && !s.Cancelled).Select(s => History(c.S, s))
                    .Concat(c.S.ChargingSessions.Where(s => s.UserRoleId == roleId && s.Started != null).Select(s => ChargingEndpoints.History(c.S, s)))
                    .OrderByDescending(h => h.EntryTime);
                return new ObservableCollection<ParkingSessionHistoryResponse>(rows);
            });

            app.Post<LoginRequestModal>("api/HomeAPI/GetUserCards", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                return c.S.Cards.Where(k => k.UserRoleId == roleId && k.IsActive).Select(k => new GetUserCardResponse { Id = k.Id, Usercard = k.Usercard, PaymentMethod = k.PaymentMethod, IsDefault = k.IsDefault }).ToList();
            });

            app.Post<EditUserCardDetailsRequestModal>("api/HomeAPI/EditUserCardDetails", (c, r) =>
            {
                var card = c.S.Cards.FirstOrDefault(k => k.Id == r.UserCardDetails?.Id && k.IsActive && c.User.Roles.Any(x => x.UserRoleId == k.UserRoleId));
                if (card == null)
                {
                    return null;
                }
                var others = c.S.Cards.Where(k => k.UserRoleId == card.UserRoleId && k.IsActive && k != card).ToList();
                if (!r.UserCardDetails.IsActive)
                {
                    card.IsActive = false;
                    if (card.IsDefault && others.Count > 0)
                    {
                        others[0].IsDefault = true;
                    }
                    card.IsDefault = false;
                }
                else if (r.UserCardDetails.IsDefault)
                {
                    others.ForEach(k => k.IsDefault = false);
                    card.IsDefault = true;
                }
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<LoginRequestModal>("api/HomeAPI/GetTransactionId", (c, r) =>
                new GetTransactionIdResponse { Success = true, TransactionId = c.S.NewTransaction("Card", c.Role(r.LoginUserRoleId).UserRoleId, null, false, false, false, false, 0, false).Id });

            app.Post<PaymentRequestModel>("api/HomeAPI/GetPaymentTransactionId", (c, r) =>
            {
                if (!Owns(c, r.SessionIds, r.IsCharging, r.IsProduct))
                {
                    return new GetTransactionIdResponse { Success = false };
                }
                return new GetTransactionIdResponse { Success = true, TransactionId = c.S.NewTransaction("Nets", c.User.Roles[0].UserRoleId, r.SessionIds, r.IsBooking, r.IsParking, r.IsCharging, r.IsProduct, r.Amount, r.CaptureWait).Id };
            });

            app.Post<RegisterCardRequest>("api/HomeAPI/RegisterCard", (c, r) =>
            {
                var t = OwnTransaction(c, r.TransactionId, "Card");
                return new ReisterCardResponse { success = t != null && t.Paid, message = t == null ? "InvalidTransaction" : t.Paid ? "Registered" : "Unpaid" };
            });

            app.Post<RegisterCardRequest>("api/HomeAPI/ProcessNetsPayment", (c, r) =>
            {
                var t = OwnTransaction(c, r.TransactionId, "Nets");
                return new SuccessResponse { Success = t != null && t.Paid, StatusCode = t != null && t.Paid ? "1" : "0", Message = t == null ? "InvalidTransaction" : t.Paid ? null : "Unpaid" };
            });

            app.Post<NetsPayRequest>("api/HomeAPI/PayNow", (c, r) => PayNow(c, r));

            app.Post<PaymentRequestModel>("api/HomeAPI/GetVippsTransactionUrl", (c, r) =>
            {
                if (!Owns(c, r.SessionIds, r.IsCharging, r.IsProduct))
                {
                    return new GetVippsTransactionResponse { Success = false };
                }
                var t = c.S.NewTransaction("Vipps", c.User.Roles[0].UserRoleId, r.SessionIds, r.IsBooking, r.IsParking, r.IsCharging, r.IsProduct, r.Amount, r.CaptureWait);
                return new GetVippsTransactionResponse { Success = true, OrderId = t.Id, VippsURL = c.BaseUrl + "vipps/" + t.Id };
            });

            app.Post<string>("api/HomeAPI/ConfirmVippsPayment", (c, orderId) =>
            {
                var t = OwnTransaction(c, orderId, "Vipps");
                if (t == null || !t.Paid)
                {
                    return new SuccessResponse { Success = false, StatusCode = "0", Message = "UNPAID" };
                }
                return new SuccessResponse { Success = true, StatusCode = "1", Message = t.CaptureWait ? "RESERVE" : "CAPTURED" };
            });

            // Receipts are opened in the browser, without a token: the hash authorizes.
            app.MapGet("/api/HomeAPI/GetParkingReceipt", (int id, string hash, Store store) =>
            {
                lock (store)
                {
                    var s = store.Sessions.FirstOrDefault(x => x.Id == id && !x.IsBooking && x.Hash == hash);
                    return s == null ? Results.NotFound() : Receipt(store, new[] { s });
                }
            });
            app.MapGet("/api/Booking/GetReceipt", (int id, string hash, Store store) =>
            {
                lock (store)
                {
                    var s = store.Sessions.FirstOrDefault(x => x.Id == id && x.IsBooking && x.Hash == hash);
                    return s == null ? Results.NotFound() : Receipt(store, new[] { s });
                }
            });
            app.MapGet("/api/GuestParkingAPI/GetAllReceipts", (string parkingIds, Store store) =>
            {
                lock (store)
                {
                    var ids = (parkingIds ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => int.TryParse(x, out var id) ? id : 0).ToList();
                    var sessions = store.Sessions.Where(x => ids.Contains(x.Id) && x.Paid).ToList();
                    return sessions.Count == 0 || sessions.Count != ids.Count ? Results.NotFound() : Receipt(store, sessions);
                }
            });
        }

        public static SuccessResponse PayNow(Call c, NetsPayRequest r)
        {
            if (!Owns(c, r.ParkingIDs, r.IsCharging, r.IsProduct))
            {
                return new SuccessResponse { Success = false, StatusCode = "0", Message = "NotFound" };
            }
            bool paid = c.S.PaidOrPending(c.User.Roles[0].UserRoleId, r.ParkingIDs, r.IsBooking, r.IsParking, r.IsCharging, r.IsProduct, r.ReservePrice ?? 0, r.WaitCapture);
            return new SuccessResponse { Success = paid, StatusCode = paid ? "1" : "0", Message = paid ? null : "Unpaid" };
        }

        /// <summary>Whether every id is the caller's: charging sessions, rental agreements, or parking sessions and bookings.</summary>
        static bool Owns(Call c, List<int> ids, bool isCharging, bool isProduct)
        {
            bool mine(string userRoleId) => c.User.Roles.Any(x => x.UserRoleId == userRoleId);
            return ids != null && ids.Count > 0 && ids.All(id => isCharging ? c.S.ChargingSessions.Any(s => s.Id == id && mine(s.UserRoleId))
                : isProduct ? c.S.Agreements.Any(a => a.Id == id && mine(a.UserRoleId))
                : c.S.Sessions.Any(s => s.Id == id && !s.Cancelled && mine(s.UserRoleId)));
        }

        static Transaction OwnTransaction(Call c, string id, string kind)
        {
            return c.S.Transactions.FirstOrDefault(t => t.Id == id && t.Kind == kind && c.User.Roles.Any(x => x.UserRoleId == t.UserRoleId));
        }

        public static ParkingSessionHistoryResponse History(Store store, Session s)
        {
            var zone = store.Zone(s.ZoneId);
            return new ParkingSessionHistoryResponse
            {
                Id = s.Id,
                SessionId = s.SessionTypeId,
                LicensePlate = s.LicensePlate,
                ZoneId = s.ZoneId,
                ZoneName = zone.Name,
                ZoneType = zone.ZoneType,
                EntryTime = s.Entry,
                ExitTime = s.Exit,
                Amount = s.Amount,
                TransactionFee = s.TransactionFee,
                IsPaid = s.Paid,
                PaymentStatusName = s.Paid ? "paid" : "unpaid",
                PaymentTypeName = s.PaymentType,
                Is48hrsOver = s.Exit < DateTime.Now.AddHours(-48),
                IsBooking = s.IsBooking,
                IsParking = !s.IsBooking,
                IsCharging = false,
                Hash = s.Hash,
                CaptureWait = s.CaptureWait,
                Comment = s.Comment
            };
        }

        static IResult Receipt(Store store, IEnumerable<Session> sessions)
        {
            var lines = sessions.Select(s => $"<tr><td>{s.Id}</td><td>{WebUtility.HtmlEncode(s.LicensePlate)}</td><td>{WebUtility.HtmlEncode(store.Zone(s.ZoneId).Name)}</td><td>{s.Entry:yyyy-MM-dd HH:mm}</td><td>{s.Exit:yyyy-MM-dd HH:mm}</td><td>{s.Amount + s.TransactionFee:0.00} NOK</td><td>{(s.Paid ? "paid" : "unpaid")}</td></tr>");
            return Results.Content("<html><body><h1>Receipt</h1><table>" + string.Concat(lines) + "</table></body></html>", "text/html");
        }
    }
}
