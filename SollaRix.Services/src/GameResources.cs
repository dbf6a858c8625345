/*
 * Holds gold, mana and gem amounts as a mutable struct that protobuf serializes through its public
 * fields.
 */
using System;
using ProtoBuf;
namespace SollaRix.Services
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public struct GameResources
    {
        public int Gold;

        public int Mana;

        public int Gems;
        
    }
}
