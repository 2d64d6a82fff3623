// Stand-in for Xamarin.Essentials' Launcher: handing an address to another app (maps, Vipps, the
// store). Headless there are no other apps, so the addresses are kept, oldest first, for the host to read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static List<Uri> Opened { get; } = new List<Uri>();

        public static Task OpenAsync(Uri uri)
        {
            lock (Opened)
                Opened.Add(uri);
            return Task.CompletedTask;
        }
    }
}
