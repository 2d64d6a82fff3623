/*
 * Holds a user profile as carried in LoginResponse.data: names, role and parent ids, audit dates
 * and authors, address details, and identity fields such as normalized name and email,
 * confirmation flags, lockout settings and a failed-access counter.
 */
using System;

namespace SelriTor.APIServices.APIModels
{
    public class UserData
    {
        public string firstName { get; set; }

        public string lastName { get; set; }

        public string roleId { get; set; }

        public string roleName { get; set; }

        public string parentId { get; set; }

        /// <summary>
        /// The three audit dates are nullable, so absent values stay null rather than
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime? updatedDate { get; set; }

        public System.DateTime? modifiedDate { get; set; }

        public System.DateTime? createdDate { get; set; }

        public string createdBy { get; set; }

        public string modifiedBy { get; set; }

        public bool isActive { get; set; }

        public string address { get; set; }

        public string city { get; set; }

        public string zipcode { get; set; }

        public string gender { get; set; }

        public string id { get; set; }

        public string userName { get; set; }

        public string normalizedUserName { get; set; }

        public string email { get; set; }

        public string normalizedEmail { get; set; }

        public bool emailConfirmed { get; set; }

        public string passwordHash { get; set; }

        public string securityStamp { get; set; }

        public string concurrencyStamp { get; set; }

        public string phoneNumber { get; set; }

        public bool phoneNumberConfirmed { get; set; }

        public bool twoFactorEnabled { get; set; }

        /// <summary>
        /// A string rather than a date, so comparing it with the current time needs parsing first.
        /// </summary>
        public string lockoutEnd { get; set; }

        public bool lockoutEnabled { get; set; }

        public bool hasUser { get; set; }

        public bool hasCompanyUser { get; set; }

        public int accessFailedCount { get; set; }

        /// <summary>
        /// Same name and type as LoginResponse.accessTokenExpirationTime, but a separate field that
        /// nothing here copies across.
        /// </summary>
        public int accessTokenExpirationTime { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so it holds DateTime.MinValue until something sets it.
        /// </summary>
        public DateTime APICallTime { get; set; }
    }
}
