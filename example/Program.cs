// Plays the phone's part: starts the app on the stand-in phone, prints its screen and reads commands
// (tap N, hold N, type N text, pick N index, back, yes, no, network off|on|cellular, sdcard in|out, wait, quit).
using System;
using System.IO;
using StandIn;

static class Program
{
    static int Main(string[] args)
    {
        string airTable = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data" when i + 1 < args.Length:
                    Environment.SetEnvironmentVariable(Phone.RootVariable, Path.GetFullPath(args[++i]));
                    break;
                case "--sdcard": Phone.HasSdCard = true; break;
                case "--no-network": Phone.SetNetwork(false, false); break;
                case "--airtable" when i + 1 < args.Length: airTable = args[++i]; break;
                default:
                    Console.Error.WriteLine("usage: Example [--data DIR] [--sdcard] [--no-network] [--airtable URL]");
                    return 2;
            }
        }

        // The app's Properties/ and Assets/ are copied next to this program.
        Screen.Start(typeof(AnimalsOfCostaRica.Droid.SplashActivity).Assembly, AppContext.BaseDirectory, () =>
        {
            if (airTable != null) Xamarin.Essentials.Preferences.Set("AirTableApiAddress", airTable);
        });
        Screen.Run(Console.In, Console.Out);
        return 0;
    }
}
