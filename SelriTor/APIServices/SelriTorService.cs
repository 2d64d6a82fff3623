/*
 * Holds the state that every backend call shares: one HttpClient, the base address, the bearer
 * token and the logged-in user's ids. The nested Booking and Charging classes use the same
 * DoPostAsync and CurrentUser. Login or a stored session must come first: DoLoginIn stores its
 * reply as "UserData" and sets the token and ids, BearerToken falls back to that stored reply, and
 * DoRefreshToken rewrites it with renewed tokens. The remaining methods each build or forward one
 * body to one endpoint and return the typed reply. GetPeriodName is the only member that makes no
 * call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.ViewModels.PaidGuestParking;

namespace SelriTor.APIServices
{
    /// <summary>
    /// The client of the app's backend. Every call is a JSON POST to BaseAddress plus the path of the
    /// call, with the access token as a bearer token. A reply with an error status gives the default
    /// of the reply type (null, false or 0).
    /// </summary>
    public static partial class SelriTorService
    {
        /// <summary>
        /// One client serves the whole app. Headers are set on each request message, not on the
        /// client, so concurrent calls share no header settings.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// The address of the backend, ending with "/". Set by the host before the app starts.
        /// </summary>
        public static string BaseAddress { get; set; }

        /// <summary>
        /// These are copies of the ids set at login. CurrentUser does not read them; it reads
        /// Helper.LoginUserId and Helper.LoginUserRoleId instead.
        /// </summary>
        public static string loginUserId { get; set; }

        public static string loginUserRoleId { get; set; }

        /// <summary>
        /// Cached token. A null or empty value makes the getter try the stored session again.
        /// </summary>
        private static string bearerToken;
        /// <summary>
        /// Set at login and refresh; until then it is read from the stored session.
        /// </summary>
        public static string BearerToken
        {
            get
            {
                // Storage is read only while the cache is empty, so once a read succeeds, later
                // gets skip it. While no session is stored, every get retries and returns the
                // empty value.
                if (string.IsNullOrEmpty(bearerToken))
                {
                    string userSession = Helper.GetUserData("UserData");
                    if (!string.IsNullOrWhiteSpace(userSession))
                    {
                        // The stored value is the serialized LoginResponse that DoLoginIn or
                        // DoRefreshToken wrote. If it parses to null, the ?. leaves the token
                        // null.
                        bearerToken = JsonConvert.DeserializeObject<LoginResponse>(userSession)?.accessToken;
                    }
                }
                return bearerToken;
            }
            set { bearerToken = value; }
        }

        /// <summary>
        /// BaseAddress must be set first, since url is only appended to it. The body is serialized
        /// with Newtonsoft.Json and the reply text is parsed into TResp. Transport failures thrown
        /// by SendAsync reach the caller instead of becoming a default.
        /// </summary>
        public static async Task<TResp> DoPostAsync<TReq, TResp>(string url, TReq body)
        {
            // A network call never completes inside the call: the caller always goes on before the answer.
            await Task.CompletedTask.ConfigureAwait(ConfigureAwaitOptions.ForceYielding);
            // The yield above sets no ContinueOnCapturedContext option, so everything from here on
            // runs off the caller's synchronization context.
            using (var request = new HttpRequestMessage(HttpMethod.Post, BaseAddress + url))
            {
                // The token is read on each call, so a token changed by login or refresh applies
                // to the next request. With no token, the request goes out without an
                // Authorization header.
                string token = BearerToken;
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                using (var response = await httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    // Any non-success status, including 401 from an expired token, ends here
                    // without reading the body. Callers therefore get null, false or 0 and cannot
                    // tell one status from another.
                    if (!response.IsSuccessStatusCode)
                    {
                        return default(TResp);
                    }
                    string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return JsonConvert.DeserializeObject<TResp>(json);
                }
            }
        }

        /// <summary>
        /// The ids come from Helper, which DoLoginIn fills. Before login they are whatever Helper
        /// already holds.
        /// </summary>
        private static UserDashboardApiRequest CurrentUser()
        {
            return new UserDashboardApiRequest { LoginUserId = Helper.LoginUserId, LoginUserRoleId = Helper.LoginUserRoleId };
        }

        #region Account

        /// <summary>
        /// On success the whole reply is stored as "UserData" and the user ids and token are set.
        /// APICallTime is the time (UTC) the token expires, after which it is renewed at start.
        /// A role switch logs in again with the stored password hash and the chosen role's type.
        /// </summary>
        public static async Task<LoginResponse> DoLoginIn(string email, string password, string passwordHash = null, string roleId = null)
        {
            // On a plain login, passwordHash and roleId are null; the role switch described above
            // fills them.
            var loginResponse = await DoPostAsync<LoginRequest, LoginResponse>("api/HomeAPI/Login", new LoginRequest { UserEmail = email, UserPassword = password, UserPasswordHash = passwordHash, UserRoleId = roleId }).ConfigureAwait(false);
            if (loginResponse != null && loginResponse.success)
            {
                // A missing expirationTime gives the current UTC time, so the token is due for
                // renewal at once. An expirationTime of Local kind is converted to UTC, and one of
                // Unspecified kind is treated as local time by ToUniversalTime.
                loginResponse.data.APICallTime = (loginResponse.expirationTime ?? DateTime.UtcNow).ToUniversalTime();
                // The whole reply is stored, including the refresh token and APICallTime, and this
                // is what BearerToken and DoRefreshToken later read back.
                Helper.AddPreferencesData("UserData", JsonConvert.SerializeObject(loginResponse));
                BearerToken = loginResponse.accessToken;
                // The ids go both to these fields and to Helper, so CurrentUser and code that
                // reads these fields see the same values.
                loginUserId = loginResponse.data.id;
                loginUserRoleId = loginResponse.loginUserRoleId;
                Helper.LoginUserId = loginResponse.data.id;
                Helper.LoginUserRoleId = loginResponse.loginUserRoleId;
            }
            // The reply is returned as it is. A null reply or success false reaches the caller
            // with nothing stored and no state changed.
            return loginResponse;
        }

        /// <summary>
        /// Not awaited by the caller, so errors end here. On success the renewed tokens are stored
        /// in "UserData".
        /// </summary>
        public static async void DoRefreshToken(string accessToken, string refreshToken)
        {
            try
            {
                // Set before the call so that the refresh request itself carries the old access
                // token.
                BearerToken = accessToken;
                var response = await DoPostAsync<RefreshTokenRequest, RefreshTokenResponse>("api/HomeAPI/RefreshToken", new RefreshTokenRequest { Token = accessToken, RefreshToken = refreshToken }).ConfigureAwait(false);
                if (response != null && response.Success)
                {
                    // Reads the stored session again instead of keeping a copy in memory, then
                    // overwrites only the token fields, both expiry times and APICallTime.
                    var loginResponse = JsonConvert.DeserializeObject<LoginResponse>(Helper.GetUserData("UserData"));
                    loginResponse.accessToken = response.AccessToken;
                    loginResponse.refreshToken = response.RefreshToken;
                    loginResponse.accessTokenExpirationTime = response.AccessTokenExpirationTime;
                    loginResponse.expirationTime = response.ExpirationTime;
                    // Uses the same expiry rule as DoLoginIn: a missing ExpirationTime counts as
                    // now.
                    loginResponse.data.APICallTime = (response.ExpirationTime ?? DateTime.UtcNow).ToUniversalTime();
                    BearerToken = response.AccessToken;
                    Helper.AddPreferencesData("UserData", JsonConvert.SerializeObject(loginResponse));
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the call, from parsing the stored session or from
                // storage, is passed to Helper.GlobalErrorTrashing. After a failure, the access
                // token set above stays in use.
                Helper.GlobalErrorTrashing(ex);
            }
        }

        public static Task<CommonResponse> DoForgotPassword(string email)
        {
            // Forgot-password and activation both reuse LoginRequest with only UserEmail set, so
            // the other fields are sent as null.
            return DoPostAsync<LoginRequest, CommonResponse>("api/HomeAPI/ForgotPassword", new LoginRequest { UserEmail = email });
        }

        public static Task<CommonResponse> DoActivateEmail(string email)
        {
            return DoPostAsync<LoginRequest, CommonResponse>("api/HomeAPI/ResendActivationEmail", new LoginRequest { UserEmail = email });
        }

        public static Task<SuccessResponse> AcceptTermsConditions(TermsConditionRequest request)
        {
            return DoPostAsync<TermsConditionRequest, SuccessResponse>("api/HomeAPI/AcceptTermsConditions", request);
        }

        public static Task<IndexReponseModal> Index(LoginRequestModal request)
        {
            return DoPostAsync<LoginRequestModal, IndexReponseModal>("api/HomeAPI/Index", request);
        }

        public static Task<NotificationSettingsModel> GetNotificationInformation(LoginRequestModal request)
        {
            return DoPostAsync<LoginRequestModal, NotificationSettingsModel>("api/HomeAPI/GetNotificationSettings", request);
        }

        public static Task<SuccessResponse> UpdateNotificationInformation(NotificationUpdateRequest request)
        {
            return DoPostAsync<NotificationUpdateRequest, SuccessResponse>("api/HomeAPI/UpdateNotificationSettings", request);
        }

        #endregion

        #region Vehicles

        public static Task<SuccessResponse> AsyncDeletevehicle(int vehicleId)
        {
            // Sends the current user's ids plus the vehicle id in the shared
            // UserDashboardGeneralApiRequest, as the other id-based calls do.
            return DoPostAsync<UserDashboardGeneralApiRequest, SuccessResponse>("api/HomeAPI/DeleteVehicle", new UserDashboardGeneralApiRequest { UserRequest = CurrentUser(), Id = vehicleId });
        }

        #endregion

        #region Agreements

        public static Task<bool> AcceptandRejectAgreeMent(AcceptAgreementRequest request)
        {
            // Returns false both when the backend refuses and when it answers with an error
            // status.
            return DoPostAsync<AcceptAgreementRequest, bool>("api/HomeAPI/AcceptRejectAgreement", request);
        }

        public static Task<bool> AsyncExpandReduceAgreement(AgreementStatusRequst request)
        {
            return DoPostAsync<AgreementStatusRequst, bool>("api/HomeAPI/ExpandReduceAgreement", request);
        }

        public static Task<int> ChangeUserPriority(AgreementRequest request)
        {
            // The int reply is returned unchanged, and an error status gives 0.
            return DoPostAsync<AgreementRequest, int>("api/HomeAPI/ChangeUserPriority", request);
        }

        public static Task<int> ChangeVehiclePriority(AgreementRequest request)
        {
            return DoPostAsync<AgreementRequest, int>("api/HomeAPI/ChangeVehiclePriority", request);
        }

        /// <summary>
        /// Answers "added", "created", "exist" or "failed".
        /// </summary>
        public static Task<string> AddVehicleByCompanyUser(CompanyUserAgreementAddVehicleRequest request)
        {
            // An error status gives null, not one of the four answers, so callers can also receive
            // null.
            return DoPostAsync<CompanyUserAgreementAddVehicleRequest, string>("api/HomeAPI/AddVehicleByCompanyUser", request);
        }

        /// <summary>
        /// Answers "added", "created", "exist" or "failed".
        /// </summary>
        public static Task<string> AddAgreementWithUserByComUser(CompanyUserAgreementAddUserRequest request)
        {
            return DoPostAsync<CompanyUserAgreementAddUserRequest, string>("api/HomeAPI/AddAgreementWithUserByCompanyUser", request);
        }

        public static Task<bool> EditVehicleAgreementDetailByAgreement(CompanyVehicleAgreementEditRequest request)
        {
            // The dates in this request are text, not DateTime, so their format depends entirely
            // on whoever fills the request.
            return DoPostAsync<CompanyVehicleAgreementEditRequest, bool>("api/HomeAPI/EditVehicleAgreementDetailByAgreement", request);
        }

        public static Task<bool> EditUserAgreementDetailByAgreement(CompanyUserAgreementEditRequest request)
        {
            return DoPostAsync<CompanyUserAgreementEditRequest, bool>("api/HomeAPI/EditUserAgreementDetailByAgreement", request);
        }

        public static Task<bool> DeleteVehicleAgreementDetailByAgreement(CompanyVehicleAgreementDeleteRequest request)
        {
            return DoPostAsync<CompanyVehicleAgreementDeleteRequest, bool>("api/HomeAPI/DeleteVehicleAgreementDetailByAgreement", request);
        }

        public static Task<bool> DeleteUserAgreementDetailByAgreement(CompanyUserAgreementDeleteRequest request)
        {
            return DoPostAsync<CompanyUserAgreementDeleteRequest, bool>("api/HomeAPI/DeleteUserAgreementDetailByAgreement", request);
        }

        public static Task<RentSpaceResponse> CreateAgreemntForProduct(int productId, int count, bool automaticRenewal)
        {
            // Count and IsAutomaticPayment reuse fields of the general request; automaticRenewal
            // is sent as IsAutomaticPayment.
            return DoPostAsync<UserDashboardGeneralApiRequest, RentSpaceResponse>("api/HomeAPI/CreateAgreementForProduct",
                new UserDashboardGeneralApiRequest { UserRequest = CurrentUser(), Id = productId, Count = count, IsAutomaticPayment = automaticRenewal });
        }

        /// <summary>
        /// Local text for a renting period name (day, week, month, year), singular or plural, in
        /// the app's language. An unknown name is returned as it came.
        /// </summary>
        public static string GetPeriodName(string periodName, bool plural)
        {
            // A null culture gives a null language, which falls through to the English forms.
            string language = LocalizationResourceManager.Instance.CurrentCulture?.TwoLetterISOLanguageName;
            string[] names;
            // Matching ignores case and surrounding spaces. A null name goes to default and
            // returns null.
            switch (periodName?.Trim().ToLowerInvariant())
            {
                case "day":
                    names = language == "nb" ? new[] { "dag", "dager" } : language == "nn" ? new[] { "dag", "dagar" } : new[] { "day", "days" };
                    break;
                case "week":
                    names = language == "nb" ? new[] { "uke", "uker" } : language == "nn" ? new[] { "veke", "veker" } : new[] { "week", "weeks" };
                    break;
                case "month":
                    names = language == "nb" ? new[] { "måned", "måneder" } : language == "nn" ? new[] { "månad", "månader" } : new[] { "month", "months" };
                    break;
                case "year":
                    // Both Norwegian forms use the same word for singular and plural.
                    names = language == "nb" || language == "nn" ? new[] { "år", "år" } : new[] { "year", "years" };
                    break;
                default:
                    // The original text is returned untrimmed and with its case kept.
                    return periodName;
            }
            // Example: " Month " with plural true gives "måneder" when the language is "nb", and
            // "months" when it is "de".
            return plural ? names[1] : names[0];
        }

        #endregion

        #region Guest parking

        public static Task<List<GuestParkingDetailsResponse>> DoGetUserGuestParkingDetails(GuestParkingDetailsRequest request)
        {
            return DoPostAsync<GuestParkingDetailsRequest, List<GuestParkingDetailsResponse>>("api/GuestParkingAPI/GetUserGuestParkingDetails", request);
        }

        public static Task<SuccessResponse> DoAddGuestVehicle(GuestVehicleRequest request)
        {
            return DoPostAsync<GuestVehicleRequest, SuccessResponse>("api/GuestParkingAPI/AddGuestVehicle", request);
        }

        public static Task<List<GuestParkingVehicleListResponse>> GuestVehicleList(LoginRequestModal request)
        {
            return DoPostAsync<LoginRequestModal, List<GuestParkingVehicleListResponse>>("api/GuestParkingAPI/GuestVehicleList", request);
        }

        public static Task<SuccessResponse> StartParking(ParkingRequest request)
        {
            return DoPostAsync<ParkingRequest, SuccessResponse>("api/GuestParkingAPI/StartParking", request);
        }

        public static Task<SuccessResponse> StopParking(ParkingRequest request)
        {
            return DoPostAsync<ParkingRequest, SuccessResponse>("api/GuestParkingAPI/StopParking", request);
        }

        public static Task<SuccessResponse> DeleteParkingVehicle(ParkingRequest request)
        {
            return DoPostAsync<ParkingRequest, SuccessResponse>("api/GuestParkingAPI/DeleteGuestVehicle", request);
        }

        public static Task<SuccessResponse> CancelGuestParking(int sessionId, bool cancelAll)
        {
            // Sends neither the current user's ids nor a token-independent user field; only the
            // session id and the cancel-all flag are in the body.
            return DoPostAsync<CancelGuestParkingRequest, SuccessResponse>("api/GuestParkingAPI/CancelGuestParking", new CancelGuestParkingRequest { SessionId = sessionId, CancelAll = cancelAll });
        }

        public static Task<SuccessResponse> CheckMultipleGuestVehicle(int sessionId, bool isBooking, bool isParking, bool isCharging)
        {
            // Sends the session id with the three flags exactly as the caller passes them.
            return DoPostAsync<TransactionMappingDetails, SuccessResponse>("api/GuestParkingAPI/CheckMultipleGuestVehicle",
                new TransactionMappingDetails { SessionId = sessionId, IsBooking = isBooking, IsParking = isParking, IsCharging = isCharging });
        }

        public static Task<PaidGuestParkingGetPriceResponse> CalculateEstimatedPrice(PaidGuestParkingGetPrice request)
        {
            return DoPostAsync<PaidGuestParkingGetPrice, PaidGuestParkingGetPriceResponse>("api/GuestParkingAPI/GetPrice", request);
        }

        /// <summary>
        /// Saves one unpaid session per license plate for the chosen period, on the agreement or
        /// (for a manual purchase) in the zone.
        /// </summary>
        public static Task<PaidGuestParkingResponse> SaveGuestParkingSessions(PaidGuestParkingNavigation paidGuestParking)
        {
            // A missing license list gives an empty GuestLicenseInfo list, not null. Only the
            // plate and comment of each entry are copied.
            var licenseInfo = new List<GuestLicenseInfo>();
            if (paidGuestParking.LicenseLists != null)
            {
                foreach (var license in paidGuestParking.LicenseLists)
                {
                    licenseInfo.Add(new GuestLicenseInfo { LicensePlate = license.LicensePlate, Comment = license.Comment });
                }
            }
            // For AgreementDetailId, with OneSingleLicensePlate set and a non-empty
            // GuestParkingExtra id, that id is parsed. Otherwise the first entry of
            // GuestZoneParking.Parkings is parsed, and the id stays null if GuestZoneParking or
            // Parkings is null. Select is lazy, so only that first entry is parsed. TotalAmount is
            // converted to double, and FromDate and ToDate become the entry and exit times.
            var request = new PaidGuestParkingRequest
            {
                UserDashboardApiRequest = CurrentUser(),
                Request = new PaidGuestParkingRequestBody
                {
                    AgreementDetailId = paidGuestParking.OneSingleLicensePlate && !string.IsNullOrEmpty(paidGuestParking.GuestParkingExtra?.AgreementDetailId) ? int.Parse(paidGuestParking.GuestParkingExtra.AgreementDetailId) : paidGuestParking.GuestZoneParking?.Parkings?.Select(x => int.Parse(x.AgreementDetailId)).First(),
                    ZoneId = paidGuestParking.ZoneId,
                    GuestLicenseInfo = licenseInfo,
                    Amount = (double)paidGuestParking.TotalAmount,
                    EntryTime = paidGuestParking.FromDate,
                    ExitTime = paidGuestParking.ToDate
                }
            };
            return DoPostAsync<PaidGuestParkingRequest, PaidGuestParkingResponse>("api/GuestParkingAPI/SavePaidGuestParking", request);
        }

        public static Task<bool> ConsiderPaidGuestParkingSession(List<int> parkingSessionIds)
        {
            // The id list itself is the JSON body and is sent as a bare array.
            return DoPostAsync<List<int>, bool>("api/GuestParkingAPI/ConsiderPaidGuestParkingSession", parkingSessionIds);
        }

        #endregion

        #region History and payments

        public static Task<ObservableCollection<ParkingSessionHistoryResponse>> AsyncParkingSessionHistory(LoginRequestModal request)
        {
            // Deserialized straight into an ObservableCollection, so the reply can be bound as it
            // is. It is null on an error status.
            return DoPostAsync<LoginRequestModal, ObservableCollection<ParkingSessionHistoryResponse>>("api/HomeAPI/ParkingSessionHistory", request);
        }

        public static Task<List<GetUserCardResponse>> AsyncRetriveSavedCard(LoginRequestModal request)
        {
            return DoPostAsync<LoginRequestModal, List<GetUserCardResponse>>("api/HomeAPI/GetUserCards", request);
        }

        public static Task<SuccessResponse> AsyncEditUserCardDetails(EditUserCardDetailsRequestModal request)
        {
            return DoPostAsync<EditUserCardDetailsRequestModal, SuccessResponse>("api/HomeAPI/EditUserCardDetails", request);
        }

        public static Task<GetTransactionIdResponse> AsyncGetTransactionId(LoginRequestModal request)
        {
            return DoPostAsync<LoginRequestModal, GetTransactionIdResponse>("api/HomeAPI/GetTransactionId", request);
        }

        public static Task<GetTransactionIdResponse> AsyncGetPaymentTransactionId(PaymentRequestModel request)
        {
            return DoPostAsync<PaymentRequestModel, GetTransactionIdResponse>("api/HomeAPI/GetPaymentTransactionId", request);
        }

        public static Task<ReisterCardResponse> AsyncRegisterSaveCard(RegisterCardRequest request)
        {
            return DoPostAsync<RegisterCardRequest, ReisterCardResponse>("api/HomeAPI/RegisterCard", request);
        }

        public static Task<SuccessResponse> AsyncProcessNetsPayment(RegisterCardRequest request)
        {
            return DoPostAsync<RegisterCardRequest, SuccessResponse>("api/HomeAPI/ProcessNetsPayment", request);
        }

        public static Task<SuccessResponse> AsyncPayNow(NetsPayRequest request)
        {
            // Uses the HomeAPI PayNow endpoint, while Charging.AsyncPayNow posts the same request
            // type to the charging one.
            return DoPostAsync<NetsPayRequest, SuccessResponse>("api/HomeAPI/PayNow", request);
        }

        public static Task<GetVippsTransactionResponse> AsyncGetVippsTransactionURL(PaymentRequestModel request)
        {
            return DoPostAsync<PaymentRequestModel, GetVippsTransactionResponse>("api/HomeAPI/GetVippsTransactionUrl", request);
        }

        public static Task<SuccessResponse> AsyncConfirmVippsPayment(string orderId)
        {
            // The order id is serialized as a JSON string literal, so the body is the quoted id
            // rather than an object.
            return DoPostAsync<string, SuccessResponse>("api/HomeAPI/ConfirmVippsPayment", orderId);
        }

        #endregion
    }
}
