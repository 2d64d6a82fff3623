using System;
using System.Collections.Generic;
using System.ComponentModel;
using SelriTor.Helpers;
using SelriTor.Models;
using SelriTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParkingSessionHistory : ContentPage
    {
        /// <summary>
        /// True only for the constructors given parking ids; it gates every subscription to the
        /// view model's PropertyChanged, so the other constructors never scroll.
        /// </summary>
        private bool _isWithScrollTo;

        public ParkingSessionHistory(int selectedParkingId)
        {
            try
            {
                _isWithScrollTo = false;
                InitializeComponent();
                // Raised after InitializeComponent but before BindingContext is assigned, so the
                // assignment below subscribes in OnBindingContextChanged while any context change
                // during XAML loading is ignored.
                _isWithScrollTo = true;
                BindingContext = new ParkingSessionHistoryViewModel(selectedParkingId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ParkingSessionHistory(List<int> selectedParkingIds)
        {
            try
            {
                _isWithScrollTo = false;
                InitializeComponent();
                _isWithScrollTo = true;
                BindingContext = new ParkingSessionHistoryViewModel(selectedParkingIds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public ParkingSessionHistory(bool FromLogin)
        {
            // The flag stays false here, so this page never subscribes or scrolls.
            _isWithScrollTo = false;
            InitializeComponent();
            BindingContext = new ParkingSessionHistoryViewModel(FromLogin);
        }

        public ParkingSessionHistory()
        {
            _isWithScrollTo = false;
            InitializeComponent();
            BindingContext = new ParkingSessionHistoryViewModel(false);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (!_isWithScrollTo) return;

            if (BindingContext is ParkingSessionHistoryViewModel vm) vm.PropertyChanged += VmOnPropertyChanged;
        }

        private void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ParkingHistory")
            {
                // Scrolls on Android only, and only when ParkingIdToScrollTo is positive. The
                // index comes from the list's position of the matching ParkingId: with ids [5, 9,
                // 12] and target 9, item 1 is animated to the top.
                if ((sender is ParkingSessionHistoryViewModel vm) && (vm.ParkingIdToScrollTo> 0) && Device.RuntimePlatform== Device.Android) ParkingHistoryCollectionView.ScrollTo(vm.ParkingHistory.FindIndex(item => { return item.ParkingId == vm.ParkingIdToScrollTo; }), -1, ScrollToPosition.Start, true);
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_isWithScrollTo) return;

            if (BindingContext is ParkingSessionHistoryViewModel vm)
            {
                // Removing before adding leaves one handler after the subscription made on context
                // change and after repeated appearances; removing an unattached handler does
                // nothing.
                vm.PropertyChanged -= VmOnPropertyChanged;
                vm.PropertyChanged += VmOnPropertyChanged;
            }
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (!_isWithScrollTo) return;

            // Detaching while hidden stops scroll attempts; OnAppearing attaches it again.
            if (BindingContext is ParkingSessionHistoryViewModel vm) vm.PropertyChanged -= VmOnPropertyChanged;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so it does not navigate away from
            // this page.
            return true;
        }
    }
}
