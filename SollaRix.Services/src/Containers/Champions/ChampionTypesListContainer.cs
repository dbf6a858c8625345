/*
 * Wraps an array of champion type containers behind a property. The private field is what
 * ImplicitFields.AllFields serializes, and the array is null until it is set.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Champions
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class ChampionTypesListContainer : IContainer
    {
        ChampionTypeContainer[] _championTypes;

        public ChampionTypeContainer[] ChampionTypes
        {
            get { return _championTypes; }
            set { _championTypes = value; }
        }

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
