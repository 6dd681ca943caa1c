// Stand-in for the phone itself (not a library): the state and screen that the other stand-ins
// (Xamarin.Essentials, Acr.UserDialogs, the Android OS) share. See DESIGN.md section 3.
using System;
using System.IO;

namespace StandIn
{
    public static partial class Phone
    {
        /// <summary>The app's files folder (Context.FilesDir, Environment.SpecialFolder.Personal).</summary>
        public static string DataDir { get; set; } = Path.Combine(Path.GetTempPath(), "phone", "files");

        /// <summary>The removable storage folder, while a card is in.</summary>
        public static string SdCardDir { get; set; } = Path.Combine(Path.GetTempPath(), "phone", "sdcard");

        public static bool HasSdCard { get; set; }

        public static bool HasInternet { get; private set; } = true;
        public static bool IsWifi { get; private set; } = true;
        public static event EventHandler NetworkChanged;

        public static void SetNetwork(bool internet, bool wifi)
        {
            HasInternet = internet;
            IsWifi = wifi;
            NetworkChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>Raised with each line shown outside the page: dialogs, toasts, notifications, opened addresses.</summary>
        public static event Action<string> LineShown;

        public static void Show(string line)
        {
            LineShown?.Invoke(line);
        }
    }
}
