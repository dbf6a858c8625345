/*
 * Static access point for the application info provider. A DefaultApplicationInfoProvider is
 * created on first read and reused afterwards.
 */
using SollaRix.Client.ApplicationInfo.Providers;
using UnityEngine;

namespace SollaRix.Client.ApplicationInfo
{
    public sealed class ApplicationInfoService
    {
        private static IApplicationInfoProvider _provider;

        /// <summary>
        /// Gets application info provider.
        /// </summary>
        public static IApplicationInfoProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    _provider = new DefaultApplicationInfoProvider();

                    // Logged once, when the provider is first created, naming the operating system
                    // and the provider type.
                    Debug.Log(string.Format(
                        "IApplicationInfoProvider is set to {1} for {0}.",
                        SystemInfo.operatingSystem, _provider.GetType()));
                }

                return _provider;
            }
        }
    }
}
