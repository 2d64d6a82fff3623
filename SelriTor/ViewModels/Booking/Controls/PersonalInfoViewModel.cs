/*
 * Drives a step-by-step booking form: pick a parking space, enter name and surname, then email and
 * phone, then a license plate, and finally hand a PersonalInfo to OnFinishedCommand. CurrentState
 * holds the step. The Forward and Back commands call ProcessToNextState or ProcessToPrevState, and
 * ProcessToState applies each step's title and button state. SetBackForwardButtonsStatus enables
 * the buttons from the current step's inputs and runs on every input change. The owner must call
 * Start to leave Init. With no parking spaces, the space step is skipped in both directions.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MvvmHelpers.Commands;
using SelriTor.APIServices.APIModels;
using SelriTor.Converts;
using SelriTor.Models.Booking;
using SelriTor.Utility;
using Xamarin.Forms;
using Command = MvvmHelpers.Commands.Command;
using SelriTor.Resources;
using SelriTor.Views.Booking;
using SelriTor.APIServices;
using SelriTor.Utility.Constants;

namespace SelriTor.ViewModels.Booking.Controls
{
    public class PersonalInfoViewModel : BaseViewModel
    {
        #region Fields

        // UI
        private ICommand _backButtonPressed;
        private ICommand _forwardButtonPressed;
        private bool _isBackButtonActive;
        private bool _isForwardButtonActive;
        /// <summary>
        /// Shows how many spaces the new list has out of the previous one; it stays null until
        /// ParkingSpaces is replaced after construction.
        /// </summary>
        private string _availableParkingSpacesText;

        // Data
        private ReadOnlyCollection<ParkingSpace> _parkingSpaces;
        /// <summary>
        /// Index into _parkingSpaces, reset to 0 whenever the list is replaced.
        /// </summary>
        private int _selectedParkingSpaceIndex;
        private string _nameInput;
        private string _surnameInput;
        private string _phoneNumberInput;
        private string _emailInput;
        private string _licensePlateInput;
        /// <summary>
        /// Index into _countriesCodes, read when the form finishes to derive the country code.
        /// </summary>
        private int _selectedCountyCodeIndex;
        private ReadOnlyCollection<string> _countriesCodes;

        /// <summary>
        /// The constructor sets this to Init, and Start and the state methods move it on.
        /// </summary>
        private PersonalInfoState _currentState;
        #endregion

        #region Constructors

        /// <summary>
        /// loginResponse and its data must be non-null because their fields are read directly. The
        /// three commands may be null since they are invoked with ?.
        /// </summary>
        public PersonalInfoViewModel(
            LoginResponse loginResponse,
            ReadOnlyCollection<ParkingSpace> parkingSpaces,
            ICommand onFinishedCommand,
            ICommand onTitleNeedChangedCommand,
            ICommand goBackCommand)
        {
            // This assignment also sets SelectedParkingSpaceIndex to 0. No availability text is
            // built, because no earlier list exists.
            ParkingSpaces = parkingSpaces;
            SelectedParkingSpaceIndex = 0;
            OnFinishedCommand = onFinishedCommand;
            OnTitleNeedChangedCommand = onTitleNeedChangedCommand;
            GoBackCommand = goBackCommand;

            // These are MvvmHelpers commands, through the alias above, with no CanExecute, so the
            // handlers check the active flags themselves.
            BackButtonPressed = new Command(BackButtonPressedExecute);
            ForwardButtonPressed = new Command(ForwardButtonPressedExecute);

            // These values do not last: the SelectedCountyCodeIndex and input setters below call
            // SetBackForwardButtonsStatus while the state is Init, which turns both buttons on.
            IsBackButtonActive = false;
            IsForwardButtonActive = false;

            CurrentState = PersonalInfoState.Init;

            CountriesCodes = LicensePlateHelper.GetAllCountriesCodes();
            // Preselects the default country plate; if the list lacks it, IndexOf gives -1.
            SelectedCountyCodeIndex = CountriesCodes.IndexOf(LicensePlateHelper.GetDefaultCountryPlate());

            //set name, surname, email and phone number
            NameInput = loginResponse.data.firstName;
            SurnameInput = loginResponse.data.lastName;
            EmailInput = loginResponse.data.email;
            PhoneNumberInput = loginResponse.data.phoneNumber;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Moves from Init to the first step. With no parking spaces, ProcessToState passes
        /// straight on to the name step.
        /// </summary>
        public void Start()
        {
            CurrentState = PersonalInfoState.ParkingSpaceSelection;
            ProcessToState(PersonalInfoState.ParkingSpaceSelection);
        }

        #endregion

        #region Properties

        public ICommand BackButtonPressed
        {
            get => _backButtonPressed;
            set => _backButtonPressed = value;
        }

        public ICommand ForwardButtonPressed
        {
            get => _forwardButtonPressed;
            set => _forwardButtonPressed = value;
        }

        public ReadOnlyCollection<ParkingSpace> ParkingSpaces
        {
            get => _parkingSpaces;
            set
            {
                // The text compares the new list with the one it replaces. For example, 3 new
                // spaces after 10 give "3/10" after the resource text; the first assignment leaves
                // the text unchanged.
                if (_parkingSpaces is not null && value is not null)
                {
                    AvailableParkingSpacesText = SelriTorResource.BookParkingAvailableParking + " " +
                        string.Format("{0}/{1}", value.Count, _parkingSpaces.Count);

                }
                _parkingSpaces = value;
                OnPropertyChanged();
                // Replacing the list always restarts the selection at the first space.
                SelectedParkingSpaceIndex = 0;
            }
        }

        public int SelectedParkingSpaceIndex
        {
            get => _selectedParkingSpaceIndex;
            set
            {
                _selectedParkingSpaceIndex = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Run with ?. from both button handlers before the step changes. The constructor does not
        /// set it, so it stays null unless the owner assigns it.
        /// </summary>
        public ICommand OnEntriesHideShow { get; set; }
        public ICommand OnFinishedCommand { get; set; }
        public ICommand OnTitleNeedChangedCommand { get; set; }

        public ICommand GoBackCommand { get; }

        public PersonalInfoState CurrentState
        {
            get => _currentState;
            set
            {
                _currentState = value;
                OnPropertyChanged();
            }
        }

        public bool IsBackButtonActive
        {
            get => _isBackButtonActive;
            set
            {
                _isBackButtonActive = value;
                OnPropertyChanged();
            }
        }

        public bool IsForwardButtonActive
        {
            get => _isForwardButtonActive;
            set
            {
                _isForwardButtonActive = value;
                OnPropertyChanged();
            }
        }

        public string NameInput
        {
            get => _nameInput;
            set
            {
                _nameInput = value;
                OnPropertyChanged();
                // Each input change re-evaluates the buttons, so Forward turns on as soon as the
                // current step's required fields hold text.
                SetBackForwardButtonsStatus();
            }
        }

        public string SurnameInput
        {
            get => _surnameInput;
            set
            {
                _surnameInput = value;
                OnPropertyChanged();
                SetBackForwardButtonsStatus();
            }
        }

        public string EmailInput
        {
            get => _emailInput;
            set
            {
                _emailInput = value;
                OnPropertyChanged();
                SetBackForwardButtonsStatus();
            }
        }

        public string PhoneNumberInput
        {
            get => _phoneNumberInput;
            set
            {
                _phoneNumberInput = value;
                OnPropertyChanged();
                SetBackForwardButtonsStatus();
            }
        }

        public string LicensePlateInput
        {
            get => _licensePlateInput;
            set
            {
                _licensePlateInput = value;
                OnPropertyChanged();
                SetBackForwardButtonsStatus();
            }
        }

        public int SelectedCountyCodeIndex
        {
            get => _selectedCountyCodeIndex;
            set
            {
                _selectedCountyCodeIndex = value;
                OnPropertyChanged();
                SetBackForwardButtonsStatus();
            }
        }

        public ReadOnlyCollection<string> CountriesCodes
        {
            get => _countriesCodes;
            set
            {
                _countriesCodes = value;
                OnPropertyChanged();
            }
        }

        public string AvailableParkingSpacesText
        {
            get => _availableParkingSpacesText;
            set
            {
                _availableParkingSpacesText = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region CommandExecutes

        private void BackButtonPressedExecute()
        {
            // Presses are ignored while the button is disabled, since the command itself can
            // always execute.
            if (!IsBackButtonActive)
            {
                return;
            }

            // Leaves the form through GoBackCommand from the space step, or from the name step
            // when no spaces exist and the space step was skipped. Other steps go back one step.
            if (CurrentState == PersonalInfoState.ParkingSpaceSelection ||
                (CurrentState == PersonalInfoState.NameInfoEntering && ParkingSpaces.Count <= 0))
            {
                GoBackCommand?.Execute(new object());
                return;
            }

            OnEntriesHideShow?.Execute(new object());
            ProcessToPrevState();
        }

        private void ForwardButtonPressedExecute()
        {
            // Presses are ignored while Forward is disabled.
            if (!IsForwardButtonActive)
            {
                return;
            }

            OnEntriesHideShow?.Execute(new object());
            // The hook above runs first, then the form advances or, on the last step, finishes.
            ProcessToNextState();
        }
        #endregion

        #region Private methods

        //State machine logic methods
        private void ProcessToNextState()
        {
            // Each step moves to the next and reapplies the title and buttons through
            // ProcessToState. The car step sends the collected data instead of moving on.
            switch (CurrentState)
            {
                case PersonalInfoState.Init:
                    CurrentState = PersonalInfoState.ParkingSpaceSelection;
                    ProcessToState(CurrentState);

                    break;
                case PersonalInfoState.ParkingSpaceSelection:
                    CurrentState = PersonalInfoState.NameInfoEntering;

                    ProcessToState(CurrentState);
                    break;
                case PersonalInfoState.NameInfoEntering:
                    CurrentState = PersonalInfoState.ContactsInfoEntering;

                    ProcessToState(CurrentState);
                    break;
                case PersonalInfoState.ContactsInfoEntering:
                    CurrentState = PersonalInfoState.CarInfoEntering;

                    ProcessToState(CurrentState);
                    break;
                case PersonalInfoState.CarInfoEntering:
                    // The id is -1 when there are no spaces; otherwise it is the selected space's
                    // id, so index 2 picks ParkingSpaces[2].Id.
                    var selectedId = ParkingSpaces.Count == 0 ? -1 : ParkingSpaces[SelectedParkingSpaceIndex].Id;

                    // The country code is derived from the selected CountriesCodes entry through
                    // LicensePlateHelper. CurrentState stays CarInfoEntering, so a later Forward
                    // press runs this branch again.
                    OnFinishedCommand?.Execute(new PersonalInfo()
                    {
                        SelectedSpaceId = selectedId,
                        Name = NameInput,
                        Surname = SurnameInput,
                        Email = EmailInput,
                        PhoneNumber = PhoneNumberInput,
                        CountryCode = LicensePlateHelper.GetCountryCodeFromCodeWithName(CountriesCodes[SelectedCountyCodeIndex]),
                        LicensePlate = LicensePlateInput
                    });

                    break;
                default:
                    // Reached only for state values outside the listed members.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ProcessToPrevState()
        {
            switch (CurrentState)
            {
                // Init and the space step have no earlier step, so nothing happens.
                case PersonalInfoState.Init:
                case PersonalInfoState.ParkingSpaceSelection:
                    break;
                case PersonalInfoState.NameInfoEntering:
                    // With no spaces, the name step stays put, since going forward skips the space
                    // step.
                    if (ParkingSpaces.Count == 0)
                    {
                        break;
                    }
                    CurrentState = PersonalInfoState.ParkingSpaceSelection;
                    ProcessToState(CurrentState);
                    break;
                case PersonalInfoState.ContactsInfoEntering:
                    CurrentState = PersonalInfoState.NameInfoEntering;
                    ProcessToState(CurrentState);
                    break;
                case PersonalInfoState.CarInfoEntering:
                    CurrentState = PersonalInfoState.ContactsInfoEntering;
                    ProcessToState(CurrentState);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Applies the side effects of entering a step. The caller must already have set
        /// CurrentState, because SetBackForwardButtonsStatus reads it rather than the argument.
        /// </summary>
        private void ProcessToState(PersonalInfoState state)
        {
            switch (state)
            {
                case PersonalInfoState.Init:
                    break;
                case PersonalInfoState.ParkingSpaceSelection:
                    // With an empty list, the step is skipped by calling ProcessToNextState, which
                    // moves to the name step. The return avoids setting the title and buttons for
                    // the skipped step.
                    if (ParkingSpaces.Count == 0)
                    {
                        ProcessToNextState();
                        return;
                    }

                    OnTitleNeedChangedCommand?.Execute(SelriTorResource.BookParkingSpaceQuestion);
                    SetBackForwardButtonsStatus();
                    break;
                case PersonalInfoState.NameInfoEntering:
                    OnTitleNeedChangedCommand?.Execute(SelriTorResource.BookParkingPersonalInfo);
                    SetBackForwardButtonsStatus();
                    break;
                // The contacts and car steps set no title, so the one set by the name step stays.
                case PersonalInfoState.ContactsInfoEntering:
                    SetBackForwardButtonsStatus();
                    break;
                case PersonalInfoState.CarInfoEntering:
                    SetBackForwardButtonsStatus();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        /// <summary>
        /// Each state sets both flags. Input steps enable Forward only when their fields hold
        /// non-whitespace text, so name "x" with surname " " keeps Forward off.
        /// </summary>
        private void SetBackForwardButtonsStatus()
        {
            switch (CurrentState)
            {
                case PersonalInfoState.Init:
                    // Init enables both buttons, which is why the constructor's input assignments
                    // leave them on.
                    IsForwardButtonActive = true;
                    IsBackButtonActive = true;
                    break;
                case PersonalInfoState.ParkingSpaceSelection:
                    IsForwardButtonActive = true;
                    IsBackButtonActive = true;
                    break;
                case PersonalInfoState.NameInfoEntering:
                    IsBackButtonActive = true;
                    IsForwardButtonActive = !string.IsNullOrWhiteSpace(_nameInput) && !string.IsNullOrWhiteSpace(_surnameInput);
                    break;
                case PersonalInfoState.ContactsInfoEntering:
                    IsBackButtonActive = true;
                    IsForwardButtonActive = !string.IsNullOrWhiteSpace(_emailInput) && !string.IsNullOrWhiteSpace(_phoneNumberInput);
                    break;
                case PersonalInfoState.CarInfoEntering:
                    IsBackButtonActive = true;
                    IsForwardButtonActive = !string.IsNullOrWhiteSpace(_licensePlateInput);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
