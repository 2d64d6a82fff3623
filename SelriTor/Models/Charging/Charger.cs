/*
 * Holds one charger's display data for Xamarin.Forms binding: identifiers, code, availability,
 * plug type, capacity, three colour strings and a navigation command. Each notifying setter stores
 * the new value and then raises PropertyChanged with its own name through the overridden
 * OnPropertyChanged. That override fires the class's own event rather than the inherited one.
 * Because the class lists INotifyPropertyChanged again, listeners that subscribe through that
 * interface get this event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models.Charging
{
    public class Charger : BindableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Raises a change on every assignment, even when the same command is set again, unlike the
        /// other setters, which skip equal values.
        /// </summary>
        public ICommand GoToChargerStartPage { get => goToChargerStartPage; set { goToChargerStartPage = value; OnPropertyChanged(); } }

        private ICommand goToChargerStartPage;

        /// <summary>
        /// Private auto-property used only as the backing store for ZoneId.
        /// </summary>
        private int zoneId { get; set; }
        public int ZoneId
        {
            get { return zoneId; }
            set
            {
                if (zoneId != value)
                {
                    zoneId = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Id and GroupId are plain auto-properties, so changing them raises no PropertyChanged.
        /// </summary>
        public int Id { get; set; }
        public int GroupId { get; set; }

        private string code;
        public string Code
        {
            get { return code; }
            set
            {
                // String inequality compares by value, so a new string with the same characters
                // raises nothing, while going from null to an empty string, or back, does raise.
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged();
                }
            }
        }
        private string groupCode;
        public string GroupCode
        {
            get { return groupCode; }
            set
            {
                if(groupCode != value)
                {
                    groupCode = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool isAvailable;
        public bool IsAvailable
        {
            get { return isAvailable; }
            set
            {
                if (isAvailable != value)
                {
                    isAvailable = value;
                    OnPropertyChanged();
                }
            }
        }

        private string plugTypeName;
        public string PlugTypeName
        {
            get { return plugTypeName; }
            set
            {
                if(plugTypeName != value)
                {
                    plugTypeName = value;
                    OnPropertyChanged();
                }
            }
        }

        private string plugTypeIcon;
        public string PlugTypeIcon
        {
            get { return plugTypeIcon; }
            set
            {
                if (plugTypeIcon != value)
                {
                    plugTypeIcon = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Stored as text with no numeric check, so "22" and "22.0" count as different values and
        /// both raise a change.
        /// </summary>
        private string kWCapacity;
        public string KWCapacity
        {
            get { return kWCapacity; }
            set
            {
                if(kWCapacity != value)
                {
                    kWCapacity = value;
                    OnPropertyChanged();
                }
            }
        }

        private string primaryColor;
        public string PrimaryColor
        {
            get { return primaryColor; }
            set
            {
                if (primaryColor != value)
                {
                    primaryColor = value;
                    OnPropertyChanged();
                }
            }
        }


        private string secondaryColor;
        public string SecondaryColor
        {
            get { return secondaryColor; }
            set
            {
                if (secondaryColor != value)
                {
                    secondaryColor = value;
                    OnPropertyChanged();
                }
            }
        }

        private string tertiaryColor;
        public string TertiaryColor
        {
            get { return tertiaryColor; }
            set
            {
                if (tertiaryColor != value)
                {
                    tertiaryColor = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Hides the inherited event; since INotifyPropertyChanged is re-listed on the class, the
        /// interface maps to this event.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does not call the base method, so the inherited event is not raised here;
        /// CallerMemberName supplies the caller's name, e.g. "Code" from the Code setter, and ?.
        /// skips the call when nothing is subscribed.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
