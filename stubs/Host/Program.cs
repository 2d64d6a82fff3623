// The headless host's start example: points the app at its backend, starts it as a phone would,
// and prints the page that is shown.
using System;
using SelriTor.APIServices;

namespace SelriTor.Headless
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            SelriTorService.BaseAddress = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            Host.Init();
            var app = new App();
            Host.RunUntil(() => false, TimeSpan.FromSeconds(2));
            Console.WriteLine(Host.Describe());
        }
    }
}
