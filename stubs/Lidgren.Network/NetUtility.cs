// Stand-in for the Lidgren networking library: NetUtility and the fork's INetUtilityProvider platform hook.
using System.Net;
using System.Net.NetworkInformation;

namespace Lidgren.Network
{
    /// <summary>Platform network queries, supplied by the application (the game installs an Android one).</summary>
    public interface INetUtilityProvider
    {
        IPAddress GetMyAddress(out IPAddress mask);
        PhysicalAddress GetMacAddress();
        IPAddress GetBroadcastAddress();
    }

    public static class NetUtility
    {
        /// <summary>Kept for the application; the loopback transport never needs to ask it anything.</summary>
        public static INetUtilityProvider Provider { get; set; }
    }
}
