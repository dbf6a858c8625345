/*
 * Describes a purchase of a resource with gems: which ResourceTypes value, what share of it as a
 * float percent, and the gems amount, plus DebugMessage and OpResult.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Gems
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class GemsResourcePurchaseContainer : IContainer
    {

        /// <summary>
        /// No range is enforced on ResourcePercent. This class does not fix whether it is a 0..1
        /// fraction or a 0..100 value.
        /// </summary>
        private float mResourcePercent;
        private int mGemsAmount;
        private ResourceTypes mResourceType;

        public float ResourcePercent
        {
            get { return mResourcePercent;}
            set { mResourcePercent = value; }
        }

        public int GemsAmount
        {
            get { return mGemsAmount;}
            set { mGemsAmount = value; }
        }

        public ResourceTypes ResourceType
        {
            get { return mResourceType;}
            set { mResourceType = value; }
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
