using System;
using SollaRix.Services.Enums;

namespace SollaRix.Client.Mechanics.Buildings.Resources
{
    /// <summary>
    /// An amount of one resource type, as held by a storage.
    /// </summary>
    [Serializable]
    public sealed class ResourceAmount
    {
        public ResourceTypes Type;

        public int Amount;
    }
}
