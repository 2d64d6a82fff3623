namespace SelriTor.ViewModels.Booking.Controls
{
    /// <summary>
    /// The steps of the personal-info form of a booking, in the order they are passed.
    /// </summary>
    public enum PersonalInfoState
    {
        Init,
        ParkingSpaceSelection,
        NameInfoEntering,
        ContactsInfoEntering,
        CarInfoEntering
    }
}
