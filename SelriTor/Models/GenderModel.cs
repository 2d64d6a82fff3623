/*
 * Pairs a numeric gender id with its text label.
 */
namespace SelriTor.Models
{
    public class GenderModel
    {
        public int GenderId { get; set; }
        public string Gender { get; set; }
    }
}
