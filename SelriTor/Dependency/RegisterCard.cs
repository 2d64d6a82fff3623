/*
 * Sends a transaction ID to SelriTorService, either to register a saved card or to process a
 * payment, with the response code fixed to "OK".
 */
using System;
using System.Threading.Tasks;
using SelriTor.APIServices;
using SelriTor.APIServices.APIModels;

namespace SelriTor.Dependency
{
    public class RegisterCard 
    {
        /// <summary>
        /// Both methods await the service call and return its response unchanged, and any exception
        /// from the service reaches the caller.
        /// </summary>
        public async Task<ReisterCardResponse> RegisterSaveCard(string transactionID)
        {
            return await SelriTorService.AsyncRegisterSaveCard(new RegisterCardRequest() { TransactionId = transactionID, ResponseCode = "OK" });
        }

        public async Task<SuccessResponse> ProcessNetsPayment(string transactionID)
        {
            return await SelriTorService.AsyncProcessNetsPayment(new RegisterCardRequest() { TransactionId = transactionID, ResponseCode = "OK" });
        }



    }
}
