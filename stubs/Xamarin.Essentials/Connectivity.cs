// Stand-in for Xamarin.Essentials' Connectivity: whether the device is online. This machine is taken
// to be online; tests can take it offline.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}
