/*
 * Map tile with a position, a one-byte rotation and a type name, serialized by protobuf.
 */
using System;
using ProtoBuf;
namespace SollaRix.Services
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public struct Tile
    {
        public IntVector2   Position;

        public byte         Rotation;

        public string       Type;
    }
}
