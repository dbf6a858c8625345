/*
 * Holds one storage's mutable counters; FreeCapacity is derived and turns negative when Quantity
 * exceeds Capacity.
 */
namespace SollaRix.Services.Algorithms.Resources
{
    using Enums;
    
    public class ResourceStorageState
    {
        public int Id;
        public ResourceTypes ResourceType;
        public int Capacity;
        public int Quantity;

        public int FreeCapacity { get { return Capacity - Quantity; } }

        public ResourceStorageState() { }
    }
}
