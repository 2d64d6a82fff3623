namespace SelriTor.Utility
{
    /// <summary>
    /// Company agreement types that have a car limit and so a priority per user or vehicle (the
    /// agreement ids 1, 2, 3, 4, 7 and 8 that the agreement lists check).
    /// </summary>
    public enum EnumUserAgreement
    {
        CompanyParkingAgreement = 1,
        CompanyPrepaidParkingAgreement = 2,
        EmployeeAgreement = 3,
        CompanyParkingHourlyAgreement = 4,
        CompanyParkingCarAgreement = 7,
        CompanyParkingMiscAgreement = 8
    }

    /// <summary>
    /// Car-limit values with a meaning of their own; a limit above NONECARLIMIT is a real limit.
    /// </summary>
    public enum EnumAgreementLimit
    {
        NONECARLIMIT = 0
    }

    /// <summary>
    /// Zone type ids as the server sends them (zoneType, zoneTypeList). Private and household
    /// zones have a car limit to show; 2 is a toll zone.
    /// </summary>
    public enum ZoneType
    {
        Private = 1,
        HouseHold = 4
    }

    /// <summary>
    /// Payment status of a new charging session.
    /// </summary>
    public enum PaymentStatus
    {
        None = 0,
        NotPaid = 1
    }

    /// <summary>
    /// How a charging session is paid. Fellesskapsavtale (3) is the monthly or free agreement,
    /// which needs no payment in the app.
    /// </summary>
    public enum ChargeMethodType
    {
        NewCard = 1,
        Fellesskapsavtale = 3
    }

    /// <summary>
    /// Holds the agreement type ids used as Message.Agreement.
    /// </summary>
    public static class Message
    {
        /// <summary>
        /// Agreement types with a car limit, where users get a priority (ids 1, 2, 3, 4, 7, 8).
        /// </summary>
        public enum Agreement
        {
            PREPAID = 1,
            PAYPERUSE = 2,
            FORWARDPAYMENT = 3,
            REALTIMEPAYMENT = 4,
            EVENTEXEMPTION = 7,
            EVENTTICKETLINK = 8
        }
    }
}
