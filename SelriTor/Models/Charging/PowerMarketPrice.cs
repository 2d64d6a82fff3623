/*
 * Holds one power market price for a region over the span from FromTime to ToTime. Each property
 * raises PropertyChanged through the same hidden-event pattern used by Charger and ChargerGroup.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SelriTor.Models.Charging
{
    public class PowerMarketPrice : BindableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Private auto-property acting as the backing store for Id; unlike the identifiers in
        /// Charger and ChargerGroup, Id notifies when it changes.
        /// </summary>
        private int id { get; set; }
        public int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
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

        private decimal priceNok;
        public decimal PriceNok
        {
            get { return priceNok; }
            set
            {
                if (priceNok != value)
                {
                    priceNok = value;
                    OnPropertyChanged();
                }
            }
        }

        private DateTime fromTime;
        public DateTime FromTime
        {
            get { return fromTime; }
            set
            {
                // DateTime equality compares ticks only, not Kind, so a UTC value and a local
                // value with the same ticks count as equal and raise nothing.
                if (fromTime != value)
                {
                    fromTime = value;
                    OnPropertyChanged();
                }
            }
        }

        private DateTime toTime;
        public DateTime ToTime
        {
            get { return toTime; }
            set
            {
                if (toTime != value)
                {
                    toTime = value;
                    OnPropertyChanged();
                }
            }
        }

        public new event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only this class's event, with names such as "PriceNok" supplied by
        /// CallerMemberName.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
