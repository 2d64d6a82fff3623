using System.Net;
using System.Text.RegularExpressions;

namespace SelriTor.Utility
{
    public static class HtmlConverter
    {
        /// <summary>
        /// Turns HTML into plain text: line breaks and paragraph ends become new lines, other tags
        /// are dropped and entities decoded.
        /// </summary>
        public static string HtmlToString(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            var text = Regex.Replace(html, @"<\s*br\s*/?\s*>|<\s*/\s*(p|div|li)\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
