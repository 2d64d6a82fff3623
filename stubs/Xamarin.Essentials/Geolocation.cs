// Stand-in for Xamarin.Essentials' Geolocation and Location: where the phone is. Headless the last known
// location is what the host sets; with none set the device has no fix yet.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }

    public static class Geolocation
    {
        public static Location LastKnownLocation { get; set; }

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(LastKnownLocation);
    }
}
