/*
 * Carries a list of level-experience entries together with a debug message and an operation
 * result, in a shape that both protobuf-net and .NET binary serialization can handle.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers.References.LevelsExperience
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LevelsExperienceListContainer : IContainer
    {
        /// <summary>
        /// protobuf-net sees only the public property, while [Serializable] binary formatters store
        /// this private field by name, so a rename affects each format differently.
        /// </summary>
        private List<LevelsExperienceEntryContainer> _LevelsExperienceEntryContainers;
        public List<LevelsExperienceEntryContainer> LevelsExperienceEntryContainers
        {
            get { return _LevelsExperienceEntryContainers; }
            set { _LevelsExperienceEntryContainers = value; }
        }
        private string _DebugMessage;
        public string DebugMessage
        {
            get { return _DebugMessage; }
            set { _DebugMessage = value; }
        }
        private OperationResult _OpResult;
        public OperationResult OpResult
        {
            get { return _OpResult; }
            set { _OpResult = value; }
        }
    }
}
