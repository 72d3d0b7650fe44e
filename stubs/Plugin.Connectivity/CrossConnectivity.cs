// Stand-in for Xam.Plugin.Connectivity in this build: answers from this machine's network interfaces.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static bool IsSupported => true;

        public static ConnectivityImplementation Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation
    {
        /// <summary>
        /// True when any network interface other than loopback or tunnel is up.
        /// </summary>
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}
