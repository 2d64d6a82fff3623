/*
 * Holds one charging tag's fields as bindable properties and offers a Delete command. The command
 * does not remove anything itself: it takes the parent tags view model as its parameter, marks
 * this tag as the pending deletion there, sets a confirmation message and shows that view model's
 * decision box.
 */
using System;
using SelriTor.ViewModels.Charging;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    public class ChargingTagViewModel : BaseViewModel
    {
        int id;
        /// <summary>
        /// Each setter stores the value and raises the change notification every time, even when
        /// the value is unchanged.
        /// </summary>
        public int Id
        {
            get => id;
            set
            {
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
        string serialNumber;
        public string SerialNumber
        {
            get => serialNumber;
            set
            {
                serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }
        string description;
        public string Description
        {
            get => description;
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        Guid userRoleId;
        public Guid UserRoleId
        {
            get => userRoleId;
            set
            {
                userRoleId = value;
                OnPropertyChanged(nameof(UserRoleId));
            }
        }
        bool active;
        public bool Active
        {
            get => active;
            set
            {
                active = value;
                OnPropertyChanged(nameof(Active));
            }
        }
        Command delete;
        public Command Delete
        {
            get
            {
                // The command is built on first read and then reused, so every binding gets the
                // same instance.
                if (delete == null)
                {
                    delete = new Command(async (args) =>
                    {
                        try
                        {
                            // A parameter of any other type makes page null, so the next line
                            // throws and the catch hands the exception to the global helper.
                            var page = (args as ChargerTagsViewModel);
                            // The tag is recorded before the box is shown.
                            page.DeleteTag = this;
                            page.AlertMessage = Resources.SelriTorResource.Areyousurewantto;
                            page.DecisionBoxVisible = true;
                        }
                        catch (Exception ex)
                        {
                            Utility.Helper.GlobalErrorTrashing(ex);
                        }
                    });
                }
                return delete;
            }
        }
        public ChargingTagViewModel()
        {
        }
    }
}
