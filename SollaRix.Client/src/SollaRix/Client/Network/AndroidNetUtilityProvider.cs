/*
 * Supplies Lidgren with network details on Android. The local IPv4 address and netmask come from
 * the Wi-Fi manager's DHCP info, and the broadcast address is the limited broadcast
 * 255.255.255.255. The MAC address is a random per-process identifier rather than a hardware
 * address. The Wi-Fi manager is fetched once through Unity's current activity and then reused.
 */
namespace SollaRix.Client.Network
{
    using System;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using Lidgren.Network;
    using UnityEngine;

    public sealed class AndroidNetUtilityProvider : INetUtilityProvider
    {
        /// <summary>
        /// Static, so every provider in the process reports the same identifier once it has been
        /// generated.
        /// </summary>
        private static byte[] s_randomMacBytes;

        private AndroidJavaObject mWiFiManager;
        private readonly SHA1 s_sha = SHA1.Create();

        IPAddress INetUtilityProvider.GetMyAddress(out IPAddress mask)
        {
            mask = null;

            // The lookup through UnityPlayer.currentActivity needs a running Android activity, so
            // it is deferred to the first call.
            if (mWiFiManager == null)
            {
                using (var context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mWiFiManager = context.Call<AndroidJavaObject>("getSystemService", "wifi");
                }
            }

            bool wifiEnabled = mWiFiManager.Call<bool>("isWifiEnabled");
            if (!wifiEnabled)
            {
                // With Wi-Fi off, null is returned and mask stays null.
                return null;
            }

            AndroidJavaObject dhcpInfo = mWiFiManager.Call<AndroidJavaObject>("getDhcpInfo");
            if (dhcpInfo != null)
            {
                // Each int packs four octets, and BitConverter emits them in machine order. On a
                // little-endian device 0x0100A8C0 gives bytes C0 A8 00 01, which is 192.168.0.1.
                var ipAdress = dhcpInfo.Get<int>("ipAddress");
                var maskInt = dhcpInfo.Get<int>("netmask");

                mask = new IPAddress(BitConverter.GetBytes(maskInt));
                return new IPAddress(BitConverter.GetBytes(ipAdress));
            }
            return null;
        }


        PhysicalAddress INetUtilityProvider.GetMacAddress()
        {
            return new PhysicalAddress(this.GetMacAddressBytes());
        }

        IPAddress INetUtilityProvider.GetBroadcastAddress()
        {
            return IPAddress.Broadcast;
        }

        private byte[] GetMacAddressBytes()
        {
            if (s_randomMacBytes == null)
            {
                // A GUID's 16 bytes supply the randomness; only the first 8 are kept.
                var guid = Guid.NewGuid();
                var rndBytes = guid.ToByteArray();
                s_randomMacBytes = new byte[8];
                Array.Copy(rndBytes, 0, s_randomMacBytes, 0, s_randomMacBytes.Length);
            }
            return s_randomMacBytes;
        }
    }
}
