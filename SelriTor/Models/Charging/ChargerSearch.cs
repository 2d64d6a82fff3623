namespace SelriTor.Models.Charging
{
    /// <summary>
    /// Search key of one charger: its id and its group code plus code in lower case.
    /// </summary>
    public class ChargerSearch
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
