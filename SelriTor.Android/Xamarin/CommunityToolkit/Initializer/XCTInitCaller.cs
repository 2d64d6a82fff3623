/*
 * Runs the Xamarin Community Toolkit initialization through a single CallInit method.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Xamarin.CommunityToolkit;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
	{
		public void CallInit()
		{
			Xamarin.CommunityToolkit.Helpers.XCT.Init();
		}
	}
}
