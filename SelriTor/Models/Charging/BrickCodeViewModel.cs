using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models.Charging
{
    /// <summary>
    /// One charging tag (RFID brick) of the user in the session filter. IsChecked is switched
    /// while the filter is shown, so it raises PropertyChanged.
    /// </summary>
    public class BrickCodeViewModel : BindableObject
    {
        private bool isChecked;

        public int Id { get; set; }
        public string Comment { get; set; }
        public string SerialNumber { get; set; }
        public ICommand CheckBrickTag { get; set; }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
    }
}
