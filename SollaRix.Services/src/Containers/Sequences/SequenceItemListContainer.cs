/*
 * Carries an array of sequence items plus a status message and an operation result, all public
 * auto-properties picked up by protobuf-net's ImplicitFields.AllPublic.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Sequences
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SequenceItemListContainer : IContainer
    {
        /// <summary>
        /// 状态报告信息
        /// </summary>
        public string DebugMessage { get; set; }

        /// <summary>
        /// 操作结果
        /// </summary>
        public OperationResult OpResult { get; set; }

        /// <summary>
        /// Each element is a SequenceItemContainer, not a nested list container.
        /// </summary>
        public SequenceItemContainer[] SequenceItemListContainers { get; set; }
    }
}
