using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One saved payment card (or the "new card" / Vipps entries) in a card list. The check marks
    /// are switched while the list is shown, so those two raise PropertyChanged.
    /// </summary>
    public class SavedCardModel : BindableObject
    {
        private bool isVisibleCheck;
        private bool isVisibleUnCheck;

        public string CardID { get; set; }
        public string CardNumber { get; set; }
        public string CardImage { get; set; }
        public string CardBussinessCategory { get; set; }
        public string CardExpirationDate { get; set; }
        public string CardType { get; set; }
        public string MyPrCardImageoperty { get; set; }
        public bool IsVisibleDefault { get; set; }
        public ICommand CheckCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand SetAsDefaultCommand { get; set; }

        public bool IsVisibleCheck
        {
            get { return isVisibleCheck; }
            set
            {
                isVisibleCheck = value;
                OnPropertyChanged("IsVisibleCheck");
            }
        }

        public bool IsVisibleUnCheck
        {
            get { return isVisibleUnCheck; }
            set
            {
                isVisibleUnCheck = value;
                OnPropertyChanged("IsVisibleUnCheck");
            }
        }
    }
}
