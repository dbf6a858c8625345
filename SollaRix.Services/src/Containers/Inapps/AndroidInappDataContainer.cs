using System;
using ProtoBuf;

namespace SollaRix.Services.Containers.Inapps
{
    /// <summary>
    /// A Google Play purchase to verify; carried as ProtoInclude tag 23 on the base.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class AndroidInappDataContainer : InappDataContainerBase
    {
        public string Receipt { get; set; }
        public string Signature { get; set; }
        public string Transaction { get; set; }
    }
}
