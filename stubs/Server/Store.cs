// The backend stand-in: its in-memory store, loaded at start from seed.json. What the endpoints
// add, change and delete lives here until the process ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;
using SelriTor.APIServices.APIModels.Booking;

namespace SelriTor.Server
{
    public class Store
    {
        public List<User> Users = new List<User>();
        public List<Zone> Zones = new List<Zone>();
        /// <summary>Licence plate (upper case, no spaces) to vehicle description: the register the plate checks read.</summary>
        public Dictionary<string, string> Dmv = new Dictionary<string, string>();
        public List<Vehicle> Vehicles = new List<Vehicle>();
        public List<Agreement> Agreements = new List<Agreement>();
        public List<GuestVehicle> GuestVehicles = new List<GuestVehicle>();
        public List<Session> Sessions = new List<Session>();
        public List<Card> Cards = new List<Card>();
        public List<Transaction> Transactions = new List<Transaction>();
        public List<ZoneGroup> ZoneGroups = new List<ZoneGroup>();
        /// <summary>AvailableSpaces here is the product's capacity (null = unlimited).</summary>
        public List<RentingSpaceProduct> Products = new List<RentingSpaceProduct>();
        public List<GetAreasResponse> BookingAreas = new List<GetAreasResponse>();
        /// <summary>Booking agreement id to price per hour.</summary>
        public Dictionary<int, decimal> BookingPricePerHour = new Dictionary<int, decimal>();
        public List<ChargingModel> ChargingZones = new List<ChargingModel>();
        /// <summary>Power region to its 24 hourly market prices (NOK/kWh), applied to every day.</summary>
        public Dictionary<string, List<decimal>> PowerPrices = new Dictionary<string, List<decimal>>();
        /// <summary>Chargers whose cable is not in a car.</summary>
        public List<int> UnpluggedChargerIds = new List<int>();
        public List<ChargingSession> ChargingSessions = new List<ChargingSession>();
        public List<ChargingTagModel> ChargingTags = new List<ChargingTagModel>();
        public List<HandicapCardModel> HandicapCards = new List<HandicapCardModel>();
        public List<Gate> Gates = new List<Gate>();
        public List<GateCommand> GateCommands = new List<GateCommand>();
        /// <summary>The role (type, name, menu) a signed-up user gets.</summary>
        public Role SignUpRole;
        public decimal TransactionFee;
        public int LastId = 1000;

        [JsonIgnore] public Dictionary<string, string> AccessTokens = new Dictionary<string, string>();
        [JsonIgnore] public Dictionary<string, string> RefreshTokens = new Dictionary<string, string>();

        public static readonly TimeSpan TokenLife = TimeSpan.FromHours(1);

        public static Store Load(string path)
        {
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
        }

        public int NextId()
        {
            return ++LastId;
        }

        public static string Random(int bytes = 24)
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
        }

