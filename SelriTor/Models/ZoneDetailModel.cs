/*
 * Carries the display state for a single zone: identifiers and position flags, name, address,
 * coordinate strings, a numeric distance, two button captions, an optional capacity, four color
 * strings and two commands. Each property with a backing field raises PropertyChanged from its
 * setter. The color setters do so only when the value differs, while the rest notify on every
 * assignment. ZoneId, ZoneGroupId, Index and IsLastIndex are auto-properties, so changes to them
 * after binding are not reported. Change events travel through the PropertyChanged event declared
 * in this class, not the one inherited from BindableObject.
 */
using System;
using SelriTor.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.Models
{
    public class ZoneDetailModel : BindableObject, System.ComponentModel.INotifyPropertyChanged
    {
        public string ZoneId { get; set; }
        public int ZoneGroupId { get; set; }
        /// <summary>
        /// Index and IsLastIndex are stored as given. Nothing in this class keeps IsLastIndex
        /// consistent with Index or with the size of any list.
        /// </summary>
        public int Index { get; set; }
        public bool IsLastIndex { get; set; }

        private string zoneName;

        public string ZoneName
        {
            get => zoneName;
            set
            {
                zoneName = value;
                OnPropertyChanged("ZoneName");
            }
        }

        private string address;
        public string Address
        {
            get => address;
            set
            {
                address = value;
                OnPropertyChanged("Address");
            }
        }

        /// <summary>
        /// Coordinates are kept as strings, and HasCoordinates is a separate flag. Setting Latitude
        /// or Longitude does not update HasCoordinates, so whoever fills this object must keep them
        /// in step.
        /// </summary>
        private string latitude;
        public string Latitude
        {
            get => latitude;
            set
            {
                latitude = value;
                OnPropertyChanged("Latitude");
            }
        }

        private string longitude;
        public string Longitude
        {
            get => longitude;
            set
            {
                longitude = value;
                OnPropertyChanged("Longitude");
            }
        }

        private bool hasCoordinates;
        public bool HasCoordinates
        {
            get => hasCoordinates;
            set
            {
                hasCoordinates = value;
                OnPropertyChanged("HasCoordinates");
            }
        }

        /// <summary>
        /// Distance is a double here, unlike the string Distance on ZoneGroupModel and
        /// ChargerViewModel, so any unit or text formatting is left to the binding or the caller.
        /// </summary>
        private double distance;

        public double Distance
        {
            get => distance;
            set
            {
                distance = value;
                OnPropertyChanged("Distance");
            }
        }

        private string buttonText1;

        public string ButtonText1
        {
            get => buttonText1;
            set
            {
                buttonText1 = value;
                OnPropertyChanged("ButtonText1");
            }
        }

        private string buttonText2;

        public string ButtonText2
        {
            get => buttonText2;
            set
            {
                buttonText2 = value;
                OnPropertyChanged("ButtonText2");
            }
        }

        /// <summary>
        /// Nullable, so null is a distinct state from 0, and a binding or converter reading this
        /// must handle both.
        /// </summary>
        private int? maxRentSpace;
        public int? MaxRentSpace
        {
            get => maxRentSpace;
            set
            {
                maxRentSpace = value;
                OnPropertyChanged("MaxRentSpace");
            }
        }

        private string primaryColor;
        public string PrimaryColor
        {
            get => primaryColor;
            set
            {
                // String inequality compares contents, so assigning an equal color string, even a
                // different instance, raises no event. The same holds for the three color setters
                // that follow.
                if (primaryColor != value)
                {
                    primaryColor = value;
                    OnPropertyChanged("PrimaryColor");
                }
            }
        }

        private string secondaryColor;
        public string SecondaryColor
        {
            get => secondaryColor;
            set
            {
                if (secondaryColor != value)
                {
                    secondaryColor = value;
                    OnPropertyChanged("SecondaryColor");
                }
            }
        }


        private string tertiaryColor;
        public string TertiaryColor
        {
            get => tertiaryColor;
            set
            {
                if (tertiaryColor != value)
                {
                    tertiaryColor = value;
                    OnPropertyChanged("TertiaryColor");
                }
            }
        }

        private string backgroundColor;
        public string BackgroundColor
        {
            get => backgroundColor;
            set
            {
                if (backgroundColor != value)
                {
                    backgroundColor = value;
                    OnPropertyChanged("BackgroundColor");
                }
            }
        }

        private Command goToGoogleMap;
        public Command GoToGoogleMap
        {
            get => goToGoogleMap;
            set
            {
                goToGoogleMap = value;
                OnPropertyChanged("GoToGoogleMap");
            }
        }

        private Command goToPurchaseParking;
        public Command GoToPurchaseParking
        {
            get => goToPurchaseParking;
            set
            {
                goToPurchaseParking = value;
                OnPropertyChanged("GoToPurchaseParking");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass names explicitly; CallerMemberName would supply the calling member's name
        /// only if this were called without an argument. No base call is made, so BindableObject's
        /// own notification path is not used here.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }
}
