/*
 * Holds the bindable state for one charging zone entry: a distance and name, two color strings, a
 * list of ChargerGroup items and a command. ZoneId and IsZoneActive are plain auto-properties, so
 * later changes to them are not reported to bindings.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelriTor.Models.Charging {

    #region Charger view model
    public class ChargerViewModel : BindableObject, System.ComponentModel.INotifyPropertyChanged {

        #region Fields
        private string distance;
        private string zoneName;
        private string headingColor;
        private string buttonColor;
        private List<ChargerGroup> chargerGroups;
        #endregion

        #region Properties
        /// <summary>
        /// Unlike the string and list setters below, this setter raises a notification on every
        /// assignment, even when the same command is assigned again.
        /// </summary>
        private System.Windows.Input.ICommand goToChargerListPage;
        public System.Windows.Input.ICommand GoToChargerListPage {
            get => goToChargerListPage;
            set {
                goToChargerListPage = value;
                OnPropertyChanged("GoToChargerListPage");
            }
        }

        public int ZoneId { get; set; }
        public bool IsZoneActive { get; set; }
        public string Distance { get => distance;
            set {
                if (distance != value) {
                    distance = value;
                    OnPropertyChanged("Distance");
                }
            }
        } 
        public string ZoneName { get => zoneName;
            set {
                if (zoneName != value) {
                    zoneName = value;
                    OnPropertyChanged("ZoneName");
                }
            } 
        }

        public string HeadingColor { get => headingColor;
            set {
                if (headingColor != value) {
                    headingColor = value;
                    OnPropertyChanged("HeadingColor");
                }
            }
        }

        public string ButtonColor { get => buttonColor;
            set {
                if (buttonColor != value) {
                    buttonColor = value;
                    OnPropertyChanged("ButtonColor");
                }
            }
        }

        /// <summary>
        /// The inequality check compares list references, so adding or removing items in the
        /// current list raises nothing. Only assigning another instance notifies.
        /// </summary>
        public List<ChargerGroup> ChargerGroups { get => chargerGroups;
            set {
                if (chargerGroups != value) {
                    chargerGroups = value;
                    OnPropertyChanged("ChargerGroups");
                }
            }
        }
        #endregion

        #region Property changed
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only the PropertyChanged event declared above and does not call the
        /// BindableObject base method. Because the class names INotifyPropertyChanged again in its
        /// base list, that interface's event maps to this declaration.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
    #endregion
}
