using System.Collections.Generic;
using System.Threading.Tasks;
using SelriTor.APIServices.APIModels;

namespace SelriTor.APIServices
{
    public static partial class SelriTorService
    {
        #region Sign up, profile and roles

        /// <summary>
        /// Creates the account. The reply's success tells whether it was made; the user then signs
        /// in on the login page.
        /// </summary>
        public static Task<SignUpResponse> DoSignUp(UpdateUserRequest request)
        {
            return DoPostAsync<UpdateUserRequest, SignUpResponse>("api/HomeAPI/SignUp", request);
        }

        /// <summary>
        /// Saves the profile of the user named in request.userDashboardApiRequest and answers with
        /// the profile as stored.
        /// </summary>
        public static Task<UpdateUserResponse> UpdateUser(UpdateUserRequest request)
        {
            return DoPostAsync<UpdateUserRequest, UpdateUserResponse>("api/HomeAPI/UpdateUser", request);
        }

        /// <summary>
        /// The roles the user can sign in as; roleId is the login user role id sent with each call.
        /// </summary>
        public static Task<List<UserRoles>> GetUserRoles(UserDashboardApiRequest request)
        {
            return DoPostAsync<UserDashboardApiRequest, List<UserRoles>>("api/HomeAPI/GetUserRoles", request);
        }

        /// <summary>
        /// Which menu entries the user's current role may use.
        /// </summary>
        public static Task<MenuOptionsModel> GetMenuOptions(UserDashboardApiRequest request)
        {
            return DoPostAsync<UserDashboardApiRequest, MenuOptionsModel>("api/HomeAPI/GetMenuOptions", request);
        }

        #endregion
    }
}
