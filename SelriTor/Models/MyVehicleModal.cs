using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTor.Models
{
    /// <summary>
    /// One vehicle of the user as shown in the vehicle list.
    /// </summary>
    public class MyVehicleModal : BindableObject
    {
        public string Id { get; set; }
        public string PlateNo { get; set; }
        public string Comment { get; set; }
        public string DMVInfo { get; set; }
        public ICommand EditVehicle { get; set; }
        public ICommand Delete { get; set; }
    }
}
