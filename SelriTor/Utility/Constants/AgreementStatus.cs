namespace SelriTor.Utility.Constants
{
    /// <summary>
    /// Agreement status ids as the server sends them (agreementStatusId).
    /// </summary>
    public enum AgreementStatus
    {
        NewlyCreated = 1,
        Accepted = 2,
        ExpandedMid = 4,
        ReducedMid = 5,
        Terminated = 6
    }
}
