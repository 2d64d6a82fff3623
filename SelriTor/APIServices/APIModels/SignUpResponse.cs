namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// Lowercase property names are the JSON keys, since there are no attributes.
    /// </summary>
    public class SignUpResponse
    {
        public bool success { get; set; }
        public string message { get; set; }
    }
}
