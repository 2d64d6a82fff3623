/*
 * Holds one agreement user's details for display. Almost all of them are plain auto-properties
 * that raise no change event, so they reach a view only if set before binding. Only Priority and
 * PriorityUpdateSuccess notify: each setter stores the value, then raises PropertyChanged through
 * BindableObject's OnPropertyChanged.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One user of a company agreement. Priority is bound two-way to a slider and
    /// PriorityUpdateSuccess is switched after a priority change, so those two raise
    /// PropertyChanged.
    /// </summary>
    public class AgreementUserModel : BindableObject
    {
        /// <summary>
        /// Backing fields of the two notifying properties. Code in this class that writes them
        /// directly raises nothing, so write through the properties.
        /// </summary>
        private int priority;
        private bool priorityUpdateSuccess;

        public string UserRoleId { get; set; }
        public string UserId { get; set; }
        public string PhoneNumber { get; set; }
        public string ParentId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool IsActive { get; set; }
        public int AgreementDetailId { get; set; }
        public int AgreementId { get; set; }
        public string AgreementName { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool HasName { get; set; }
        public string Comment { get; set; }
        public bool ShowComment { get; set; }
        public DateTime? ActiveFrom { get; set; }
        public string ActiveFromString { get; set; }
        public DateTime? ActiveTo { get; set; }
        public string ActiveToString { get; set; }
        public bool HasFromDate { get; set; }
        public bool HasToDate { get; set; }
        /// <summary>
        /// CarLimit can be null. CarLimitShow is a separate flag that nothing here derives from it,
        /// so set both together.
        /// </summary>
        public int? CarLimit { get; set; }
        public bool CarLimitShow { get; set; }
        public int AciveParking { get; set; }
        public bool ShowAgreementStats { get; set; }
        public bool ShowPriorityBar { get; set; }
        public ICommand EditUser { get; set; }

        /// <summary>
        /// The setter never compares with the old value, so assigning 3 when Priority is already 3
        /// still raises a change event.
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                OnPropertyChanged("Priority");
            }
        }

        public bool PriorityUpdateSuccess
        {
            get { return priorityUpdateSuccess; }
            set
            {
                priorityUpdateSuccess = value;
                OnPropertyChanged("PriorityUpdateSuccess");
            }
        }
    }
}