        public static string Plate(string plate)
        {
            return (plate ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
        }

        public User UserOfToken(string token)
        {
            return token != null && AccessTokens.TryGetValue(token, out var userId) ? Users.FirstOrDefault(u => u.Id == userId) : null;
        }

        public User UserOfEmail(string email)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public User UserOfRole(string userRoleId)
        {
            return Users.FirstOrDefault(u => u.Roles.Any(r => r.UserRoleId == userRoleId));
        }

        /// <summary>A new access and refresh token for the user.</summary>
        public (string access, string refresh) IssueTokens(User user)
        {
            string access = Random();
            string refresh = Random();
            AccessTokens[access] = user.Id;
            RefreshTokens[refresh] = access;
            return (access, refresh);
        }

        public Zone Zone(int id)
        {
            return Zones.FirstOrDefault(z => z.Id == id) ?? new Zone { Id = id, Name = string.Empty };
        }

        /// <summary>The register's description of a plate, or "notfound".</summary>
        public string DmvOf(string plate)
        {
            return Dmv.TryGetValue(Plate(plate), out var description) ? description : "notfound";
        }

        /// <summary>
        /// The test's side of billing: the payment behind the transaction went through. Its card
        /// is then registered, or its sessions, booking, charging reservation or rental paid.
        /// </summary>
        public void MarkPaid(string transactionId)
        {
            lock (this)
            {
                var transaction = Transactions.First(t => t.Id == transactionId);
                transaction.Paid = true;
                if (transaction.Kind == "Card")
                {
                    Cards.Add(new Card { Id = NextId(), UserRoleId = transaction.UserRoleId, Usercard = "**** **** **** " + transactionId.Substring(0, 4), PaymentMethod = "Visa", IsActive = true, IsDefault = !Cards.Any(c => c.UserRoleId == transaction.UserRoleId && c.IsActive) });
                    return;
                }
                foreach (int id in transaction.Ids)
                {
                    if (transaction.IsCharging)
                    {
                        ChargingSessions.Where(s => s.Id == id).ToList().ForEach(s => s.Paid = true);
                    }
                    else if (transaction.IsProduct)
                    {
                        Agreements.Where(a => a.Id == id).ToList().ForEach(a => { a.Paid = true; a.PaymentStatusId = 0; });
                    }
                    else
                    {
                        Sessions.Where(s => s.Id == id).ToList().ForEach(s => { s.Paid = true; s.CaptureWait = transaction.CaptureWait; s.PaymentType = transaction.Kind == "Vipps" ? "vipps" : "nets"; });
                    }
                }
            }
        }

        /// <summary>
        /// Whether every id has been paid (by MarkPaid); otherwise a pending transaction for them
        /// is kept, for a test to mark paid.
        /// </summary>
        public bool PaidOrPending(string userRoleId, List<int> ids, bool isBooking, bool isParking, bool isCharging, bool isProduct, decimal amount, bool captureWait)
        {
            ids = ids ?? new List<int>();
            bool paid = ids.Count > 0 && ids.All(id => isCharging ? ChargingSessions.Any(s => s.Id == id && s.Paid) : isProduct ? Agreements.Any(a => a.Id == id && a.Paid) : Sessions.Any(s => s.Id == id && s.Paid));
            if (!paid)
            {
                NewTransaction("Pay", userRoleId, ids, isBooking, isParking, isCharging, isProduct, amount, captureWait);
            }
            return paid;
        }

        public Transaction NewTransaction(string kind, string userRoleId, List<int> ids, bool isBooking, bool isParking, bool isCharging, bool isProduct, decimal amount, bool captureWait)
        {
            var transaction = new Transaction { Id = Random(16), Kind = kind, UserRoleId = userRoleId, Ids = ids ?? new List<int>(), IsBooking = isBooking, IsParking = isParking, IsCharging = isCharging, IsProduct = isProduct, Amount = amount, CaptureWait = captureWait };
            Transactions.Add(transaction);
            return transaction;
        }
    }

    public class User
    {
        public string Id;
        public string Email;
        public string Password;
        public string FirstName;
        public string LastName;
        public string PhoneNumber;
        public string Address;
        public string City;
        public string Zipcode;
        public string Gender;
        public bool Activated;
        public bool TermsAccepted;
        public bool ShowInstructions;
        public bool AllowEmail;
        public bool AllowNotification;
        public string Language;
        /// <summary>The one-time code of the last forgot-password request.</summary>
        public string Otp;
        /// <summary>The code of the activation e-mail, once one was sent.</summary>
        public string ActivationCode;
        public List<Role> Roles = new List<Role>();
    }

    public class Role
    {
        /// <summary>The user-in-role id the app sends as loginUserRoleId.</summary>
        public string UserRoleId;
        /// <summary>The role type id (UserData.roleId).</summary>
        public string RoleId;
        public string RoleName;
        public MenuOptionsModel Menu = new MenuOptionsModel();
    }

    public class Zone
    {
        public int Id;
        public string Name;
        public string Address;
        public string ZipCode;
        public string Latitude;
        public string Longitude;
        /// <summary>1 private, 2 toll, 4 household.</summary>
        public int ZoneType;
        /// <summary>The zone's areas, ':'-separated.</summary>
        public string Areas;
        /// <summary>Parking can be bought here without an agreement.</summary>
        public bool ManualParking;
        public decimal PricePerHour;
    }

    public class Vehicle
    {
        public int Id;
        public string UserRoleId;
        public string PlateNumber;
        public string Comment;
        public DateTime CreatedDate;
    }

