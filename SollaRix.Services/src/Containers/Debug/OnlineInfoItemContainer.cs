/*
 * Carries connection statistics for one online player in a debug report: player id, nickname,
 * remote identifier, last entry time, packet, byte and resend counters and a remote clock value,
 * plus the shared DebugMessage and OpResult. Every member is a plain get/set pair with no checks,
 * so any value passes through unchanged, including negative counts or a null nickname.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Debug
{
    /// <summary>
    /// With ImplicitFields.AllPublic, protobuf-net numbers the public members in name order, so
    /// DebugMessage takes tag 1. Adding, removing or renaming a public property here shifts the
    /// tags after it and breaks exchange with peers that still use the old member set.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class OnlineInfoItemContainer : IContainer
    {
        private int mPlayerId;
        private string mNickName;
        private DateTime mLastEntryDateTime;
        private long mRemoteUniqueIdentifier;
        private long mSentPackets;
        private long mSentBytes;
        private long mReceivedPackets;
        private long mReceivedBytes;
        private long mResentMessages;
        private double mRemoteTime;

        public int PlayerId
        {
            get { return mPlayerId; }
            set { mPlayerId = value; }
        }

        public string NickName
        {
            get { return mNickName; }
            set { mNickName = value; }
        }

        public DateTime LastEntryDateTime
        {
            get { return mLastEntryDateTime; }
            set { mLastEntryDateTime = value; }
        }

        public long RemoteUniqueIdentifier
        {
            get { return mRemoteUniqueIdentifier; }
            set { mRemoteUniqueIdentifier = value; }
        }

        public long SentPackets
        {
            get { return mSentPackets; }
            set { mSentPackets = value; }
        }

        public long SentBytes
        {
            get { return mSentBytes; }
            set { mSentBytes = value; }
        }

        public long ReceivedPackets
        {
            get { return mReceivedPackets; }
            set { mReceivedPackets = value; }
        }

        public long ReceivedBytes
        {
            get { return mReceivedBytes; }
            set { mReceivedBytes = value; }
        }

        public long ResentMessages
        {
            get { return mResentMessages; }
            set { mResentMessages = value; }
        }

        public double RemoteTime
        {
            get { return mRemoteTime; }
            set { mRemoteTime = value; }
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
