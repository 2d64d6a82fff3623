/*
 * Represents a group of zones for display: identity and audit fields, name, distance and address
 * text, rent-space counts and flags, a list of ZoneDetailModel items, a list of
 * RentingSpaceProdcutModel items, button captions, three colors and three commands. Setters for
 * RentSpaceLeft, TotalRentSpace, HasActiveRentSpaceLeft, SpecialAccess and the colors notify only
 * on a changed value. The remaining setters with backing fields notify on every assignment. Id,
 * IsActive, IsZoneAsZoneGroup, CreatedBy and CreatedDate are auto-properties that never raise a
 * notification. Notifications are routed through the PropertyChanged event declared in this class.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTor.Models
{
    public class ZoneGroupModel : BindableObject, System.ComponentModel.INotifyPropertyChanged
    {
        public int Id { get; set; }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private string distance;
        public string Distance
        {
            get { return distance; }
            set
            {
                distance = value;
                OnPropertyChanged("Distance");
            }
        }

        /// <summary>
        /// RentSpaceLeft and TotalRentSpace are independent fields. No code here keeps
        /// RentSpaceLeft within 0 to TotalRentSpace or derives HasActiveRentSpaceLeft from it, so
        /// callers set all three.
        /// </summary>
        private int rentSpaceLeft;
        public int RentSpaceLeft
        {
            get { return rentSpaceLeft; }
            set
            {
                if (rentSpaceLeft != value)
                {
                    rentSpaceLeft = value;
                    OnPropertyChanged("RentSpaceLeft");
                }
            }
        }

        private bool hasActiveRentSpaceLeft;
        public bool HasActiveRentSpaceLeft
        {
            get { return hasActiveRentSpaceLeft; }
            set
            {
                if (hasActiveRentSpaceLeft != value)
                {
                    hasActiveRentSpaceLeft = value;
                    OnPropertyChanged("HasActiveRentSpaceLeft");
                }
            }
        }

        private bool specialAccess;
        public bool SpecialAccess
        {
            get { return specialAccess; }
            set
            {
                if (specialAccess != value)
                {
                    specialAccess = value;
                    OnPropertyChanged("SpecialAccess");
                }
            }
        }

        private int totalRentSpace;
        public int TotalRentSpace
        {
            get { return totalRentSpace; }
            set
            {
                if (totalRentSpace != value)
                {
                    totalRentSpace = value;
                    OnPropertyChanged("TotalRentSpace");
                }
            }
        }

        public bool IsActive { get; set; }
        public bool IsZoneAsZoneGroup { get; set; }
        /// <summary>
        /// CreatedBy and CreatedDate hold their type defaults until assigned, and changing them
        /// never notifies bindings.
        /// </summary>
        public System.Guid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        private List<ZoneDetailModel> zoneList;
        /// <summary>
        /// Assigning the list always raises ZoneList, even for the same instance. Adding or
        /// removing ZoneDetailModel items in place raises nothing, because List&lt;T&gt; reports no
        /// collection changes.
        /// </summary>
        public List<ZoneDetailModel> ZoneList
        {
            get => zoneList;
            set
            {
                zoneList = value;
                OnPropertyChanged("ZoneList");
            }
        }

        private List<RentingSpaceProdcutModel> productList;

        /// <summary>
        /// The same rule as ZoneList applies: only assigning a list raises ProductList, and
        /// in-place edits to the list are not reported.
        /// </summary>
        public List<RentingSpaceProdcutModel> ProductList
        {
            get => productList;
            set
            {
                productList = value;
                OnPropertyChanged("ProductList");
            }
        }

        /// <summary>
        /// GoToProductListPage and EnlistAllZones accept any ICommand. GoToGoogleMap below is typed
        /// as Command, so it accepts only Command or a subclass of it.
        /// </summary>
        private System.Windows.Input.ICommand goToProductListPage;
        public System.Windows.Input.ICommand GoToProductListPage
        {
            get => goToProductListPage;
            set
            {
                goToProductListPage = value;
                OnPropertyChanged("GoToProductListPage");
            }
        }

        private System.Windows.Input.ICommand enlistAllZones;
        public System.Windows.Input.ICommand EnlistAllZones
        {
            get => enlistAllZones;
            set
            {
                enlistAllZones = value;
                OnPropertyChanged("EnlistAllZones");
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
        /// HasCoordinates is set on its own. Nothing in this class derives it from Address or from
        /// the zones in ZoneList.
        /// </summary>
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
        /// The three color strings notify only when the value changes. String inequality compares
        /// contents, so reassigning an equal string raises no event.
        /// </summary>
        private string primaryColor;
        private string secondaryColor;
        private string backgroundColor;

        public string PrimaryColor
        {
            get => primaryColor;
            set
            {
                if (primaryColor != value)
                {
                    primaryColor = value;
                    OnPropertyChanged("PrimaryColor");
                }
            }
        }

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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the PropertyChanged event declared just above and does not call the base method.
        /// Since the class names INotifyPropertyChanged in its base list, subscribers through that
        /// interface receive this event. With no subscribers, PropertyChanged is null and the call
        /// does nothing.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
    }
}
