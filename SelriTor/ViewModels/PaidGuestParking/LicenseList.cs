/*
 * Holds one editable license-plate row for data binding: each setter except Index stores its
 * value, then raises PropertyChanged with that property's name so a bound view refreshes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SelriTor.ViewModels.PaidGuestParking
{
    public class LicenseList : INotifyPropertyChanged
    {
        private string licensePlate;
        private string comment;
        private bool isVisible;
        private List<string> suggestedLicensePlate;

        /// <summary>
        /// The suggestion list is stored by reference, so changing its contents later raises
        /// nothing; only assigning a new list notifies.
        /// </summary>
        public LicenseList(int index, List<string> licenseList)
        {
            Index = index;               
            SuggestedLicensePlate = licenseList;
        }
        /// <summary>
        /// Reassigning Index raises no change notification.
        /// </summary>
        public int Index { get; set; }
        public string LicensePlate
        {
            set
            {
                licensePlate = value;
                // No old-versus-new comparison is made, so assigning an equal value still
                // notifies.
                OnPropertyChanged("LicensePlate");
            }
            get { return licensePlate; }
        }
        public string Comment
        {
            set
            {
                comment = value;
                OnPropertyChanged("Comment");
            }
            get { return comment; }
        }
        public bool IsVisible
        {
            set
            {
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
            get { return isVisible; }
        }

        public List<string> SuggestedLicensePlate
        {
            set
            {
                suggestedLicensePlate = value;
                OnPropertyChanged("SuggestedLicensePlate");
            }
            get { return suggestedLicensePlate; }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass names explicitly; with none, CallerMemberName fills in the calling member's
        /// name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
