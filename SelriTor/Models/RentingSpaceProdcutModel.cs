/*
 * Holds the bindable state of one rentable parking product: identity and zone, pricing, renting
 * and binding periods, per-weekday times, valid days, rent window, and the commands a product card
 * uses. Most properties are a private field plus a setter that stores the value and calls
 * OnPropertyChanged with the property's name as a literal. The class overrides OnPropertyChanged
 * and declares its own PropertyChanged event, so every notification from these setters goes out
 * through that event rather than BindableObject's. The ids, zone names, IsActive, IsSharable,
 * CreatedDate and CreatedBy are auto-properties, so a view sees them only if they are set before
 * binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SelriTor.Helpers;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// Bindable data for one rentable parking product. Several values come in groups: each DateTime
    /// with its string, the day flags with ValidDays, and Price with VAT and PriceWithVat. No
    /// setter updates its partners, so whoever fills the model keeps each group in step.
    /// </summary>
    public class RentingSpaceProdcutModel : BindableObject, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Id is a plain auto-property and raises nothing when assigned.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// This is a public field. Writing it directly skips the Name change event, so assign
        /// through Name.
        /// </summary>
        public string name;
        /// <summary>
        /// Both the getter and the setter use the public field name. A read therefore also sees
        /// direct field writes, but only the setter raises the event.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // The name is passed as a literal. Renaming the property without updating this
                // string would leave bindings to the new name without an event.
                OnPropertyChanged("Name");
            }
        }
        private string description;
        public string Description
        {
            get => description;
            set
            {
                // The setter neither trims nor checks the text. Null is stored and announced like
                // any other value.
                description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// These are plain auto-properties, so changes made after binding are not shown.
        /// </summary>
        public int? ZoneGroupId { get; set; }
        /// <summary>
        /// ZoneGroupName and ZoneName are text kept beside the nullable ids. Nothing fills one from
        /// the other.
        /// </summary>
        public string ZoneGroupName { get; set; }
        /// <summary>
        /// ZoneId is nullable like ZoneGroupId, so when unset it reads null rather than 0.
        /// </summary>
        public int? ZoneId { get; set; }
        public string ZoneName { get; set; }

        /// <summary>
        /// Changing this list in place raises nothing. Assign a new list to refresh bound views.
        /// </summary>
        private List<string> zoneAreas;
        /// <summary>
        /// The getter hands back the same list object that was assigned, not a copy, so every
        /// holder of it shares one list.
        /// </summary>
        public List<string> ZoneAreas
        {
            get => zoneAreas;
            set
            {
                zoneAreas = value;
                OnPropertyChanged("ZoneAreas");
            }
        }

        /// <summary>
        /// Price, VAT and PriceWithVat are stored independently. Changing one leaves the other two,
        /// and anything bound to them, unchanged.
        /// </summary>
        private decimal price;
        /// <summary>
        /// Price stores exactly the decimal it is given, with no rounding or range check, so
        /// negative values are accepted.
        /// </summary>
        public decimal Price
        {
            get => price;
            set
            {
                price = value;
                OnPropertyChanged("Price");
            }
        }

        /// <summary>
        /// Null is distinct from 0. ShowAvailableSpaces is set separately and never looks at this
        /// value.
        /// </summary>
        private int? availableSpaces;
        /// <summary>
        /// The value is never clamped. Assigning 5 and then -1 stores -1 and raises two events.
        /// </summary>
        public int? AvailableSpaces
        {
            get => availableSpaces;
            set
            {
                availableSpaces = value;
                OnPropertyChanged("AvailableSpaces");
            }
        }

        private bool showAvailableSpaces;
        /// <summary>
        /// The class accepts this flag being true while AvailableSpaces is null.
        /// </summary>
        public bool ShowAvailableSpaces
        {
            get => showAvailableSpaces;
            set
            {
                showAvailableSpaces = value;
                OnPropertyChanged("ShowAvailableSpaces");
            }
        }

        /// <summary>
        /// No setter in this class compares old and new values, so every assignment raises the
        /// event even when nothing changed.
        /// </summary>
        private bool isEnabled;
        /// <summary>
        /// Setting IsEnabled to false leaves ProceedToPayment and ViewMoreCommand as they are. Any
        /// command state tied to it must be updated by the caller.
        /// </summary>
        public bool IsEnabled { get => isEnabled; set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        private string primaryColor;
        /// <summary>
        /// PrimaryColor is a plain string; nothing here parses or checks it as a color.
        /// </summary>
        public string PrimaryColor
        {
            get => primaryColor;
            set
            {
                primaryColor = value;
                OnPropertyChanged("PrimaryColor");
            }
        }

        private decimal vat;
        /// <summary>
        /// VAT keeps whatever scale the caller uses. Nothing here says whether it is a rate or an
        /// amount, so read it as the code filling the model wrote it.
        /// </summary>
        public decimal VAT
        {
            get => vat;
            set
            {
                vat = value;
                OnPropertyChanged("VAT");
            }
        }

        private decimal priceWithVat;
        /// <summary>
        /// No setter here calls OnPropertyChanged for a partner. A view showing PriceWithVat
        /// therefore refreshes only when this property itself is assigned.
        /// </summary>
        public decimal PriceWithVat
        {
            get => priceWithVat; 
            set
            {
                priceWithVat = value;
                OnPropertyChanged("PriceWithVat");
            }
        }

        /// <summary>
        /// RentingPeriodValue and RentingPeriodName are stored separately, and neither is derived
        /// from the other.
        /// </summary>
        private int rentingPeriodValue;
        /// <summary>
        /// RentingPeriodValue is an int with no range check. Zero or a negative number is stored
        /// and announced like any other value.
        /// </summary>
        public int RentingPeriodValue { 
            get => rentingPeriodValue; 
            set {
                rentingPeriodValue = value;
                OnPropertyChanged("RentingPeriodValue");
            }
        }

        private string rentingPeriodName;
        public string RentingPeriodName {
            get => rentingPeriodName;
            set
            {
                // The store and the event share one line here. Keep the event after the store so
                // that handlers read the new value.
                rentingPeriodName = value; OnPropertyChanged("RentingPeriodName");
            }
        }

        private int bindingPeriod;
        /// <summary>
        /// Nothing in this class updates BindingPeriodName when BindingPeriod changes. Each of the
        /// two setters only stores and announces its own value.
        /// </summary>
        public int BindingPeriod
        {
            get => bindingPeriod; 
            set
            {
                bindingPeriod = value; OnPropertyChanged("BindingPeriod");
            }
        }

        /// <summary>The product's own period, named for the length of BindingPeriod.</summary>
        private string bindingPeriodName;
        public string BindingPeriodName
        {
            get => bindingPeriodName;
            set
            {
                bindingPeriodName = value; OnPropertyChanged("BindingPeriodName");
            }
        }

        private bool allowAutomaticRenewal;
        /// <summary>
        /// AllowAutomaticRenewal only holds the flag; nothing in this class acts on it.
        /// </summary>
        public bool AllowAutomaticRenewal
        {
            get => allowAutomaticRenewal;
            set
            {
                allowAutomaticRenewal = value;
                OnPropertyChanged("AllowAutomaticRenewal");
            }
        }

        /// <summary>
        /// This is not derived from the per-day times or day flags below. Set it alongside them.
        /// </summary>
        private bool hasTimeRestriction;
        /// <summary>
        /// The class allows HasTimeRestriction to be true while every per-day time is null, and
        /// false while times are set.
        /// </summary>
        public bool HasTimeRestriction
        {
            get => hasTimeRestriction;
            set
            {
                hasTimeRestriction = value;
                OnPropertyChanged("HasTimeRestriction");
            }
        }

        /// <summary>
        /// Each weekday has From and To values as a DateTime? plus a string form. The string
        /// setters do not parse and the DateTime setters do not format, so update both forms when
        /// either changes.
        /// </summary>
        private DateTime? fromTimeOfDayMonday;
        /// <summary>
        /// Every weekday repeats one pattern of four properties (From, FromString, To, ToString),
        /// each with its own field and its own event name.
        /// </summary>
        public DateTime? FromTimeOfDayMonday
        {
            get { return fromTimeOfDayMonday; }
            set
            {
                fromTimeOfDayMonday = value;
                OnPropertyChanged("FromTimeOfDayMonday");
            }
        }

        private string fromTimeOfDayStringMonday;
        public string FromTimeOfDayStringMonday
        {
            get => fromTimeOfDayStringMonday;
            set
            {
                fromTimeOfDayStringMonday = value;
                OnPropertyChanged("FromTimeOfDayStringMonday");
            }
        }

        private DateTime? toTimeOfDayMonday;
        /// <summary>
        /// A To value earlier than the From value, such as From 18:00 and To 08:00, is stored
        /// unchanged. The class neither rejects nor reorders it.
        /// </summary>
        public DateTime? ToTimeOfDayMonday
        {
            get { return toTimeOfDayMonday; }
            set
            {
                toTimeOfDayMonday = value;
                OnPropertyChanged("ToTimeOfDayMonday");
            }
        }

        private string toTimeOfDayStringMonday;
        public string ToTimeOfDayStringMonday
        {
            get => toTimeOfDayStringMonday;
            set
            {
                toTimeOfDayStringMonday = value;
                OnPropertyChanged("ToTimeOfDayStringMonday");
            }
        }

        private DateTime? fromTimeOfDayTuesday;
        /// <summary>
        /// Tuesday follows Monday's pattern exactly. Each setter stores and then raises, so a
        /// handler reading FromTimeOfDayTuesday sees the new value.
        /// </summary>
        public DateTime? FromTimeOfDayTuesday
        {
            get { return fromTimeOfDayTuesday; }
            set
            {
                fromTimeOfDayTuesday = value;
                OnPropertyChanged("FromTimeOfDayTuesday");
            }
        }

        private string fromTimeOfDayStringTuesday;
        public string FromTimeOfDayStringTuesday
        {
            get => fromTimeOfDayStringTuesday;
            set
            {
                fromTimeOfDayStringTuesday = value;
                OnPropertyChanged("FromTimeOfDayStringTuesday");
            }
        }

        private DateTime? toTimeOfDayTuesday;
        public DateTime? ToTimeOfDayTuesday
        {
            get { return toTimeOfDayTuesday; }
            set
            {
                toTimeOfDayTuesday = value;
                OnPropertyChanged("ToTimeOfDayTuesday");
            }
        }

        private string toTimeOfDayStringTuesday;
        public string ToTimeOfDayStringTuesday
        {
            get => toTimeOfDayStringTuesday;
            set
            {
                toTimeOfDayStringTuesday = value;
                OnPropertyChanged("ToTimeOfDayStringTuesday");
            }
        }

        private DateTime? fromTimeOfDayWednesday;
        public DateTime? FromTimeOfDayWednesday
        {
            get { return fromTimeOfDayWednesday; }
            set
            {
                fromTimeOfDayWednesday = value;
                OnPropertyChanged("FromTimeOfDayWednesday");
            }
        }

        private string fromTimeOfDayStringWednesday;
        public string FromTimeOfDayStringWednesday
        {
            get => fromTimeOfDayStringWednesday;
            set
            {
                fromTimeOfDayStringWednesday = value;
                OnPropertyChanged("FromTimeOfDayStringWednesday");
            }
        }

        private DateTime? toTimeOfDayWednesday;
        public DateTime? ToTimeOfDayWednesday
        {
            get { return toTimeOfDayWednesday; }
            set
            {
                toTimeOfDayWednesday = value;
                OnPropertyChanged("ToTimeOfDayWednesday");
            }
        }

        private string toTimeOfDayStringWednesday;
        public string ToTimeOfDayStringWednesday
        {
            get => toTimeOfDayStringWednesday;
            set
            {
                toTimeOfDayStringWednesday = value;
                OnPropertyChanged("ToTimeOfDayStringWednesday");
            }
        }

        private DateTime? fromTimeOfDayThursday;
        public DateTime? FromTimeOfDayThursday
        {
            get { return fromTimeOfDayThursday; }
            set
            {
                fromTimeOfDayThursday = value;
                OnPropertyChanged("FromTimeOfDayThursday");
            }
        }

        private string fromTimeOfDayStringThursday;
        public string FromTimeOfDayStringThursday
        {
            get => fromTimeOfDayStringThursday;
            set
            {
                fromTimeOfDayStringThursday = value;
                OnPropertyChanged("FromTimeOfDayStringThursday");
            }
        }

        private DateTime? toTimeOfDayThursday;
        public DateTime? ToTimeOfDayThursday
        {
            get { return toTimeOfDayThursday; }
            set
            {
                toTimeOfDayThursday = value;
                OnPropertyChanged("ToTimeOfDayThursday");
            }
        }

        private string toTimeOfDayStringThursday;
        public string ToTimeOfDayStringThursday
        {
            get => toTimeOfDayStringThursday;
            set
            {
                toTimeOfDayStringThursday = value;
                OnPropertyChanged("ToTimeOfDayStringThursday");
            }
        }

        private DateTime? fromTimeOfDayFriday;
        public DateTime? FromTimeOfDayFriday
        {
            get { return fromTimeOfDayFriday; }
            set
            {
                fromTimeOfDayFriday = value;
                OnPropertyChanged("FromTimeOfDayFriday");
            }
        }

        private string fromTimeOfDayStringFriday;
        public string FromTimeOfDayStringFriday
        {
            get => fromTimeOfDayStringFriday;
            set
            {
                fromTimeOfDayStringFriday = value;
                OnPropertyChanged("FromTimeOfDayStringFriday");
            }
        }

        private DateTime? toTimeOfDayFriday;
        public DateTime? ToTimeOfDayFriday
        {
            get { return toTimeOfDayFriday; }
            set
            {
                toTimeOfDayFriday = value;
                OnPropertyChanged("ToTimeOfDayFriday");
            }
        }

        private string toTimeOfDayStringFriday;
        public string ToTimeOfDayStringFriday
        {
            get => toTimeOfDayStringFriday;
            set
            {
                toTimeOfDayStringFriday = value;
                OnPropertyChanged("ToTimeOfDayStringFriday");
            }
        }

        private DateTime? fromTimeOfDaySaturday;
        public DateTime? FromTimeOfDaySaturday
        {
            get { return fromTimeOfDaySaturday; }
            set
            {
                fromTimeOfDaySaturday = value;
                OnPropertyChanged("FromTimeOfDaySaturday");
            }
        }

        private string fromTimeOfDayStringSaturday;
        public string FromTimeOfDayStringSaturday
        {
            get => fromTimeOfDayStringSaturday;
            set
            {
                fromTimeOfDayStringSaturday = value;
                OnPropertyChanged("FromTimeOfDayStringSaturday");
            }
        }

        private DateTime? toTimeOfDaySaturday;
        public DateTime? ToTimeOfDaySaturday
        {
            get { return toTimeOfDaySaturday; }
            set
            {
                toTimeOfDaySaturday = value;
                OnPropertyChanged("ToTimeOfDaySaturday");
            }
        }

        private string toTimeOfDayStringSaturday;
        public string ToTimeOfDayStringSaturday
        {
            get => toTimeOfDayStringSaturday;
            set
            {
                toTimeOfDayStringSaturday = value;
                OnPropertyChanged("ToTimeOfDayStringSaturday");
            }
        }

        /// <summary>
        /// Sunday comes last among the times but first among the ValidFor flags below. The order
        /// has no effect, since every property is independent.
        /// </summary>
        private DateTime? fromTimeOfDaySunday;
        public DateTime? FromTimeOfDaySunday
        {
            get { return fromTimeOfDaySunday; }
            set
            {
                fromTimeOfDaySunday = value;
                OnPropertyChanged("FromTimeOfDaySunday");
            }
        }

        private string fromTimeOfDayStringSunday;
        public string FromTimeOfDayStringSunday
        {
            get => fromTimeOfDayStringSunday;
            set
            {
                fromTimeOfDayStringSunday = value;
                OnPropertyChanged("FromTimeOfDayStringSunday");
            }
        }

        private DateTime? toTimeOfDaySunday;
        public DateTime? ToTimeOfDaySunday
        {
            get { return toTimeOfDaySunday; }
            set
            {
                toTimeOfDaySunday = value;
                OnPropertyChanged("ToTimeOfDaySunday");
            }
        }

        private string toTimeOfDayStringSunday;
        public string ToTimeOfDayStringSunday
        {
            get => toTimeOfDayStringSunday;
            set
            {
                toTimeOfDayStringSunday = value;
                OnPropertyChanged("ToTimeOfDayStringSunday");
            }
        }

        /// <summary>
        /// These flags are nullable, so null is a third state apart from false. Code testing them
        /// must decide how to treat it.
        /// </summary>
        private bool? validForSunday;
        /// <summary>
        /// ValidForSunday stays null, not false, until it is assigned. A reader testing == true
        /// counts null as not valid, while one testing != false counts it as valid.
        /// </summary>
        public bool? ValidForSunday { 
            get =>  validForSunday; 
            set
            {
                validForSunday = value;
                OnPropertyChanged("ValidForSunday");
            }        
        }

        private bool? validForMonday;
        public bool? ValidForMonday { 
            get => validForMonday; 
            set
            {
                validForMonday = value;
                OnPropertyChanged("ValidForMonday");
            }        
        }

        private bool? validForTuesday;
        /// <summary>
        /// Each ValidFor setter raises only its own name. Nothing recalculates HasTimeRestriction
        /// when a day flag changes.
        /// </summary>
        public bool? ValidForTuesday { 
            get => validForTuesday; 
            set
            {
                validForTuesday = value;
                OnPropertyChanged("ValidForTuesday");
            }
        }

        private bool? validForWednesday;
        public bool? ValidForWednesday {
            get => validForWednesday; 
            set
            {
                validForWednesday = value; 
                OnPropertyChanged("ValidForWednesday");
            }
        }

        private bool? validForThursday;
        public bool? ValidForThursday { 
            get => validForThursday; 
            set
            {
                validForThursday = value; 
                OnPropertyChanged("ValidForThursday");
            }
        }

        private bool? validForFriday;
        public bool? ValidForFriday { 
            get => validForFriday; 
            set
            {
                validForFriday = value;
                OnPropertyChanged("ValidForFriday");
            }
        }

        private bool? validForSaturday;
        public bool? ValidForSaturday { 
            get => validForSaturday; 
            set
            {
                validForSaturday = value; 
                OnPropertyChanged("ValidForSaturday");
            }
        }

        /// <summary>
        /// This is a separate string. Changing a ValidFor flag does not update it.
        /// </summary>
        private string validDays;
        public string ValidDays {
            get => validDays;
            set
            {
                validDays = value;
                OnPropertyChanged("ValidDays");
            }
        }

        /// <summary>
        /// PreventRentBefore and PreventRentAfter each have a string twin that is not kept in step
        /// automatically.
        /// </summary>
        private DateTime? preventRentBefore;
        /// <summary>
        /// PreventRentBefore and PreventRentAfter are stored without checking their order, so a
        /// Before later than After is kept as given.
        /// </summary>
        public DateTime? PreventRentBefore { 
            get => preventRentBefore; 
            set
            {
                preventRentBefore = value;
                OnPropertyChanged("PreventRentBefore");
            }
        }

        private string preventRentBeforeString;
        /// <summary>
        /// The string twin is announced under its own name only, so a view bound to the DateTime is
        /// not refreshed when this is set.
        /// </summary>
        public string PreventRentBeforeString { 
            get => preventRentBeforeString;  
            set
            {
                preventRentBeforeString = value;
                OnPropertyChanged("PreventRentBeforeString");
            }
        }

        private DateTime? preventRentAfter;
        /// <summary>
        /// Either end of the rent window can be null independently of the other.
        /// </summary>
        public DateTime? PreventRentAfter { 
            get => preventRentAfter; 
            set
            {
                preventRentAfter = value;
                OnPropertyChanged("PreventRentAfter");
            }
        }

        private string preventRentAfterString;
        public string PreventRentAfterString { 
            get => preventRentAfterString; 
            set
            {
                preventRentAfterString = value;
                OnPropertyChanged("PreventRentAfterString");
            }
        }
        /// <summary>
        /// These auto-properties raise no change event.
        /// </summary>
        public bool IsActive { get; set; }
        public bool IsSharable { get; set; }
        /// <summary>
        /// CreatedDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// CreatedBy is a Guid, a value type, so it is never null here.
        /// </summary>
        public Guid CreatedBy { get; set; }

        /// <summary>
        /// ProceedToPayment accepts only a Xamarin.Forms Command, while ViewMoreCommand takes any
        /// ICommand.
        /// </summary>
        private Command proceedToPayment;
        /// <summary>
        /// Replacing the command raises a change, so a bound button picks up the new one. The
        /// setter does not call ChangeCanExecute on either the old or the new command.
        /// </summary>
        public Command ProceedToPayment
        {
            get => proceedToPayment;
            set
            {
                proceedToPayment = value;
                OnPropertyChanged("ProceedToPayment");
            }
        }

        private System.Windows.Input.ICommand viewMoreCommand;
        /// <summary>
        /// ViewMoreCommand is stored and announced like the other properties. This class never
        /// executes it.
        /// </summary>
        public System.Windows.Input.ICommand ViewMoreCommand
        {
            get => viewMoreCommand;
            set
            {
                viewMoreCommand = value;
                OnPropertyChanged("ViewMoreCommand");
            }
        }
        /// <summary>
        /// This hides the event inherited from BindableObject. Bindings reach it through the
        /// re-listed INotifyPropertyChanged, and the override below does not call base.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter here passes a literal name, so the event carries exactly that string. A
        /// handler attached through a BindableObject-typed reference goes to the inherited event,
        /// which these setters never raise.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers, the ?. skips the call, so setting a property before anything
            // binds only stores the value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
