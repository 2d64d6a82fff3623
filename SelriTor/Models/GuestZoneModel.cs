/*
 * Describes a guest parking zone for data binding: each setter stores the value, then raises
 * PropertyChanged with the matching property name so bound views refresh.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SelriTor.Models
{
    public class GuestZoneModel : BindableObject
    {
        #region Variable
        private string zoneName;
        private bool paidGuestParkingAllowed;
        private ObservableCollection<GuestParkingModel> parkings;
        #endregion
        public string ZoneName
        {
            get { return zoneName; }
            set
            {
                zoneName = value;
                OnPropertyChanged("ZoneName");
            }
        }
        public bool PaidGuestParkingAllowed
        {
            get { return paidGuestParkingAllowed; }
            set
            {
                paidGuestParkingAllowed = value;
                OnPropertyChanged("PaidGuestParkingAllowed");
            }
        }
        /// <summary>
        /// Assigning a new collection notifies bindings here; items added to or removed from it are
        /// reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<GuestParkingModel> Parkings
        {
            get { return parkings; }
            set
            {
                parkings = value;
                OnPropertyChanged("Parkings");
            }
        }
    }
}
