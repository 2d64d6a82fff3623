/*
 * Supplies a fixed list of licence plate countries for pickers, each entry built as code,
 * separator and name, and turns a chosen entry back into its bare code.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace SelriTor.Utility
{
    /// <summary>
    /// Country codes of licence plates, shown as "code - country".
    /// </summary>
    public static class LicensePlateHelper
    {
        const string Separator = " - ";

        static readonly string[] countries =
        {
            "N" + Separator + "Norway",
            "S" + Separator + "Sweden",
            "DK" + Separator + "Denmark",
            "FIN" + Separator + "Finland",
            "IS" + Separator + "Iceland",
            "D" + Separator + "Germany",
            "PL" + Separator + "Poland",
            "LT" + Separator + "Lithuania",
            "LV" + Separator + "Latvia",
            "EST" + Separator + "Estonia",
            "NL" + Separator + "Netherlands",
            "GB" + Separator + "United Kingdom"
        };

        public static ReadOnlyCollection<string> GetAllCountriesCodes()
        {
            // ToList copies the array, and the read-only wrapper stops callers from changing that
            // copy.
            return new ReadOnlyCollection<string>(countries.ToList());
        }

        public static string GetDefaultCountryPlate()
        {
            // Norway, because it is the first entry in the array.
            return countries[0];
        }

        /// <summary>
        /// "N - Norway" gives "N".
        /// </summary>
        public static string GetCountryCodeFromCodeWithName(string codeWithName)
        {
            var index = codeWithName.IndexOf(Separator);
            // The string is cut at the first separator. Text without a separator, such as a bare
            // code, comes back unchanged, and null input throws on IndexOf.
            return index < 0 ? codeWithName : codeWithName.Substring(0, index);
        }
    }
}
