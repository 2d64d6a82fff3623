using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// Derives from BindableObject yet lists INotifyPropertyChanged again itself, so the
    /// interface's PropertyChanged maps to the event declared at the end of the class rather than
    /// to the base class's event.
    /// </summary>
    public class AgreementVehicleModel : BindableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// The Email setter only stores the value and raises no PropertyChanged, so a bound view
        /// keeps whatever Email held when it last read it.
        /// </summary>
        string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;

            }
        }
        /// <summary>
        /// The plain auto-properties from here on raise no notification; only Priority,
        /// PriorityUpdateSuccess, ActiveFrom, ActiveTo and EditVehicle tell bindings that they
        /// changed.
        /// </summary>
        public int Id { get; set; }

        public int VehicleId { get; set; }

        public string PlateNumber { get; set; }

        public int AgreementId { get; set; }

        public string AgreementName { get; set; }

        public string MakeofVehicle { get; set; }
        public int AgreementDetailId { get; set; }

        public int? ParentAgreementDetailId { get; set; }
        public int? CarLimit { get; set; }

        public string CarLimitText { get; set; }

        public int? ParentCarsLimit { get; set; }

        public int? AgreementMappingId { get; set; }

        public string Name { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Comment { get; set; }

        public bool ShowComment { get; set; }

        public string Zone { get; set; }

        public int ZoneId { get; set; }

        public bool IsActive { get; set; }

        public Guid? CreatedBy { get; set; }

        public Guid? UserId { get; set; }

        public DateTime? CreatedDate { get; set; }

        public int AciveParking { get; set; }

        private int _priority;

        public int Priority
        {
            get { return _priority; }
            set
            {
                // Raises PropertyChanged only on a real change: setting Priority from 3 to 3 fires
                // nothing. The name is passed as a literal, so renaming the property means
                // updating the string too.
                if (_priority != value)
                {
                    _priority = value;
                    OnPropertyChanged("Priority");
                }
            }
        }

        private bool _priorityUpdateSuccess = false;

        public bool PriorityUpdateSuccess
        {
            get { return _priorityUpdateSuccess; }
            set
            {
                if (_priorityUpdateSuccess != value)
                {
                    _priorityUpdateSuccess = value;
                    OnPropertyChanged("PriorityUpdateSuccess");
                }
            }
        }

        public bool ShowAgreementStats { get; set; }

        public bool ShowPriorityBar { get; set; }

        public bool HasFromDate { get; set; }
        public bool HasToDate { get; set; }
        public bool HasName { get; set; }


        private DateTime? _activeFrom;
        public DateTime? ActiveFrom
        {
            get { return _activeFrom; }
            set
            {
                // Uses lifted != on DateTime?, so null to null raises nothing while null to a date
                // does. ActiveFromString is a separate property and is not updated here.
                if (_activeFrom != value)
                {
                    _activeFrom = value;
                    OnPropertyChanged("ActiveFrom");
                }
            }
        }

        public string ActiveFromString { get; set; }

        private DateTime? _activeTo;
        public DateTime? ActiveTo
        {
            get { return _activeTo; }
            set
            {
                if (_activeTo != value)
                {
                    _activeTo = value;
                    OnPropertyChanged("ActiveTo");
                }
            }
        }

        public string ActiveToString { get; set; }



        public bool? IsPaid { get; set; }

        private ICommand _editVehicle;

        public ICommand EditVehicle
        {
            get { return _editVehicle; }
            set
            {
                // Unlike the other notifying setters, this one has no equality check and raises
                // even when the same command is assigned again.
                _editVehicle = value;
                OnPropertyChanged("EditVehicle");
            }
        }

        /// <summary>
        /// The new keyword hides BindableObject's PropertyChanged event; handlers that subscribe
        /// through INotifyPropertyChanged receive this one.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The base method is not called, so notifications routed through this override reach only
        /// the event above and never BindableObject's own event. With no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
