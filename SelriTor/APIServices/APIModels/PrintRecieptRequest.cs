/*
 * Identifies a receipt to print by an integer Id and a Hash string.
 */
namespace SelriTor.APIServices.APIModels
{
    public class PrintRecieptRequest
    {
        public int Id { get; set; }

        public string Hash { get; set; }
    }
}
