// Stand-in for Xamarin.CommunityToolkit's XAML namespace: maps xmlns "http://xamarin.com/schemas/2020/toolkit"
// to the toolkit namespaces the app's XAML uses.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Behaviors")]
