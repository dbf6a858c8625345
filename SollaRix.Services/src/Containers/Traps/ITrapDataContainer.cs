/*
 * Declares the contract for trap data containers, whose TrapType is kept out of protobuf
 * serialization, and the enum of trap kinds.
 */
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.Traps
{
    [ProtoContractAttribute(ImplicitFields = ImplicitFields.AllPublic)]
    public interface ITrapDataContainer: IContainer
    {
        [ProtoIgnore]
        TrapType TrapType { get; }
    }

    public enum TrapType
    {
        /// <summary>
        /// Values start at 1, so the default value 0 matches no named trap.
        /// </summary>
        Ballista = 1,
        BallistaMissle = 2,
        Coals = 3,
        DiscthrowerMissle = 4,
        Discthrower = 5,
        Electroshockers = 6,
        Flametower = 7,
        Floormines = 8,
        Hiddenarrows = 9,
        Hiddenspikes = 10,
        Threadmill = 11,
        Wallmines = 12
    }
}
