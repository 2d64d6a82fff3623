/*
 * Same two fields as CommonResponse, success and message, in a separate type.
 */
namespace SelriTor.APIServices.APIModels
{
    public class NetsPaymentResponse
    {
        public bool success { get; set; }

        public string message { get; set; }
    }
}
