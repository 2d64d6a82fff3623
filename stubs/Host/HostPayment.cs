// Stands in for the Android head's PaymentImplemention, which opens the Nets card form (a billing service). The
// stand-in only records what the app asked the form for: it saves no card and takes no payment. The form's return
// (the view model's PaymentSucessHandler / SuccessfulPayment / PaymentFailedHandler) is a test's own call.
using System.Collections.Generic;
using SelriTor.APIServices.APIModels;
using SelriTor.Dependency;

namespace SelriTor.Headless
{
    // One opening of the card form: the transaction id and view model name it was given, and the payment for a new card.
    public class CardForm
    {
        public string TransactionId { get; set; }
        public string ClassName { get; set; }
        public PaymentRequestModel Payment { get; set; }
    }

    public class HostPayment : IPayment
    {
        // Every opening of the card form since Host.Init, in order.
        public List<CardForm> Opened { get; } = new List<CardForm>();

        public void OpenSaveActivity(string transactionId, string className)
        {
            lock (Opened)
                Opened.Add(new CardForm { TransactionId = transactionId, ClassName = className });
        }

        public void PaywithSavedCard()
        {
        }

        public void PayNewCard(string transactionID, PaymentRequestModel paymentRequest)
        {
            lock (Opened)
                Opened.Add(new CardForm { TransactionId = transactionID, Payment = paymentRequest });
        }
    }
}
