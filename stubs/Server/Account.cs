// The backend stand-in: log-in, tokens, passwords, activation, terms, dashboard, settings, sign-up, roles and menu.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Server
{
    public static class AccountEndpoints
    {
        public static void Map(WebApplication app)
        {
            app.Post<LoginRequest>("api/HomeAPI/Login", (c, r) =>
            {
                // With the password, or (a role switch) with the hash the last log-in gave and the type of one of the user's roles.
                var user = c.S.UserOfEmail(r.UserEmail);
                var role = r.UserRoleId == null ? user?.Roles[0] : user?.Roles.FirstOrDefault(x => x.RoleId == r.UserRoleId);
                if (user == null || role == null || (user.Password != r.UserPassword && r.UserPasswordHash != PasswordHash(user)))
                {
                    return new LoginResponse { success = false, message = "InvalidLogin" };
                }
                if (!user.Activated)
                {
                    return new LoginResponse { success = false, errorStatus = 1, message = "NotActivated" };
                }
                var (access, refresh) = c.S.IssueTokens(user);
                return new LoginResponse
                {
                    success = true,
                    accessToken = access,
                    refreshToken = refresh,
                    accessTokenExpirationTime = (int)Store.TokenLife.TotalSeconds,
                    expirationTime = DateTime.UtcNow + Store.TokenLife,
                    loginUserRoleId = role.UserRoleId,
                    showInstructions = user.ShowInstructions,
                    isGuestParkingAvailble = c.S.Agreements.Any(a => a.UserRoleId == role.UserRoleId && a.GuestParking),
                    data = DataOf(user, role)
                };
            }, anonymous: true);

            app.Post<RefreshTokenRequest>("api/HomeAPI/RefreshToken", (c, r) =>
            {
                if (r.RefreshToken == null || !c.S.RefreshTokens.TryGetValue(r.RefreshToken, out var access) || access != r.Token || !c.S.AccessTokens.TryGetValue(access, out var userId))
                {
                    return new RefreshTokenResponse { Success = false, Message = "InvalidToken" };
                }
                // The refresh token is spent; the old access token stays valid, as calls sent beside the refresh still carry it.
                c.S.RefreshTokens.Remove(r.RefreshToken);
                var (newAccess, newRefresh) = c.S.IssueTokens(c.S.Users.First(u => u.Id == userId));
                return new RefreshTokenResponse { Success = true, AccessToken = newAccess, RefreshToken = newRefresh, AccessTokenExpirationTime = (int)Store.TokenLife.TotalSeconds, ExpirationTime = DateTime.UtcNow + Store.TokenLife };
            }, anonymous: true);

            app.Post<LoginRequest>("api/HomeAPI/ForgotPassword", (c, r) =>
            {
                var user = c.S.UserOfEmail(r.UserEmail);
                if (user == null)
                {
                    return new CommonResponse { success = false, message = "InvalidEmail" };
                }
                user.Otp = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                return new CommonResponse { success = true };
            }, anonymous: true);

            app.Post<LoginRequest>("api/HomeAPI/ResendActivationEmail", (c, r) =>
            {
                var user = c.S.UserOfEmail(r.UserEmail);
                if (user == null)
                {
                    return new CommonResponse { success = false, message = "InvalidEmail" };
                }
                if (user.Activated)
                {
                    return new CommonResponse { success = false, message = "Activated" };
                }
                // The app answers success with "your e-mail address has been activated".
                user.Activated = true;
                user.ActivationCode = null;
                return new CommonResponse { success = true };
            }, anonymous: true);

            app.Post<TermsConditionRequest>("api/HomeAPI/AcceptTermsConditions", (c, r) =>
            {
                c.User.TermsAccepted = r.TermsAndConditions && r.PrivacyStatement;
                c.User.AllowEmail = c.User.AllowEmail || r.AllowMyPersonalInformation;
                return new SuccessResponse { Success = c.User.TermsAccepted, StatusCode = c.User.TermsAccepted ? "1" : "0" };
            });

            app.Post<LoginRequestModal>("api/HomeAPI/Index", (c, r) =>
            {
                var role = c.Role(r.LoginUserRoleId);
                return new IndexReponseModal
                {
                    Success = true,
                    UserParkingSessionHistoryCount = c.S.Sessions.Count(s => s.UserRoleId == role.UserRoleId) + c.S.ChargingSessions.Count(s => s.UserRoleId == role.UserRoleId && s.Started != null),
                    UserAllVehicleCount = c.S.Vehicles.Count(v => v.UserRoleId == role.UserRoleId),
                    IsAcceptTermsConditionsPrivacyPolicy = !c.User.TermsAccepted,
                    NonAcceptedAgreementDeatils = c.S.Agreements.Where(a => a.UserRoleId == role.UserRoleId && a.StatusId == 1).Select(a => new NonAcceptedAgreementDeatil
                    {
                        AgreementDetailId = a.Id,
                        AgreementId = a.AgreementId,
                        AgreementName = a.Name,
                        ZoneName = c.S.Zone(a.ZoneId).Name,
                        ZoneId = a.ZoneId,
                        UserRoleId = a.UserRoleId,
                        FromDate = a.FromDate,
                        ToDate = a.ToDate,
                        CarsLimit = a.CarsLimit,
                        Price = a.Price,
                        AgreementStatusId = a.StatusId
                    }).ToList()
                };
            });

            app.Post<LoginRequestModal>("api/HomeAPI/GetNotificationSettings", (c, r) =>
                new NotificationSettingsModel { AllowEmail = c.User.AllowEmail, AllowNotification = c.User.AllowNotification, SelectedLanguage = c.User.Language });

            app.Post<NotificationUpdateRequest>("api/HomeAPI/UpdateNotificationSettings", (c, r) =>
            {
                c.User.AllowEmail = r.Settings.AllowEmail;
                c.User.AllowNotification = r.Settings.AllowNotification;
                if (!string.IsNullOrEmpty(r.Settings.SelectedLanguage))
                {
                    c.User.Language = r.Settings.SelectedLanguage;
                }
                return new SuccessResponse { Success = true, StatusCode = "1" };
            });

            app.Post<NotificationUpdateRequest>("api/HomeAPI/UpdateSelectedLanguage", (c, r) =>
            {
                c.User.Language = r.Settings.SelectedLanguage;
                return new ApiResponse { Success = true, StatusCode = 1 };
            });

            app.Post<UpdateUserRequest>("api/HomeAPI/SignUp", (c, r) =>
            {
                if (string.IsNullOrWhiteSpace(r.Email) || string.IsNullOrEmpty(r.Password))
                {
                    return new SignUpResponse { success = false };
                }
                if (c.S.UserOfEmail(r.Email) != null)
                {
                    return new SignUpResponse { success = false, message = "EmailExists" };
                }
                var template = c.S.SignUpRole;
                c.S.Users.Add(new User
                {
                    Id = Guid.NewGuid().ToString(),
                    Email = r.Email.Trim(),
                    Password = r.Password,
                    FirstName = r.FirstName,
                    LastName = r.LastName,
                    PhoneNumber = r.PhoneNumber,
                    Address = r.Address,
                    City = r.City,
                    Zipcode = r.Zipcode,
                    Gender = r.Gender,
                    ShowInstructions = true,
                    Language = "en-US",
                    ActivationCode = Store.Random(8),
                    Roles = { new Role { UserRoleId = Guid.NewGuid().ToString(), RoleId = template.RoleId, RoleName = template.RoleName, Menu = template.Menu } }
                });
                return new SignUpResponse { success = true };
            }, anonymous: true);

            app.Post<UpdateUserRequest>("api/HomeAPI/UpdateUser", (c, r) =>
            {
                var other = c.S.UserOfEmail(r.Email);
                if (string.IsNullOrWhiteSpace(r.Email) || (other != null && other != c.User))
                {
                    return new UpdateUserResponse { Success = false, Message = "EmailExists" };
                }
                var u = c.User;
                u.FirstName = r.FirstName;
                u.LastName = r.LastName;
                u.Email = r.Email.Trim();
                u.PhoneNumber = r.PhoneNumber;
                u.Address = r.Address;
                u.City = r.City;
                u.Zipcode = r.Zipcode;
                u.Gender = r.Gender;
                if (!string.IsNullOrEmpty(r.Password))
                {
                    u.Password = r.Password;
                }
                return new UpdateUserResponse { Success = true, UserName = u.Email, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email, PhoneNumber = u.PhoneNumber, Address = u.Address, City = u.City, Zipcode = u.Zipcode, Gender = u.Gender, userDashboardApiRequest = r.userDashboardApiRequest };
            });

            app.Post<UserDashboardApiRequest>("api/HomeAPI/GetUserRoles", (c, r) =>
                c.User.Roles.Select(role => new UserRoles { RoleId = role.RoleId, RoleName = role.RoleName }).ToList());

            app.Post<UserDashboardApiRequest>("api/HomeAPI/GetMenuOptions", (c, r) =>
            {
                var menu = c.Role(r.LoginUserRoleId).Menu;
                return new MenuOptionsModel { Gates = menu.Gates, MyAgreements = menu.MyAgreements, Booking = menu.Booking, Guestparking = menu.Guestparking, Charging = menu.Charging, Language = c.User.Language };
            });
        }

        static string PasswordHash(User user)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(user.Id + user.Password)));
        }

        static UserData DataOf(User user, Role role)
        {
            return new UserData
            {
                id = user.Id,
                firstName = user.FirstName,
                lastName = user.LastName,
                email = user.Email,
                userName = user.Email,
                normalizedEmail = user.Email.ToUpperInvariant(),
                normalizedUserName = user.Email.ToUpperInvariant(),
                emailConfirmed = user.Activated,
                phoneNumber = user.PhoneNumber,
                address = user.Address,
                city = user.City,
                zipcode = user.Zipcode,
                gender = user.Gender,
                roleId = role.RoleId,
                roleName = role.RoleName,
                passwordHash = PasswordHash(user),
                isActive = true,
                hasUser = true,
                accessTokenExpirationTime = (int)Store.TokenLife.TotalSeconds
            };
        }
    }
}
