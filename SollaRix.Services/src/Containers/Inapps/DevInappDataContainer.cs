/*
 * Adds nothing to InappDataContainerBase, and protobuf-net tells it apart from its sibling
 * subtypes only by tag 21.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services.Containers.Inapps
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class DevInappDataContainer : InappDataContainerBase
    {
    }
}
