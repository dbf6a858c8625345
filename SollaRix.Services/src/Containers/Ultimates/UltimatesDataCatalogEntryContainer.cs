/*
 * Describes one catalog entry for an ultimate with explicit protobuf tags 1 to 5. Its settings
 * object uses DynamicType, so the concrete container type is written alongside its data.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services.Containers.Ultimates
{
    [ProtoContract]
    [Serializable]
    public sealed class UltimatesDataCatalogEntryContainer : BaseContainer
    {
        [ProtoMember( 1)]
        public Int32 Id;

        [ProtoMember(2)]
        public String Name;

        [ProtoMember(3)]
        public String Description;

        [ProtoMember(4)]
        public String Icon;

        [ProtoMember(5, DynamicType = true)]
        public IUltimateDataContainer UltimateContainer;
    }

   
}
