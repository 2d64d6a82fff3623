/*
 * Implements the shared IPayment interface on Android by handing save-card and new-card requests
 * to the static MainActivity instance; exceptions go to Helper.GlobalErrorTrashing rather than
 * back to the caller.
 */
using System;
using SelriTor.APIServices.APIModels;
using SelriTor.Dependency;
using SelriTor.Utility;
namespace SelriTor.Droid
{
    public class PaymentImplemention : IPayment
    {
        public void OpenSaveActivity(string transactionId,string className)
        {

         
            try
            {
                // Needs MainActivity.mainActivity to be set already; a null instance throws here
                // and is caught below.
                MainActivity.mainActivity.OnsaveCard(transactionId, className);
 
            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }

        }

        public void PaywithSavedCard()
        {
         
        }

        public void PayNewCard(string transactionID,PaymentRequestModel paymentRequest)
        { 
            try
            {
                MainActivity.mainActivity.PayNewCard(transactionID, paymentRequest);


            }
            catch (Exception e)
            {
                Helper.GlobalErrorTrashing(e);
            }

        }
    }

}
