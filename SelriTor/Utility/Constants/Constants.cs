namespace SelriTor.Utility.Constants
{
    /// <summary>
    /// Fixed values: messages the server answers with, state names of the payment page, colours,
    /// labels and formats.
    /// </summary>
    public static class Constants
    {
        // How often the lists and the charging status are polled.
        public const double RefreshTimeInMilisecond = 10000;

        // Display and input date format of the agreement pages.
        public const string DateFormat = "dd.MM.yyyy";

        // What the card selection page is paying for.
        public const string Parking = "Parking";
        public const string BookedParking = "BookedParking";
        public const string Charging = "Charging";
        public const string PaidGuestParking = "PaidGuestParking";
        public const string Product = "Product";

        // Agreement type ids (as strings) that show the final price.
        public const string AgrrementIdThree = "3";
        public const string AgrrementIdFour = "4";
        public const string AgrrementIdNine = "9";

        // Status sent with an expand, reduce or terminate request.
        public const string AgreementExpandedStatus = "Expanded";
        public const string AgreementReduceStatus = "Reduced";
        public const string AgreementTerminatedStatus = "Terminated";

        public const string AgreementTerminateTitle = "Terminate {0}";
        public const string NoEndDate = "No end date";

        // Agreement status colours and labels.
        public const string AgreementDefaultColor = "#A8ADAA";
        public const string AgreementNewlyCreatedColor = "#CE3524";
        public const string AgreementAcceptedColor = "#4B6B5C";
        public const string AgreementDefaultStatusForLable = "";
        public const string AgreementNewlyCreatedStatusForLable = "Newly created";
        public const string AgreementAcceptedStatusForLable = "Accepted";
        public const string AgreementTerminatedStatusForLable = "Terminated";
        public const string AgreementExpandedStatusForLable = "Expanded";
        public const string AgreementReduceStatusForLable = "Reduced";

        // Guest parking: status value, remaining-time values and status colours.
        public const string Ongoing = "Ongoing";
        public const string Unlimited = "Unlimited";
        public const string ZeroHour = "0";
        public const string StatusOngoingColor = "#24CEA3";
        public const string StatusStopColor = "#3B3B3B";
        public const string StatusQuarantinedColor = "#CE3524";

        // Messages the server answers with.
        public const string MaxVehicleExeceed = "MaxVehicleExceed";
        public const string TimeBankExceeded = "TimeBankExceeded";
        public const string MaxParkingAsOngoing = "MaxParkingAsOngoing";
        public const string vehicleAddedSucessfully = "Vehicle added successfully";
        public const string vehicleUpdatedSucessfully = "Vehicle updated successfully";
        public const string VehicleAlreadyexists = "Vehicle already exists";
    }
}
