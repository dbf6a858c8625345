/*
 * Protobuf-net message types for chat: one holds a single message with the sender's nickname and a
 * timestamp, and the other wraps a list of these, each with a debug message and an operation
 * result.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using System.Collections.Generic;


namespace SollaRix.Services.Containers.Chat
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ChatMessageContainer : IContainer
    {
        public DateTime DropDateTime { get; set; }
        public string DebugMessage { get; set; }
        public string PlayerNickname { get; set; }
        public OperationResult OpResult { get; set; }
        public string ChatMessage { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ChatMessagesListContainer : IContainer
    {
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
        /// <summary>
        /// Each item is a full ChatMessageContainer, so every entry also carries its own
        /// DebugMessage and OpResult.
        /// </summary>
        public List<ChatMessageContainer> ChatMessageContainerList { get; set; }
    }
}
