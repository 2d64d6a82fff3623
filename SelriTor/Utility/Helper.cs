using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using SelriTor.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.Utility
{
    /// <summary>
    /// App-wide helpers: the stored preferences, the network check, the error sink, the input
    /// rules and the ids of the signed-in user.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Set from the stored login response at start and after login.
        /// </summary>
        public static string LoginUserId { get; set; }
        public static string LoginUserRoleId { get; set; }

        /// <summary>
        /// Agreement type names by agreement type id.
        /// </summary>
        static readonly Dictionary<int, string> agreementNames = new Dictionary<int, string>()
        {
            { 1, "Company parking" },
            { 2, "Company prepaid parking" },
            { 3, "Employee" },
            { 4, "Company parking hourly" },
            { 7, "Company parking car" },
            { 8, "Company parking misc" },
            { 14, "Rental" }
        };

        /// <summary>
        /// Returns the stored value of the key ("UserData" holds the login response as JSON,
        /// "LangSelection" the culture name), or an empty string when nothing is stored (callers
        /// deserialize it unchecked at first start, which then gives null).
        /// </summary>
        public static string GetUserData(string key)
        {
            return Preferences.Get(key, string.Empty);
        }

        /// <summary>
        /// Stores the value under the key. A null value removes the key.
        /// </summary>
        public static void AddPreferencesData(string key, string value)
        {
            if (value == null)
            {
                Preferences.Remove(key);
            }
            else
            {
                Preferences.Set(key, value);
            }
        }

        public static bool IsNetworkAvailablity()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Logs the exception; callers catch and pass it here so it never reaches the UI.
        /// </summary>
        public static void GlobalErrorTrashing(this Exception ex)
        {
            Debug.WriteLine(ex?.ToString());
        }

        /// <summary>
        /// Shows the message in an alert on the main page. Not awaited by callers.
        /// </summary>
        public static void DisplayAlert(string message)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(string.Empty, message, SelriTorResource.Ok);
            });
        }

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// A phone number is 8 to 15 digits, optionally led by '+', with the dashes the phone
        /// entries type between them ("123-456-7890").
        /// </summary>
        public static bool IsPhoneValue(string phone)
        {
            if (string.IsNullOrEmpty(phone))
            {
                return false;
            }
            return Regex.IsMatch(phone, @"^\+?([0-9]-?){7,14}[0-9]$");
        }

        /// <summary>
        /// A password has at least 8 characters, with an upper-case letter, a lower-case letter
        /// and a digit.
        /// </summary>
        public static bool IsValidPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }
            return password.Length >= 8
                && Regex.IsMatch(password, "[A-Z]")
                && Regex.IsMatch(password, "[a-z]")
                && Regex.IsMatch(password, "[0-9]");
        }

        public static string GetAgreementName(int agreementId)
        {
            return agreementNames.TryGetValue(agreementId, out string name) ? name : string.Empty;
        }

        /// <summary>
        /// The date with the month written out in the app's language, e.g. "05 March 2024".
        /// </summary>
        public static string ReturnDateInMonthName(DateTime date)
        {
            return date.ToString("dd MMMM yyyy", LocalizationResourceManager.Instance.CurrentCulture);
        }
    }
}
