/*
 * Client platforms, with None as zero and therefore the default value.
 */
namespace SollaRix.Services.Enums
{
    public enum Platform
    {
        None,

        Dev,

        IOS,

        Android
    }
}
