/*
 * Records the outcome of a single raid between an attacker and a defender. It holds both sides'
 * names, ids, levels, clans, ratings and rating changes, the attacker's stars, energy and town
 * hall level, the time spent, the gold and mana mined, when the raid happened, and the champions
 * and damaged buildings involved. It has no logic: all members are plain get/set pairs or public
 * fields, and values are stored exactly as assigned.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Events.Raid
{
    /// <summary>
    /// Unlike the other containers here, two members are public fields rather than properties.
    /// ImplicitFields.AllPublic picks up both kinds and numbers them together by name, so
    /// DamagedBuildingsClientIds falls between AttackerTownHallLevel and DebugMessage in tag order.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class EventRaidInfoContainer : IContainer
    {
        /// <summary>
        /// Neither collection is initialized, so both are null on a fresh instance. The int array
        /// and the int list are each serialized as repeated values.
        /// </summary>
        public int[] UsedChampions;

        public List<int> DamagedBuildingsClientIds;

        private int mRaidId;
        private string mAttackerNickname;
        private string mDefenderNickname;
        private int mAttackerLevel;
        private int mDefenderLevel;
        private string mAttackerClanName;
        private string mDefenderClanName;
        private int mAttackerRating;
        private int mDefenderRating;
        /// <summary>
        /// Rating changes are signed ints, so a drop can be stored as a negative value. Nothing
        /// here ties them to AttackerRating or DefenderRating.
        /// </summary>
        private int mAttackerRatingDiff;
        private int mDefenderRatingDiff;
        private int mAttackerStars;
        /// <summary>
        /// SpentTime is a bare double whose unit this class does not fix, unlike
        /// RaidEndElapsedDateTime, which is a TimeSpan and carries its own unit.
        /// </summary>
        private double mSpentTime;
        private int mMinedGold;
        private int mMinedMana;
        private DateTime mRaidDateTime;
        private TimeSpan mRaidEndElapsedDateTime;
        private int mAttackerId;
        private int mDefenderId;
        /// <summary>
        /// Energy and its maximum are floats, and nothing keeps AttackerEnergy between zero and
        /// AttackerMaxEnergy.
        /// </summary>
        private float mAttackerEnergy;
        private float mAttackerMaxEnergy;
        private int mAttackerTownHallLevel;

        public int RaidId
        {
            get { return mRaidId;}
            set { mRaidId = value; }
        }

        public string AttackerNickname
        {
            get { return mAttackerNickname; }
            set { mAttackerNickname = value; }
        }

        public string DefenderNickname
        {
            get { return mDefenderNickname; }
            set { mDefenderNickname = value; }
        }

        public int AttackerLevel
        {
            get { return mAttackerLevel;}
            set { mAttackerLevel = value; }
        }

        public int DefenderLevel
        {
            get { return mDefenderLevel;}
            set { mDefenderLevel = value; }
        }

        public string AttackerClanName
        {
            get { return mAttackerClanName; }
            set { mAttackerClanName = value; }
        }

        public string DefenderClanName
        {
            get { return mDefenderClanName; }
            set { mDefenderClanName = value; }
        }

        public int AttackerRating
        {
            get { return mAttackerRating; }
            set { mAttackerRating = value; }
        }

        public int DefenderRating
        {
            get { return mDefenderRating; }
            set { mDefenderRating = value; }
        }

        public int AttackerRatingDiff
        {
            get { return mAttackerRatingDiff;}
            set { mAttackerRatingDiff = value; }
        }

        public int DefenderRatingDiff
        {
            get { return mDefenderRatingDiff;}
            set { mDefenderRatingDiff = value; }
        }

        public int AttackerStars
        {
            get { return mAttackerStars;}
            set { mAttackerStars = value; }
        }

        public double SpentTime
        {
            get { return mSpentTime;}
            set { mSpentTime = value; }
        }

        public int MinedGold
        {
            get { return mMinedGold;}
            set { mMinedGold = value; }
        }

        public int MinedMana
        {
            get { return mMinedMana;}
            set { mMinedMana = value; }
        }

        public DateTime RaidDateTime
        {
            get { return mRaidDateTime;}
            set { mRaidDateTime = value; }
        }

        public TimeSpan RaidEndElapsedDateTime
        {
            get { return mRaidEndElapsedDateTime;}
            set { mRaidEndElapsedDateTime = value; }
        }

        public int AttackerId
        {
            get { return mAttackerId;}
            set { mAttackerId = value; }
        }

        public int DefenderId
        {
            get { return mDefenderId;}
            set { mDefenderId = value; }
        }

        public float AttackerEnergy
        {
            get { return mAttackerEnergy;}
            set { mAttackerEnergy = value; }
        }

        public float AttackerMaxEnergy
        {
            get { return mAttackerMaxEnergy;}
            set { mAttackerMaxEnergy = value; }
        }

        public int AttackerTownHallLevel
        {
            get { return mAttackerTownHallLevel; }
            set { mAttackerTownHallLevel = value; }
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