    public class Agreement
    {
        /// <summary>The agreement detail id.</summary>
        public int Id;
        public string UserRoleId;
        /// <summary>The agreement type (14 rental product).</summary>
        public int AgreementId;
        public string Name;
        public string Description;
        public int ZoneId;
        public int CarsLimit;
        /// <summary>1 newly created (awaits accept), 2 accepted, 3 rejected, 6 terminated.</summary>
        public int StatusId;
        public DateTime FromDate;
        public DateTime? ToDate;
        public DateTime? TerminationDate;
        public string TerminationPeriod;
        public double Price;
        public bool IsSharable;
        public bool GuestParking;
        public bool PaidGuestParkingAllowed;
        /// <summary>How many guest vehicles may park at once.</summary>
        public int GuestCarLimit;
        /// <summary>How many guest vehicles the agreement may hold.</summary>
        public int MaxGuestVehicles;
        /// <summary>Guest parking hours per month; null is unlimited.</summary>
        public int? GuestTimebankHours;
        /// <summary>Whether guest parking is started and stopped through the planning popups, or at once.</summary>
        public bool AllowPlannedGuestParking;
        /// <summary>Valid at all times; else on Days, from FromTime to ToTime.</summary>
        public bool Is24hr7d = true;
        public List<DayOfWeek> Days = new List<DayOfWeek>();
        public string FromTime;
        public string ToTime;
        public int? DefaultCardId;
        public bool AutomaticRenewal;
        public int PaymentStatusId;
        public bool Paid;
        public int? ProductId;
        public string CompanyName;
        public List<ShareAgreementModel> Shares = new List<ShareAgreementModel>();
        public List<AgreementUser> Users = new List<AgreementUser>();
        public List<AgreementVehicle> Vehicles = new List<AgreementVehicle>();
    }

    public class AgreementUser
    {
        /// <summary>The user's own agreement detail id under the company agreement.</summary>
        public int Id;
        public string UserRoleId;
        public string UserId;
        public string Email;
        public string FirstName;
        public string LastName;
        public string PhoneNumber;
        public string Comment;
        public int CarsLimit;
        public int Priority;
        public DateTime? FromDate;
        public DateTime? ToDate;
        public DateTime CreatedDate;
    }

    public class AgreementVehicle
    {
        /// <summary>The agreement mapping id.</summary>
        public int Id;
        public string PlateNumber;
        public string FirstName;
        public string LastName;
        public string Comment;
        public int Priority;
        public DateTime? FromDate;
        public DateTime? ToDate;
        public string CreatedBy;
        public DateTime CreatedDate;
    }

    public class GuestVehicle
    {
        public int Id;
        public int AgreementDetailId;
        public string UserRoleId;
        public string PlateNumber;
        public string Comment;
        public List<GuestParking> Parkings = new List<GuestParking>();
    }

    public class GuestParking
    {
        public int Id;
        public DateTime Start;
        public DateTime? End;
    }

    /// <summary>A parking session or a booking, as parking history shows it.</summary>
    public class Session
    {
        public int Id;
        public string UserRoleId;
        public bool IsBooking;
        /// <summary>3 paid guest parking.</summary>
        public int SessionTypeId;
        public string LicensePlate;
        public int ZoneId;
        public int? BookingAgreementId;
        public int? ParkingSpace;
        public int? AgreementDetailId;
        public DateTime Entry;
        public DateTime Exit;
        public double Amount;
        public double TransactionFee;
        public bool Paid;
        public bool CaptureWait;
        public string PaymentType = "app";
        public bool Cancelled;
        public string Hash;
        public string Comment;
        /// <summary>Sessions bought together share it.</summary>
        public int PurchaseId;
        public string FirstName;
        public string LastName;
        public string Email;
        public string PhoneNumber;
        /// <summary>The licence plate's country (a booking's), e.g. "N".</summary>
        public string CountryCode;
    }

    public class Card
    {
        public int Id;
        public string UserRoleId;
        public string Usercard;
        public string PaymentMethod;
        public bool IsDefault;
        public bool IsActive;
    }

    /// <summary>A payment (or card registration) with the payment provider; only MarkPaid completes it.</summary>
    public class Transaction
    {
        public string Id;
        /// <summary>Card, Pay, Nets or Vipps.</summary>
        public string Kind;
        public string UserRoleId;
        public List<int> Ids = new List<int>();
        public bool IsBooking;
        public bool IsParking;
        public bool IsCharging;
        public bool IsProduct;
        public decimal Amount;
        public bool CaptureWait;
        public bool Paid;
    }

    public class ChargingSession
    {
        public int Id;
        public string UserRoleId;
        public int ChargerId;
        public int PaymentType;
        public decimal ReservePrice;
        public bool Paid;
        public DateTime Created;
        /// <summary>When the charger was commanded to start.</summary>
        public DateTime? Started;
        /// <summary>When it was commanded to stop.</summary>
        public DateTime? Finished;
        public string Hash;
        public string IdTag;
    }

    public class Gate
    {
        public int ZoneId;
        public string AgreementDescription;
        public List<Camera> Cameras = new List<Camera>();
    }

    /// <summary>A command sent to a gate camera: open.</summary>
    public class GateCommand
    {
        public int CameraId;
        public string UserRoleId;
        public DateTime OpenedAt;
    }
}
