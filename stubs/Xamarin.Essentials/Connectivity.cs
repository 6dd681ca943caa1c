// Stand-in for Xamarin.Essentials.Connectivity (its Android part): the network state of the stand-in phone.
using System;
using System.Collections.Generic;
using StandIn;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { None, Internet }

    public enum ConnectionProfile { WiFi, Cellular }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
        }
    }

    public static class Connectivity
    {
        static Connectivity()
        {
            Phone.NetworkChanged += (s, e) =>
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
        }

        public static NetworkAccess NetworkAccess => Phone.HasInternet ? NetworkAccess.Internet : NetworkAccess.None;

        /// <summary>Wi-Fi or cellular while the phone has a network; none without.</summary>
        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            !Phone.HasInternet ? new ConnectionProfile[0]
            : new[] { Phone.IsWifi ? ConnectionProfile.WiFi : ConnectionProfile.Cellular };

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
