namespace SelriTor.Dependency
{
    /// <summary>
    /// What the platform's card payment screen reports back to the view model that opened it.
    /// </summary>
    public interface IReturnPaymentHandler
    {
        void PaymentSucessHandler(string transactionId);

        void PaymentFailedHandler();

        void SuccessfulPayment(string transactionId);
    }
}
