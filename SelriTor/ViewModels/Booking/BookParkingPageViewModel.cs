/*
 * Backs the parking booking list. When built with a navigation object, the page view model loads
 * the available zones once and wraps each zone in an item view model. It also opens the booking
 * detail page modally when an agreement is chosen. Every item receives the page's
 * OnAgreementClickCommand, so choosing an agreement in any row calls back into the page with that
 * row's zone and the agreement in BookingDetailsNavigationParameters. IsBusy is shared between
 * loading and navigation, so taps are ignored while either runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmHelpers.Commands;
using SelriTor.APIServices;
using SelriTor.Models.Booking;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using SelriTor.Views.Booking;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace SelriTor.ViewModels.Booking
{
    /// <summary>
    /// Read-only pair of a zone and the chosen agreement, set once in the constructor and handed to
    /// the detail page.
    /// </summary>
    public class BookingDetailsNavigationParameters
    {
        public BookingDetailsNavigationParameters(Zone zone, Agreement agreement)
        {
            Zone = zone;
            Agreement = agreement;
        }

        public Zone Zone { get; }
        
        public Agreement Agreement { get; }
    }
    /// <summary>
    /// One row of the booking list, filled once from a Zone. Each settable property raises a change
    /// notification, so the row redraws when a value is replaced later.
    /// </summary>
    public class BookParkingItemViewModel : BindableObject
    {
        private string _name;

        private bool _enabled;

        private string _imageUrl;

        private string _location;

        private string _info;

        private bool _isExpanded;

        private string _availableParkingText;

        private int _availableParking;

        /// <summary>
        /// Owned by the page view model; this item only executes it.
        /// </summary>
        private AsyncCommand<BookingDetailsNavigationParameters> _navigateToDetailsCommand;

        private Zone _zone;

        public BookParkingItemViewModel(
            Zone zone,
            AsyncCommand<BookingDetailsNavigationParameters> agreementSelectCommand)
        {
            Name = zone.Name;
            ImageUrl = zone.ZoneImageUrl;
            Location = zone.Address;
            Info = HtmlConverter.HtmlToString(zone.ZoneInfo);
            // The constructor copies the agreements into a new collection, so later changes to
            // zone.BookingAgreements do not show in this row.
            Agreements = new ObservableCollection<Agreement>(zone.BookingAgreements);
            Enabled = zone.Enabled;
            _navigateToDetailsCommand = agreementSelectCommand;
            _zone = zone;

            AgreementSelectCommand =
                new AsyncCommand<Agreement>(AgreementSelectExecute);

            AvailableParking = zone.AvailableParking;
            // The text is built once here and is not rebuilt when AvailableParking is set later.
            // For example, 5 spaces give "5 " followed by the resource text.
            AvailableParkingText = $"{zone.AvailableParking} {SelriTorResource.BookParkingAvailableParking}";

            ExpandCollapseCommand = new Command(ExpandCollapseCommandExecute);
        }

        public int AvailableParking
        {
            get => _availableParking;
            set
            {
                _availableParking = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnPropertyChanged();
            }
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                OnPropertyChanged();
            }
        }

        public string Location
        {
            get => _location;
            set
            {
                _location = value;
                OnPropertyChanged();
            }
        }

        public string Info
        {
            get => _info;
            set
            {
                _info = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<Agreement> Agreements { get; set; }

        public ICommand ExpandCollapseCommand { get; }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged();
            }
        }
        
        public AsyncCommand<Agreement> AgreementSelectCommand { get; }

        /// <summary>
        /// Adds this row's zone to the chosen agreement, so the page knows which zone the agreement
        /// belongs to.
        /// </summary>
        public async Task AgreementSelectExecute(Agreement agreement)
        {
            await _navigateToDetailsCommand.ExecuteAsync(
                new BookingDetailsNavigationParameters(_zone, agreement));
        }

        public string AvailableParkingText
        {
            get => _availableParkingText;
            set
            {
                _availableParkingText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each call flips the row between expanded and collapsed.
        /// </summary>
        private void ExpandCollapseCommandExecute()
        {
            IsExpanded = !IsExpanded;
        }
    }


    public class BookParkingPageViewModel : BaseViewModel
    {
        /// <summary>
        /// This constructor leaves ParkingList and OnAgreementClickCommand null and loads nothing.
        /// </summary>
        public BookParkingPageViewModel()
        {
        }

        public BookParkingPageViewModel(INavigation navigation) : base(navigation)
        {
            ParkingList = new ObservableCollection<BookParkingItemViewModel>();
            OnAgreementClickCommand =
                new AsyncCommand<BookingDetailsNavigationParameters>(
                    OnAgreementClickAsync);

            // Loading is not awaited, so the constructor returns first and rows appear once the
            // service call returns.
            Utility.TaskExtensions.SafeFireAndForget(InitializeAsync(), true);
        }

        /// <summary>
        /// IsBusy is set back to false when the load ends, whether it completes or fails.
        /// </summary>
        private async Task InitializeAsync()
        {
            IsBusy = true;

            try
            {
                // If this call throws, the list stays empty and the task passed to
                // SafeFireAndForget ends faulted.
                var items = await SelriTorService.Booking.GetAvailableAreas();

                foreach (var item in items)
                {
                    // Every row shares the same OnAgreementClickCommand instance.
                    ParkingList.Add(new BookParkingItemViewModel(item, OnAgreementClickCommand));
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        private ObservableCollection<BookParkingItemViewModel> _parkingList;

        public ObservableCollection<BookParkingItemViewModel> ParkingList
        {
            get => _parkingList;
            set
            {
                _parkingList = value;
                OnPropertyChanged();
            }
        }

        public AsyncCommand<BookingDetailsNavigationParameters> OnAgreementClickCommand { get; }
        
        private async Task OnAgreementClickAsync(BookingDetailsNavigationParameters parameters)
        {
            // A tap is ignored while the list is loading or another detail page is being pushed,
            // so a double tap opens one page.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            await Navigation.PushModalAsync(new BookingDetailPage(parameters));
            // IsBusy clears once the modal push completes, not when the detail page is closed.
            IsBusy = false;
        }
    }
}
