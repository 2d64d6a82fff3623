using System.Collections.Generic;
using System.Windows.Input;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SelriTor.APIServices.APIModels
{
    /// <summary>
    /// The gate cameras of one zone. The command and display flags are set by the page and are not
    /// read from the reply; TailTruncation and WordWrap show the zone name and the description.
    /// </summary>
    public class GetGatesResponse : BindableObject
    {
        [JsonProperty("zoneName")]
        public string zoneName { get; set; }

        [JsonProperty("agreementDescription")]
        public string agreementDescription { get; set; }

        [JsonProperty("cameras")]
        public List<Camera> cameras { get; set; }

        [JsonIgnore]
        public ICommand command { get; set; }

        private bool isOpenButtonEnabled;
        [JsonIgnore]
        public bool IsOpenButtonEnabled
        {
            get { return isOpenButtonEnabled; }
            set { isOpenButtonEnabled = value; OnPropertyChanged(nameof(IsOpenButtonEnabled)); }
        }

        [JsonIgnore]
        public bool IsVisiablePlus { get; set; }

        [JsonIgnore]
        public bool TailTruncation { get; set; } = true;

        [JsonIgnore]
        public bool WordWrap { get; set; } = true;
    }

    /// <summary>
    /// One gate camera; the cameras of a zone are sent back as they came to open the gate.
    /// </summary>
    public class Camera
    {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("isActive")]
        public bool isActive { get; set; }
    }
}
