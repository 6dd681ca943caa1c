// Stand-in for Xamarin.Essentials.Launcher and Platform (their Android part): an opened address is shown on the phone's screen.
using System;
using System.Threading.Tasks;
using StandIn;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Phone.Show("Opened: " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
    }
}
