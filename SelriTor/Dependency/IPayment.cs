using SelriTor.APIServices.APIModels;

namespace SelriTor.Dependency
{
    /// <summary>
    /// The platform's card payment screen, reached through DependencyService. className names the view
    /// model the result is handed back to.
    /// </summary>
    public interface IPayment
    {
        void OpenSaveActivity(string transactionId, string className);

        void PaywithSavedCard();

        void PayNewCard(string transactionID, PaymentRequestModel paymentRequest);
    }
}
