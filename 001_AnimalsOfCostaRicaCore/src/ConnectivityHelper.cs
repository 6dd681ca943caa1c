/*
 * Gates actions on network availability and builds the alert texts shown when no suitable
 * connection exists. IsConnected asks Xamarin.Essentials whether network access reaches the
 * internet, while IsWifiConnected only checks that a WiFi profile is among the active connection
 * profiles. HasValidConnection chooses between those two checks from the cellular-data setting,
 * whereas both Run overloads choose from their own anyConnection argument. When the check fails,
 * Run can post an alert to the main thread and skips the delegate.
 */
using Acr.UserDialogs;
using AnimalsOfCostaRica.Core.Helpers;
using System;
using System.Linq;
using System.Reactive;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class ConnectivityHelper
    {
        const string DEFAULT_ALERT_TITLE = "No connection!";
        const string DEFAULT_ALERT_MESSAGE = "There is no internet connection available. Please, try again later.";
        const string DEFAULT_ALERT_CANCEL = "OK";

        /// <summary>
        /// Follows the current cellular-data setting.
        /// </summary>
        public static string NoConnectionMsg => Settings.AllowDownloadOverCellularData ?
            "No internet connection." : "No wifi connection.";

        public const string OFFER_CELLULAR_DATA_AND_START_OR_MANUALLY = "Would you like to enable download over cellular data and download to your device now? You can also enable it manually and start the update at Settings.";
        public const string OFFER_DOWNLOAD_NOW = "Would you like to download them to your device (recommended)?";

        public const string GO_TO_RESTOREPACKAGES_MSG =
            "Please, try again manually at Restore Purchases when online.";
        public const string GO_TO_SETTINGS_MSG =
            "Please, try again manually at Settings when online.";

        public static bool IsConnected =>
            Connectivity.NetworkAccess == NetworkAccess.Internet;

        public static bool IsWifiConnected =>
            Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi);

        public static string NoConnectionGoToRestorePackagesMsg =>
            NoConnectionMsg + " " + GO_TO_RESTOREPACKAGES_MSG;

        /// <summary>
        /// With cellular download off this yields "The update failed. No wifi connection. Please,
        /// try again manually at Settings when online."
        /// </summary>
        public static string NoUpdateNoConnectionGoToSettingsMsg =>
            "The update failed. " + NoConnectionMsg + " " + GO_TO_SETTINGS_MSG;

        /// <summary>
        /// With cellular allowed, any internet access passes; otherwise a WiFi profile is required,
        /// even if that WiFi has no internet access.
        /// </summary>
        public static bool HasValidConnection() =>
            Settings.AllowDownloadOverCellularData ? IsConnected : IsWifiConnected;

        public static void Run(Action action, bool anyConnection = true,
            bool shouldAlert = false, string message = DEFAULT_ALERT_MESSAGE) {
            // anyConnection defaults to true, so WiFi is required only when a caller passes false.
            if (anyConnection ? IsConnected : IsWifiConnected) {
                action.Invoke();
            } else if (shouldAlert) {
                SendAlert(DEFAULT_ALERT_TITLE, message, DEFAULT_ALERT_CANCEL);
            }
        }

        public static T Run<T>(Func<T> function, bool anyConnection = true,
            bool shouldAlert = false, string message = DEFAULT_ALERT_MESSAGE) {
            if (anyConnection ? IsConnected : IsWifiConnected) {
                return function.Invoke();
            } else {
                if (shouldAlert) {
                    SendAlert(DEFAULT_ALERT_TITLE, message, DEFAULT_ALERT_CANCEL);
                }

                // A skipped call is indistinguishable from a delegate that returned default, such
                // as null or false.
                return default(T);
            }
        }


        /// <summary>
        /// The dialog is queued on the main thread and not awaited, so Run returns before the alert
        /// appears.
        /// </summary>
        static void SendAlert(string title, string message, string cancel) =>
            Device.BeginInvokeOnMainThread(async () => await UserDialogs.Instance.AlertAsync(message, title, cancel));
    }
}
