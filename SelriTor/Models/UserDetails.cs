namespace SelriTor.Models
{
    /// <summary>
    /// The logged-in user sent with a card edit (EditUserCardDetailsRequestModal).
    /// </summary>
    public class UserDetails
    {
        public string LoginUserId { get; set; }
        public string LoginUserRoleId { get; set; }
    }

    /// <summary>
    /// The card being edited: IsActive false removes it, IsDefault true makes it the default.
    /// </summary>
    public class UserCardDetails
    {
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
    }
}
