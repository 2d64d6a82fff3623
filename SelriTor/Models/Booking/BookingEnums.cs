namespace SelriTor.Models.Booking
{
    /// <summary>
    /// The steps of the booking page, in the order they are passed; the page compares them with
    /// &lt;=, so the order matters.
    /// </summary>
    public enum BookingStage
    {
        Init,
        FromDateSelecting,
        FromTimeSelecting,
        TillDateSelecting,
        TillTimeSelecting,
        BookingInfoFilling
    }

    /// <summary>
    /// The step between bookable start and end times of an agreement.
    /// </summary>
    public enum Granularity
    {
        None,
        FiveMinutes,
        OneHour,
        OneDay
    }
}
