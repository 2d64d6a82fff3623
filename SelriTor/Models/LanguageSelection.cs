/*
 * Pairs a language id string with its value for selection.
 */
namespace SelriTor.Models
{
    public class LanguageSelection
    {
        public string LangId { get; set; }
        public string LangValue { get; set; }
    }
}
