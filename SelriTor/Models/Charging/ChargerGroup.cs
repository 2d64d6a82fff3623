/*
 * Describes a group of chargers as the UI shows it. It holds pricing terms (price, start price,
 * market pricing, surcharge, reserve price, power region, monthly agreement) and display state
 * (index, enabled flag, side bars, colours, availability text). It also holds the member Charger
 * list and a list of PowerMarketPrice entries. It uses the same notifying pattern as Charger: each
 * setter compares with the stored value, assigns it, then raises this class's own PropertyChanged.
 * The collections are plain List values, so only assigning a different list instance notifies
 * listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SelriTor.Models.Charging
{
    public class ChargerGroup : BindableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Id and ZoneId are auto-properties with no notification; a bound view sees a change to
        /// them only when it reads them again for some other reason.
        /// </summary>
        public int Id { get; set; }
        public int ZoneId { get; set; }
        /// <summary>
        /// A public field, not a property: assigning it runs no setter and raises no
        /// PropertyChanged.
        /// </summary>
        public decimal ReservePrice;

        private bool isPriceAsMarket;
        public bool IsPriceAsMarket
        {
            get { return isPriceAsMarket; }
            set
            {
                if (isPriceAsMarket != value)
                {
                    isPriceAsMarket = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The lifted != treats null and 0 as different, so going from null to 0 raises a change,
        /// while null to null or 2 to 2 raises nothing.
        /// </summary>
        private decimal? surcharge;
        public decimal? Surcharge
        {
            get { return surcharge; }
            set
            {
                if (surcharge != value)
                {
                    surcharge = value;
                    OnPropertyChanged();
                }
            }
        }

        private string powerRegion;
        public string PowerRegion
        {
            get { return powerRegion; }
            set
            {
                if (powerRegion != value)
                {
                    powerRegion = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool isChargingPriceAgreementMonthly;
        public bool IsChargingPriceAgreementMonthly
        {
            get { return isChargingPriceAgreementMonthly; }
            set
            {
                if (isChargingPriceAgreementMonthly != value)
                {
                    isChargingPriceAgreementMonthly = value;
                    OnPropertyChanged();
                }
            }
        }

        private int index;
        public int Index
        {
            get { return index; }
            set
            {
                if (index != value)
                {
                    index = value;
                    OnPropertyChanged();
                }
            }
        }

        private string code;
        public string Code
        {
            get { return code; }
            set
            {
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale: with price 1.0, setting 1.00 compares equal, raises
        /// nothing and keeps the stored 1.0, so text formatted from it still shows one decimal
        /// place.
        /// </summary>
        private decimal price;
        public decimal Price
        {
            get { return price; }
            set
            {
                if (price != value)
                {
                    price = value;
                    OnPropertyChanged();
                }
            }
        }

        private decimal startPrice;
        public decimal StartPrice
        {
            get { return startPrice; }
            set
            {
                if (startPrice != value)
                {
                    startPrice = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    OnPropertyChanged();
                }
            }
        }

        private string chargerTypeName;
        public string ChargerTypeName
        {
            get { return chargerTypeName; }
            set
            {
                if(chargerTypeName != value)
                {
                    chargerTypeName = value;
                    OnPropertyChanged();
                }
            }
        }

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

        /// <summary>
        /// ShowLeftBar and ShowRightBar are independent flags; nothing in this class ties them to
        /// Index or to each other.
        /// </summary>
        private bool showLeftBar;
        public bool ShowLeftBar
        {
            get { return showLeftBar; }
            set
            {
                if (showLeftBar != value)
                {
                    showLeftBar = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool showRightBar;
        public bool ShowRightBar
        {
            get { return showRightBar; }
            set
            {
                if (showRightBar != value)
                {
                    showRightBar = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Free text kept separately from the IsAvailable flag below; neither setter updates the
        /// other, so whoever sets them must keep the two consistent.
        /// </summary>
        private string chargerAvailability;
        public string ChargerAvailability
        {
            get { return chargerAvailability; }
            set
            {
                if (chargerAvailability != value)
                {
                    chargerAvailability = value;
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

        /// <summary>
        /// Compared by reference: adding or removing chargers inside the same list, or assigning
        /// the same list again, raises nothing, so views bound to Chargers refresh only when a
        /// different List instance is assigned.
        /// </summary>
        private List<Charger> chargers;
        public List<Charger> Chargers
        {
            get
            {
                return chargers;
            }

            set
            {
                if (chargers != value)
                {
                    chargers = value;
                    // Passes the name explicitly, which yields the same "Chargers" that
                    // CallerMemberName would supply.
                    OnPropertyChanged(nameof(Chargers));
                }
            }
        }

        /// <summary>
        /// Same reference rule as Chargers; this class does not filter the entries by the group's
        /// own PowerRegion.
        /// </summary>
        private List<PowerMarketPrice> powerPrices;
        public List<PowerMarketPrice> PowerPrices
        {
            get { return powerPrices; }
            set
            {
                if (powerPrices != value)
                {
                    powerPrices = value; 
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Same hiding pattern as in Charger: this event, not the one from BindableObject, is what
        /// the re-listed interface exposes.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only the event above and skips the base handling in BindableObject.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
