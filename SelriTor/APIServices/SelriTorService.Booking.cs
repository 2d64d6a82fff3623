/*
 * Wraps the booking endpoints and turns their replies into the app's booking models. Each call
 * builds its body from the current user's ids, mostly through Request, and posts it with
 * DoPostAsync. List replies pass through ToParkingSpaces, so a null list becomes an empty one. A
 * typical order is the area list first, then full times, price and free spaces for one chosen zone
 * and agreement, then Reserve, Pay and, if needed, Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Booking;
using SelriTor.Models.Booking;

namespace SelriTor.APIServices
{
    public static partial class SelriTorService
    {
        /// <summary>
        /// Booking of parking in a zone ahead of time. Zones, agreements and parking spaces come
        /// back as the app's booking models.
        /// </summary>
        public static class Booking
        {
            public static async Task<IEnumerable<Zone>> GetAvailableAreas()
            {
                // Awaited with ConfigureAwait(false), so the mapping below runs off the caller's
                // synchronization context.
                var areas = await DoPostAsync<UserDashboardApiRequest, List<GetAreasResponse>>("api/Booking/GetAvailableAreas", CurrentUser()).ConfigureAwait(false);
                // Missing optional agreement values get fixed fallbacks: Granularity null becomes
                // 0 cast to the enum, MaxLengthInHours null becomes -1, and EnforceParkingSpaces
                // null becomes false. Each agreement's spaces go through ToParkingSpaces.
                return areas.Select(area => new Zone
                {
                    Id = area.ZoneId,
                    Name = area.ZoneName,
                    Address = area.ZoneAddress,
                    ZoneImageUrl = area.ZoneImage,
                    ZoneInfo = area.ZoneInfo,
                    Enabled = area.Enabled,
                    AvailableParking = area.AvailableParking,
                    BookingAgreements = area.BookingAgreements.Select(agreement => new Agreement
                    {
                        Id = agreement.Id,
                        Description = agreement.Description,
                        TimeSpecification = agreement.TimeSpecification,
                        Enabled = agreement.Enabled,
                        CanBookHoursInFuture = agreement.CanBookHoursInFuture,
                        Granularity = (Granularity)(agreement.Granularity ?? 0),
                        MaxLengthInHours = (int)(agreement.MaxLengthInHours ?? -1),
                        EnforceParkingSpaces = agreement.EnforceParkingSpaces ?? false,
                        ZoneParkingSpaces = ToParkingSpaces(agreement.ZoneParkingSpaces)
                    }).ToList()
                }).ToList();
            }

            public static Task<List<DateTime>> GetFullTimes(int zoneId, int agreementId)
            {
                // Only the zone and agreement matter here. From and till are sent as
                // default(DateTime), that is DateTime.MinValue.
                return DoPostAsync<BookingReserveRequest, List<DateTime>>("api/Booking/GetFullTimes", Request(zoneId, agreementId, default(DateTime), default(DateTime)));
            }

            public static Task<BookingPriceResponse> GetPrice(int zoneId, int agreementId, DateTime from, DateTime till)
            {
                // Returns null when the backend answers with an error status.
                return DoPostAsync<BookingReserveRequest, BookingPriceResponse>("api/Booking/GetPrice", Request(zoneId, agreementId, from, till));
            }

            public static Task<string> GetDefaultLicensePlate()
            {
                return DoPostAsync<UserDashboardApiRequest, string>("api/Booking/GetDefaultLicensePlate", CurrentUser());
            }

            public static async Task<List<ParkingSpace>> GetAvailableParkingSpaces(int zoneId, int agreementId, DateTime from, DateTime till)
            {
                // An error status gives a null reply, which ToParkingSpaces turns into an empty
                // list.
                var spaces = await DoPostAsync<BookingReserveRequest, List<ZoneParkingSpace>>("api/Booking/GetAvailableParkingSpaces", Request(zoneId, agreementId, from, till)).ConfigureAwait(false);
                return ToParkingSpaces(spaces);
            }

            /// <summary>
            /// SelectedSpaceId -1 asks for no particular parking space.
            /// </summary>
            public static Task<BookingReserveResponse> ReserveBooking(int zoneId, int agreementId, DateTime from, DateTime till, PersonalInfo personalInfo)
            {
                // Starts from the same body as the price and space calls, then copies the guest's
                // personal details into its inner Request.
                var request = Request(zoneId, agreementId, from, till);
                request.Request.FirstName = personalInfo.Name;
                request.Request.LastName = personalInfo.Surname;
                request.Request.Email = personalInfo.Email;
                request.Request.PhoneNumber = personalInfo.PhoneNumber;
                request.Request.CountryCode = personalInfo.CountryCode;
                request.Request.LicensePlate = personalInfo.LicensePlate;
                request.Request.ParkingSpace = personalInfo.SelectedSpaceId == -1 ? (int?)null : personalInfo.SelectedSpaceId;
                return DoPostAsync<BookingReserveRequest, BookingReserveResponse>("api/Booking/Reserve", request);
            }

            public static Task<SuccessResponse> PayForBooking(int bookingId, int cardId)
            {
                // Pays exactly one booking with one stored card, wrapping the booking id in a
                // one-item ParkingIDs list. IsBooking is set to true.
                return DoPostAsync<NetsPayRequest, SuccessResponse>("api/Booking/Pay",
                    new NetsPayRequest { ParkingIDs = new List<int> { bookingId }, CardID = cardId, IsBooking = true });
            }

            public static Task<bool> CancelBooking(int bookingId)
            {
                // Returns false both when the backend refuses the cancel and when it answers with
                // an error status.
                return DoPostAsync<CancelBookingRequest, bool>("api/Booking/Cancel", new CancelBookingRequest { UserDashboardApiRequest = CurrentUser(), Id = bookingId });
            }

            /// <summary>
            /// Builds a fresh body on every call, so each request carries the user ids that Helper
            /// holds at that moment.
            /// </summary>
            private static BookingReserveRequest Request(int zoneId, int agreementId, DateTime from, DateTime till)
            {
                return new BookingReserveRequest
                {
                    UserDashboardApiRequest = CurrentUser(),
                    Request = new BookingReserveRequestBody { ZoneId = zoneId, AgreementId = agreementId, FromTime = from, TillTime = till }
                };
            }

            private static List<ParkingSpace> ToParkingSpaces(List<ZoneParkingSpace> spaces)
            {
                // A null input gives an empty list, and a null Id becomes 0. For example,
                // Identifier "B4" with Description "Near lift" gives "B4 - Near lift", while an
                // empty or null Description gives just "B4".
                return (spaces ?? new List<ZoneParkingSpace>()).Select(space => new ParkingSpace
                {
                    Id = space.Id ?? 0,
                    FullTitle = string.IsNullOrEmpty(space.Description) ? space.Identifier : space.Identifier + " - " + space.Description
                }).ToList();
            }
        }
    }
}
