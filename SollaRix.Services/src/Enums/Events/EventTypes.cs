/*
 * Kinds of events; only Raid exists, valued one, leaving zero unnamed.
 */
namespace SollaRix.Services.Enums.Events
{
    public enum EventTypes
    {
        Raid = 1
    }
}
