/*
 * Holds the DestructiveLeap ultimate's design values for implicit protobuf-net serialization. It
 * maps the stored cooldown seconds to a TimeSpan for IUltimateDataContainer callers.
 */
#region usings

using System;
using ProtoBuf;
using SollaRix.Services.Attributes;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums.Network;

#endregion

namespace SollaRix.Services.Containers.Ultimates
{
    [System.Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class DestructiveLeapContainer : IUltimateDataContainer
    {
        #region Fields

        [DesignField] public float CoolDownTime;

        [DesignField] public float WaveRadius;

        [DesignField] public float Distance;

        [DesignField] public float Height;

        /// <summary>
        /// Steepness and the five Tangent multipliers are plain floats. The class applies no range
        /// checks and derives nothing from them.
        /// </summary>
        [DesignField] public float Steepness;
        [DesignField] public float TangentInSlopeMult;
        [DesignField] public float TangentInLengthMult;
        [DesignField] public float TangentInPeekMult;

        [DesignField] public float TangentOutSlopeMult;
        [DesignField] public float TangentOutLengthMult;
        #endregion


        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of IUltimateDataContainer

        [ProtoIgnore]
        public UltimateType UltimateType => UltimateType.DestructiveLeap;

        [ProtoIgnore]
        TimeSpan IUltimateDataContainer.CooldownTime
        {
            get
            {
                // Recomputed from the float field on every read, with no caching; for example, 0.5
                // gives half a second.
                return TimeSpan.FromSeconds(CoolDownTime);
            }
        }
        #endregion
    }
}
