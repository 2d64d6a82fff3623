/*
 * Carries the display data of one agreement row. Dates, times, prices and flags arrive mostly as
 * ready-made strings and booleans, beside a few raw DateTime? and number values. Only the four
 * layout properties at the end notify: each setter stores its field and raises PropertyChanged
 * under its own name, so a command can flip them on a row that is already shown. Every other
 * property is a plain auto-property, so changes to it after binding do not reach the view. The
 * commands are handed in from outside and are only held here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SelriTor.APIServices.APIModels;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One agreement of the user as shown on the agreements page. The plus/minus buttons and the
    /// text wrapping are switched by "view more" while the list is shown, so those four raise
    /// PropertyChanged; the rest is filled before the row is added.
    /// </summary>
    public class MyAgreementModal : BindableObject
    {
        /// <summary>
        /// Backing fields of the notifying layout properties. Assigning them directly skips the
        /// change event.
        /// </summary>
        private bool plusVisiable;
        private bool minusVisible;
        private bool tailTruncation;
        private bool wordWrap;

        /// <summary>
        /// These are plain List instances, and adding or removing items raises no change. Fill or
        /// replace a list before the row is shown.
        /// </summary>
        public List<ActiveParkingForAgreementModel> ActiveParentParking { get; set; }
        public List<ActiveParkingForAgreementModel> ActiveParking { get; set; }
        public string Agreement { get; set; }
        public int AgreementDetailId { get; set; }
        public int AgreementStatusId { get; set; }
        /// <summary>
        /// This id is kept as a string, unlike the int AgreementDetailId and AgreementStatusId.
        /// </summary>
        public string AgrrementId { get; set; }
        public bool AutomaticRenewal { get; set; }
        public string AutomaticRenewalYesNo { get; set; }
        public string AvailableParking { get; set; }
        public string AvailableParkingParent { get; set; }
        public string BindingPeriod { get; set; }
        public string BorderColor { get; set; }
        public string CarLimit { get; set; }
        public string CreatedBy { get; set; }
        public string CurrentPeriod { get; set; }
        public string DefaultCard { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// EditDefaultCard, ExpandReduce, ShareAgreement, TerminateAgreement and ViewMoreCommand
        /// are only stored. What they run is set by whoever builds the row.
        /// </summary>
        public ICommand EditDefaultCard { get; set; }
        public string EndDate { get; set; }
        public ICommand ExpandReduce { get; set; }
        public string FromDate { get; set; }
        public string FromTime { get; set; }
        /// <summary>
        /// Each weekday has a DateTime? time and a separate string form. Neither is computed from
        /// the other, so whoever fills the row sets both.
        /// </summary>
        public DateTime? FromTimeOfDayFriday { get; set; }
        public DateTime? FromTimeOfDayMonday { get; set; }
        public DateTime? FromTimeOfDaySaturday { get; set; }
        public string FromTimeOfDayStringFriday { get; set; }
        public string FromTimeOfDayStringMonday { get; set; }
        public string FromTimeOfDayStringSaturday { get; set; }
        public string FromTimeOfDayStringSunday { get; set; }
        public string FromTimeOfDayStringThursday { get; set; }
        public string FromTimeOfDayStringTuesday { get; set; }
        public string FromTimeOfDayStringWednesday { get; set; }
        public DateTime? FromTimeOfDaySunday { get; set; }
        public DateTime? FromTimeOfDayThursday { get; set; }
        public DateTime? FromTimeOfDayTuesday { get; set; }
        public DateTime? FromTimeOfDayWednesday { get; set; }
        /// <summary>
        /// IsAgreementFinalPrice and IsAgreementFinalPrice1 are two independent flags, and nothing
        /// here links them.
        /// </summary>
        public bool IsAgreementFinalPrice { get; set; }
        public bool IsAgreementFinalPrice1 { get; set; }
        public bool IsHideTerminateButton { get; set; }
        public bool IsSharable { get; set; }
        public bool IsShared { get; set; }
        public string NoEnddate { get; set; }
        public string OperateTime { get; set; }
        public string ParentCarLimit { get; set; }
        public DateTime? RentalCurrentPeriod { get; set; }
        public ICommand ShareAgreement { get; set; }
        public List<ShareAgreement> SharedAgreements { get; set; }
        public string SharedBy { get; set; }
        /// <summary>
        /// The Show flags are set independently of the data they guard. For example,
        /// ShowActiveParking is not derived from whether ActiveParking has items.
        /// </summary>
        public bool ShowActions { get; set; }
        public bool ShowActiveParking { get; set; }
        public bool ShowAgreementEditButton { get; set; }
        public bool ShowAgreementShareButton { get; set; }
        public bool ShowAvailableParking { get; set; }
        public bool ShowAvailableParkingLabel { get; set; }
        public bool ShowAvailableParkingParent { get; set; }
        public bool ShowDefaultCardEdit { get; set; }
        public bool ShowSharedAgreements { get; set; }
        public bool ShowValidDays { get; set; }
        public string StartDate { get; set; }
        public string Status { get; set; }
        public ICommand TerminateAgreement { get; set; }
        public DateTime? TerminateDate { get; set; }
        public string TerminationPeriod { get; set; }
        public DateTime? ToAPIDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// TotalPrice is the only numeric price here, and it may be null, which is distinct from 0.
        /// </summary>
        public double? TotalPrice { get; set; }
        public string ToTime { get; set; }
        public DateTime? ToTimeOfDayFriday { get; set; }
        public DateTime? ToTimeOfDayMonday { get; set; }
        public DateTime? ToTimeOfDaySaturday { get; set; }
        public string ToTimeOfDayStringFriday { get; set; }
        public string ToTimeOfDayStringMonday { get; set; }
        public string ToTimeOfDayStringSaturday { get; set; }
        public string ToTimeOfDayStringSunday { get; set; }
        public string ToTimeOfDayStringThursday { get; set; }
        public string ToTimeOfDayStringTuesday { get; set; }
        public string ToTimeOfDayStringWednesday { get; set; }
        public DateTime? ToTimeOfDaySunday { get; set; }
        public DateTime? ToTimeOfDayThursday { get; set; }
        public DateTime? ToTimeOfDayTuesday { get; set; }
        public DateTime? ToTimeOfDayWednesday { get; set; }
        public string ValidDays { get; set; }
        /// <summary>
        /// These day flags are plain bool, so an unset day reads as false. ValidDays is a separate
        /// string that is not rebuilt from them.
        /// </summary>
        public bool ValidForFriday { get; set; }
        public bool ValidForMonday { get; set; }
        public bool ValidForSaturday { get; set; }
        public bool ValidForSunday { get; set; }
        public bool ValidForThursday { get; set; }
        public bool ValidForTuesday { get; set; }
        public bool ValidForWednesday { get; set; }
        public ICommand ViewMoreCommand { get; set; }
        public string Zone { get; set; }

        /// <summary>
        /// PlusVisiable and MinusVisible are independent, and nothing here keeps them opposite. The
        /// caller sets both when expanding or collapsing.
        /// </summary>
        public bool PlusVisiable
        {
            get { return plusVisiable; }
            set
            {
                plusVisiable = value;
                OnPropertyChanged("PlusVisiable");
            }
        }

        public bool MinusVisible
        {
            get { return minusVisible; }
            set
            {
                minusVisible = value;
                OnPropertyChanged("MinusVisible");
            }
        }

        /// <summary>
        /// TailTruncation and WordWrap are stored separately, so setting one does not clear the
        /// other. Each assignment raises an event even if the value is unchanged.
        /// </summary>
        public bool TailTruncation
        {
            get { return tailTruncation; }
            set
            {
                tailTruncation = value;
                OnPropertyChanged("TailTruncation");
            }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set
            {
                wordWrap = value;
                OnPropertyChanged("WordWrap");
            }
        }
    }
}
