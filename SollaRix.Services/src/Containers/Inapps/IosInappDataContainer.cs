using System;
using ProtoBuf;

namespace SollaRix.Services.Containers.Inapps
{
    /// <summary>
    /// An App Store purchase to verify; carried as ProtoInclude tag 22 on the base.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class IosInappDataContainer : InappDataContainerBase
    {
        public string Receipt { get; set; }
        public string Transaction { get; set; }
    }
}
