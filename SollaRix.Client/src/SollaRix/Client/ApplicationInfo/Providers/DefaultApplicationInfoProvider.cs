/*
 * Reports Unity's SystemInfo.deviceUniqueIdentifier as the unique device identifier.
 */
using UnityEngine;

namespace SollaRix.Client.ApplicationInfo.Providers
{
    public sealed class DefaultApplicationInfoProvider : IApplicationInfoProvider
    {
        string IApplicationInfoProvider.UniqueDeviceIdentifier
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }
    }
}
