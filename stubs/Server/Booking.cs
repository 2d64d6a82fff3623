// The backend stand-in: booking parking ahead of time in a zone (areas, full times, price, spaces, reserve, pay, cancel).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Booking;

namespace SelriTor.Server
{
    public static class BookingEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<UserDashboardApiRequest>("api/Booking/GetAvailableAreas", (c, r) => c.S.BookingAreas);

            app.Post<BookingReserveRequest>("api/Booking/GetFullTimes", (c, r) =>
            {
                var agreement = AgreementOf(c.S, r.Request);
                if (agreement == null)
                {
                    return new List<DateTime>();
                }
                // Each hour some booking covers, counted; those with no place left are full.
                return Bookings(c.S, agreement.Id)
                    .SelectMany(b => Enumerable.Range(0, (int)Math.Ceiling((b.Exit - Hour(b.Entry)).TotalHours)).Select(i => Hour(b.Entry).AddHours(i)))
                    .GroupBy(h => h).Where(g => g.Count() >= agreement.AvailableParking).Select(g => g.Key).OrderBy(h => h).ToList();
            });

            app.Post<BookingReserveRequest>("api/Booking/GetPrice", (c, r) =>
            {
                var agreement = AgreementOf(c.S, r.Request);
                if (agreement == null || r.Request.TillTime <= r.Request.FromTime)
                {
                    return new BookingPriceResponse();
                }
                decimal amount = Price(c.S, agreement, r.Request);
                return new BookingPriceResponse { Amount = amount, TransactionFee = amount > 0 ? c.S.TransactionFee : 0 };
            });

            app.Post<UserDashboardApiRequest>("api/Booking/GetDefaultLicensePlate", (c, r) =>
            {
                string roleId = c.Role(r.LoginUserRoleId).UserRoleId;
                return c.S.Vehicles.Where(v => v.UserRoleId == roleId).OrderBy(v => v.CreatedDate).Select(v => v.PlateNumber).FirstOrDefault() ?? string.Empty;
            });

            app.Post<BookingReserveRequest>("api/Booking/GetAvailableParkingSpaces", (c, r) =>
            {
                var agreement = AgreementOf(c.S, r.Request);
                return agreement == null ? new List<ZoneParkingSpace>() : FreeSpaces(c.S, agreement, r.Request.FromTime, r.Request.TillTime).ToList();
            });

            app.Post<BookingReserveRequest>("api/Booking/Reserve", (c, r) =>
            {
                var q = r.Request;
                var agreement = AgreementOf(c.S, q);
                if (agreement == null || !agreement.Enabled || q.TillTime <= q.FromTime || q.TillTime <= DateTime.Now || string.IsNullOrWhiteSpace(q.LicensePlate))
                {
                    return new BookingReserveResponse { Success = false, StatusCode = 0, Message = "InvalidBooking" };
                }
                if (agreement.MaxLengthInHours > 0 && (decimal)(q.TillTime - q.FromTime).TotalHours > agreement.MaxLengthInHours)
                {
                    return new BookingReserveResponse { Success = false, StatusCode = 0, Message = "TooLong" };
                }
                if (Bookings(c.S, agreement.Id).Count(b => b.Entry < q.TillTime && b.Exit > q.FromTime) >= agreement.AvailableParking
                    || (q.ParkingSpace != null && !FreeSpaces(c.S, agreement, q.FromTime, q.TillTime).Any(s => s.Id == q.ParkingSpace)))
                {
                    return new BookingReserveResponse { Success = false, StatusCode = 2, Message = "Full" };
                }
                decimal amount = Price(c.S, agreement, q);
                var booking = new Session
                {
                    Id = c.S.NextId(),
                    UserRoleId = c.Role(r.UserDashboardApiRequest?.LoginUserRoleId).UserRoleId,
                    IsBooking = true,
                    SessionTypeId = 2,
                    LicensePlate = Store.Plate(q.LicensePlate),
                    ZoneId = q.ZoneId,
                    BookingAgreementId = agreement.Id,
                    ParkingSpace = q.ParkingSpace,
                    Entry = q.FromTime,
                    Exit = q.TillTime,
                    Amount = (double)amount,
                    TransactionFee = amount > 0 ? (double)c.S.TransactionFee : 0,
                    Paid = amount == 0,
                    Hash = Store.Random(16),
                    FirstName = q.FirstName,
                    LastName = q.LastName,
                    Email = q.Email,
                    PhoneNumber = q.PhoneNumber,
                    CountryCode = q.CountryCode
                };
                c.S.Sessions.Add(booking);
                return new BookingReserveResponse { Success = true, StatusCode = 1, BookingId = booking.Id };
            });

            app.Post<NetsPayRequest>("api/Booking/Pay", (c, r) => PaymentEndpoints.PayNow(c, r));

            app.Post<CancelBookingRequest>("api/Booking/Cancel", (c, r) =>
            {
                var booking = GuestParkingEndpoints.OwnSessions(c).FirstOrDefault(s => s.Id == r.Id && s.IsBooking);
                if (booking == null || booking.Exit <= DateTime.Now)
                {
                    return false;
                }
                booking.Cancelled = true;
                return true;
            });
        }

        static DateTime Hour(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
        }

        static BookingAgreement AgreementOf(Store s, BookingReserveRequestBody q)
        {
            return q == null ? null : s.BookingAreas.Where(z => z.ZoneId == q.ZoneId && z.Enabled).SelectMany(z => z.BookingAgreements).FirstOrDefault(a => a.Id == q.AgreementId);
        }

        static IEnumerable<Session> Bookings(Store s, int agreementId)
        {
            return s.Sessions.Where(b => b.IsBooking && !b.Cancelled && b.BookingAgreementId == agreementId);
        }

        static decimal Price(Store s, BookingAgreement agreement, BookingReserveRequestBody q)
        {
            s.BookingPricePerHour.TryGetValue(agreement.Id, out decimal perHour);
            return Math.Round(perHour * (decimal)(q.TillTime - q.FromTime).TotalHours, 2);
        }

        static IEnumerable<ZoneParkingSpace> FreeSpaces(Store s, BookingAgreement agreement, DateTime from, DateTime till)
        {
            var taken = Bookings(s, agreement.Id).Where(b => b.Entry < till && b.Exit > from && b.ParkingSpace != null).Select(b => b.ParkingSpace).ToList();
            return (agreement.ZoneParkingSpaces ?? new List<ZoneParkingSpace>()).Where(p => p.IsActive && !taken.Contains(p.Id));
        }
    }
}
