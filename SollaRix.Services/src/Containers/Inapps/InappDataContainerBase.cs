/*
 * Defines the abstract in-app payload shared by the three subtypes in its ProtoInclude list: an
 * Item string plus DebugMessage and OpResult.
 */
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Inapps
{
    /// <summary>
    /// The base members take implicit tags 1 to 3 in name order (DebugMessage, Item, OpResult), so
    /// subtype tags 21 to 23 stay clear of them. These tags must not change once data has been
    /// exchanged.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(21, typeof(DevInappDataContainer))]
    [ProtoInclude(22, typeof(IosInappDataContainer))]
    [ProtoInclude(23, typeof(AndroidInappDataContainer))]
    public abstract class InappDataContainerBase : IContainer
    {
        private string mItem;


        public string Item
        {
            get { return mItem; }
            set { mItem = value; }
        }

        public string DebugMessage
        {
            get;
            set;
        }

        public OperationResult OpResult
        {
            get;
            set;
        }
    }
}
