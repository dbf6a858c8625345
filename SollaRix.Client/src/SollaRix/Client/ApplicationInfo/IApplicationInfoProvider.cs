/*
 * Supplies one device identifier string for the running application.
 */
namespace SollaRix.Client.ApplicationInfo
{
    public interface IApplicationInfoProvider
    {
        string UniqueDeviceIdentifier { get; }
    }
}
