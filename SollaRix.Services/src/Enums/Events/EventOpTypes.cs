/*
 * Event operation codes with explicit values starting at one.
 */
namespace SollaRix.Services.Enums.Events
{
    public enum EventOpTypes
    {
        GetEvents = 1,
        CheckAsViewed = 2,
        NewEvent = 3
    }
}
