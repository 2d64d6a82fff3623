/*
 * Prepares the data for a page that lists the vehicles currently parked under one agreement. The
 * constructor turns the agreement's active parking entries into display rows, shortens the
 * agreement and zone names into a page title, and formats a count against the car limit. The full
 * row list is kept in TempAgreementActiveParkingList, so SearchAgreementList can filter by licence
 * plate or name and restore every row when the search text is cleared. BackCommand pops the modal
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmHelpers;
using SelriTor.APIServices;
using Xamarin.Forms;
using SelriTor.Utility;
using SelriTor.Resources;
using SelriTor.APIServices.APIModels;
using SelriTor.Models;
using SelriTor.Utility.Constants;

namespace SelriTor.ViewModels
{
	public class AgreementActiveParkingViewModel : BaseViewModel
    {
		private string _pageTitle ;
		private string _activeParkingCount;
		CompanyAgreementModel _companyUserAgreement;
		List<AgreementActiveParkingModel> _agreementActiveParkingList;
		public AgreementActiveParkingViewModel()
        {

        }
		public AgreementActiveParkingViewModel(CompanyAgreementModel companyAgreement)
        {
			CompanyAgreement = companyAgreement;
			// Each row copies the source fields, formatting EntryTime as month.day.year with a
			// 24-hour time; a null entry time stays null.
			List<AgreementActiveParkingModel> tempList = new List<AgreementActiveParkingModel>();
			foreach (var x in CompanyAgreement.AciveParking)
			{
				tempList.Add(new AgreementActiveParkingModel()
				{
					Name = x.Name,
					LicensePlate = x.LicensePlate,
					EntryTime = x.EntryTime != null ? ((DateTime)x.EntryTime).ToString("MM.dd.yyyy HH:mm") : null,
					Comment = x.Comment

				});
			}
			AgreementActiveParkingList = tempList;
			// The full list is kept here because the search methods replace
			// AgreementActiveParkingList with new lists and never modify this one.
			TempAgreementActiveParkingList = AgreementActiveParkingList;
			// Names longer than 9 characters are cut to their first 9 plus "...", so "Standard
			// Agreement" becomes "Standard ...".
			string agreementName = companyAgreement.AgreementName.Length > 9 ? companyAgreement.AgreementName.Substring(0, 9) + "..." : companyAgreement.AgreementName;
			// Zone names are joined with commas and cut at 10 characters, so ["North","South"]
			// gives "North,South" (11 characters) and then "North,Sout...".
			string zoneName = string.Join(',', companyAgreement.ZoneName).Length > 10 ? string.Join(',', companyAgreement.ZoneName).Substring(0, 10) + "..." : string.Join(',', companyAgreement.ZoneName);
			PageTitle = agreementName + " " + zoneName;
			// The count here comes from the agreement's own ActiveParkingCount, while
			// SearchAgreementList counts only the rows that are currently shown.
			ActiveParkingCount = string.Format(SelriTorResource.ActiveParkingCount, companyAgreement.ActiveParkingCount, companyAgreement.CarLimit);
		}

		public List<AgreementActiveParkingModel> TempAgreementActiveParkingList { get; set; }
		public CompanyAgreementModel CompanyAgreement
		{
			get => _companyUserAgreement;
			set
			{
				_companyUserAgreement = value;
				OnPropertyChanged(nameof(CompanyAgreement));
			}
		}

		public List<AgreementActiveParkingModel> AgreementActiveParkingList
		{
			get => _agreementActiveParkingList;
			set { _agreementActiveParkingList = value; OnPropertyChanged(nameof(AgreementActiveParkingList)); }
		}

		public string PageTitle
		{
			get { return _pageTitle; }
			set { _pageTitle = value; OnPropertyChanged("PageTitle"); }
		}
		public string ActiveParkingCount
		{
			get { return _activeParkingCount; }
			set { _activeParkingCount = value; OnPropertyChanged("ActiveParkingCount"); }
		}
		public void SearchAgreementList(string SearchText)
		{

			if (string.IsNullOrEmpty(SearchText))
			{
				// Empty search text restores a copy of every row, and the count goes back to the
				// full total.
				AgreementActiveParkingList = new List<AgreementActiveParkingModel>(TempAgreementActiveParkingList);
				ActiveParkingCount = String.Format(SelriTorResource.ActiveParkingCount, AgreementActiveParkingList.Count(), CompanyAgreement.CarLimit);
				return;
			}
			// The match is a case-insensitive substring test on either field, so "ab" matches the
			// plate "XAB12" or the name "Abel".
			var temp = TempAgreementActiveParkingList.Where(x => x.LicensePlate.ToLower().Contains(SearchText.ToLower()) || x.Name.ToLower().Contains(SearchText.ToLower())).ToList();
			AgreementActiveParkingList = new List<AgreementActiveParkingModel>(temp);
			ActiveParkingCount = String.Format(SelriTorResource.ActiveParkingCount, AgreementActiveParkingList.Count(), CompanyAgreement.CarLimit);
		}

		Command backCommand;

		public Command BackCommand
		{
			get
			{
				// The command is created on first access and then reused.
				return backCommand ?? (backCommand = new Command(async (obj) =>
				{
					try
					{
						await Application.Current.MainPage.Navigation.PopModalAsync();
					}
					catch (Exception ex)
					{
						IsBusy = false;
						Helper.GlobalErrorTrashing(ex);
					}
				}));
			}
		}

	}
}
